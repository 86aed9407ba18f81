/*
 * Runs the tutorial scene: it sets fixed weapon and stage choices, starts tutorial play when a
 * countdown ends, and fades out and loads scene 1 once the stage has scrolled past -9000.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour {
    bool isrun;
    public float runTimer = 4.0f;

    bool onNextScene = false;

	// Use this for initialization
	void Start () {
        PlayerData.get().selectedWeapon = 1;
        PlayerData.get().selectedWeaponLevel = 1;
        PlayerData.get().selectedStage = 0;
    }
	
	// Update is called once per frame
	void Update () {

        if (!isrun)
        {
            runTimer -= Time.deltaTime;
            // run() sets isrun, which stops the countdown, so tutorialPlay is called only once.
            if (runTimer < 0) run();
        }

        if (Stage.get().transform.localPosition.x < -9000)
        {
            nextScene();
        }
    }

    void run()
    {
        isrun = true;
        MainLogic.get().tutorialPlay();
    }

    public void nextScene()
    {
        // Update calls this on every frame past the threshold, so this flag keeps the fade and the
        // delayed load from repeating.
        if (onNextScene) return;
        onNextScene = true;

        MainUI.get()._Fog.GetComponent<FadeScript>().FadeIn(0.7f);
        Invoke("loadScene", 1.0f);
    }
    public void loadScene()
    {
        SceneManager.LoadScene(1);
    }

}
