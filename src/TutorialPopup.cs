/*
 * Shows one tutorial popup whose tutorialIndex decides what happens: on start, indexes 1 to 4
 * pause the main logic and some of them disable the timer, and on close they resume it. Other
 * indexes do nothing in either switch. Taps on close are ignored until ignoretouch has counted
 * down to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialPopup : MonoBehaviour {
    public int tutorialIndex = 0;

    public float ignoretouch = 0.8f;

    // Use this for initialization
    void Start () {
        WindowControl.expand(gameObject);

        switch (tutorialIndex)
        {
            // Index 1 also makes the player attackable, shows the bottom UI and activates the
            // timer object while leaving its component disabled.
            case 1:
                MainLogic.get().rootPause();
                Player.get()._Attacable = true;
                MainUI.get().showBottom();
                Timer.get().gameObject.SetActive(true);
                Timer.get().enabled = false;

                break;
            case 2:
                MainLogic.get().rootPause();
                break;
            case 3:
                MainLogic.get().rootPause();
                Timer.get().enabled = false;
                break;
            case 4:
                MainLogic.get().rootPause();
                Timer.get().enabled = false;
                break;
            case 5:
                Audio.get().Play("se_accept1");
                MainUI.get()._Fog.GetComponent<Image>().raycastTarget = false;
                break;
        }
    }
	
	// Update is called once per frame
	void Update () {
        ignoretouch -= Time.deltaTime;
    }

    public void close()
    {
        if (ignoretouch > 0) return;
        Audio.get().Play("se_cancel");
        Destroy(gameObject);
        Player.get()._NonAttacableTimer = 0.15f;
        switch (tutorialIndex)
        {
            case 1:
                MainLogic.get().rootResume();
                break;
            case 2:
                MainLogic.get().rootResume();
                break;
            case 3:
                MainLogic.get().rootResume();
                break;
            // Only index 4 re-enables the timer on close, so indexes 1 and 3 leave it disabled.
            case 4:
                MainLogic.get().rootResume();
                Timer.get().enabled = true;
                break;
            // Index 5 never paused, so there is nothing to resume; it keeps the fog from catching
            // raycasts and stores tutorial state 1.
            case 5:
                MainUI.get()._Fog.GetComponent<Image>().raycastTarget = false;
                PlayerData.get().setTutorialState( 1);
                break;
        }
    }
}
