/*
 * Runs the menu UI as a static singleton. Outside the tutorial, Start hides play buttons beyond
 * the unlocked stage count, centres the rest and fades in from black. FadeOut and FadeIn fade and
 * scale every target, then disable or re-enable the buttons and the bottom centre; enable
 * reapplies the unlock rule. showBottom and FadeInOut serve MainLogic and other screens.
 */
using UnityEngine;

public class MainUI : MonoBehaviour {
	public static MainUI _MainUI = null;
    public GameObject _Title;
    public GameObject _Bottom;
    public GameObject _Front;
    public GameObject _BottomCenter;
    public GameObject _Fog;
    public GameObject[] PlayButtons;
	public GameObject[] FadeTargts;

    public GameObject _OtherRight;

    public bool isTutorial;
	void Awake()
	{
		_MainUI = this;
	}
	public static MainUI get()
	{
		return _MainUI;
	}

	void Start()
	{
        if (!isTutorial)
        {
            // Buttons are counted from 1. With unLockStage 2, the first two stay and the third
            // onward are disabled and hidden.
            int unlock = PlayerData.get().unLockStage;


            int c = 0;
            foreach (GameObject e in PlayButtons)
            {
                c++;
                if (unlock < c)
                {
                    e.GetComponent<UnityEngine.UI.Button>().interactable = false;
                    e.SetActive(false);
                }
            }
            // The fog starts opaque black and fades out over 0.5 s to reveal the menu.
            _Fog.SetActive(true);
            _Fog.GetComponent<UnityEngine.UI.Image>().color = new Color(0f, 0f, 0f, 1f);
            _Fog.GetComponent<FadeScript>().FadeOut(0.5f);
            buttonSort();



          
        }

	}

	void Update()
	{
      
	}

	/// <summary>
	/// The buttons are only made non-interactable here, not hidden, and they stay that way until
	/// FadeIn calls enable().
	/// </summary>
	public void FadeOut()
	{
		foreach(GameObject e in FadeTargts)
		{
			FadeOut(e);
		}
        disable();
	}

	public void FadeIn()
	{
		foreach(GameObject e in FadeTargts)
		{
			FadeIn(e);
		}
        enable();
    }

	public void FadeOut(GameObject obj)
	{
        if(obj == null)
        {
            return;
        }
        


		obj.GetComponent<FadeScript>().FadeOut(0.3f);
		iTween.ScaleTo(obj, iTween.Hash("x",0.8f, "y", 0.8f, "time", 0.3f));
	}

	public void FadeIn(GameObject obj)
	{
        if (obj == null)
        {
            return;
        }

		obj.GetComponent<FadeScript>().FadeIn(0.3f, new Color(1f, 1f, 1f) );
		iTween.ScaleTo(obj, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
	}

    void disable()
    {
        foreach (GameObject e in PlayButtons)
        {
            e.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
        _BottomCenter.SetActive(false);
    }
    /// <summary>
    /// Reapplies the unlock rule, so a stage unlocked since the last fade now shows its button.
    /// </summary>
    void enable()
    {
        int unlock = PlayerData.get().unLockStage;
        int c = 0;
        foreach (GameObject e in PlayButtons)
        {
            c++;
            if (unlock < c)
            {
                e.GetComponent<UnityEngine.UI.Button>().interactable = false;
                e.SetActive(false);
            }
            else {
                e.GetComponent<UnityEngine.UI.Button>().interactable = true;
                e.SetActive(true);
            }
        }
        buttonSort();
        _BottomCenter.SetActive(true);
    }

    void buttonSort()
    {
        int unlock = PlayerData.get().unLockStage;
        // Example: unLockStage 3 gives x = -200, 0, 200, centring the unlocked buttons 200 apart,
        // and locked buttons continue at 400 and beyond.
        int n = -100 * (unlock-1);
        foreach (GameObject e in PlayButtons)
        {
            e.transform.localPosition = new Vector3(n, e.transform.localPosition.y, 0);
            n += 200;
        }
    }

    public void showBottom()
    {
        // Slides the bar to x = -36 over 0.5 s while keeping its y. It is activated at once so the
        // tween is visible.
        iTween.MoveTo(_Bottom, iTween.Hash("x", -36, "y", _Bottom.transform.localPosition.y, "time", 0.5f, "islocal", true));
        _Bottom.SetActive(true);
    }

    public void FadeInOut(System.Action action)
    {
        _Fog.GetComponent<FadeScript>().FadeOutIn(0.5f,action);
    }


}
