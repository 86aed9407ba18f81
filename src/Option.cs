/*
 * Runs the options popup: it drops in through WindowControl and shows enabled or disabled panels
 * for music, sound effects and language from PlayerData. Each toggle saves through PlayerData,
 * refreshes the panels and, for audio, reapplies the mute state. On close, a changed language
 * reloads scene 1; otherwise it plays the cancel sound, shows the banner and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Option : MonoBehaviour {
    public Image _SE;
    public Image _BGM;
    public Image _Japanese;
    public Image _English;
    public Sprite EnablePanel;
    public Sprite DisablePanel;
    // Use this for initialization
    int currenrLanguage;

    void Start () {
        WindowControl.dropDown(this.gameObject);
        // Records the language at opening so close() can tell whether it changed.
        currenrLanguage = PlayerData.get().language;
        updatePanel();
    }
	
	// Update is called once per frame
	void Update () {
	}
    
    void updatePanel()
    {
        if (PlayerData.get().BGMEnable == 1)
        {
            _BGM.sprite = EnablePanel;
        }
        else
        {
            _BGM.sprite = DisablePanel;
        }
        if (PlayerData.get().SEEnable == 1)
        {
            _SE.sprite = EnablePanel;
        }
        else
        {
            _SE.sprite = DisablePanel;
        }
        if (PlayerData.get().language == 0)
        {
            _Japanese.sprite = EnablePanel;
            _English.sprite = DisablePanel;
        }
        else
        {
            _Japanese.sprite = DisablePanel;
            _English.sprite = EnablePanel;
        }
    }

    public void toggleBGM()
    {
        Audio.get().Play("se_accept1");
        // Any value other than 1 counts as disabled and toggles to 1.
        if (PlayerData.get().BGMEnable == 1)
        {
            PlayerData.get().setBGMEnable(0);
        }
        else
        {
            PlayerData.get().setBGMEnable(1);
        }
        updatePanel();
        MainLogic.get().checkMute();
    }

    public void toggleSE()
    {
        Audio.get().Play("se_accept1");
        if (PlayerData.get().SEEnable == 1)
        {
            PlayerData.get().setSEEnable(0);
        }
        else
        {
            PlayerData.get().setSEEnable(1);
        }
        updatePanel();
        MainLogic.get().checkMute();
    }

    public void onJapanese()
    {
        Audio.get().Play("se_accept1");
        PlayerData.get().setLanguage(0);
        updatePanel();
    }

    public void onEnglish()
    {
        Audio.get().Play("se_accept1");
        PlayerData.get().setLanguage(1);
        updatePanel();
    }

    public void close()
    {
        // A reload reruns Start methods, such as Mission's, that read the language; without a
        // change the popup just closes.
        if (currenrLanguage != PlayerData.get().language)
		{
            SceneManager.LoadScene(1);
        }
		else
		{
       		Audio.get().Play("se_cancel");
            MainLogic.get().showAd();

        Destroy(this.gameObject);
		}

    }
}
