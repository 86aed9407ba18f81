/*
 * Pause window that drops down on start, shows an ad after 0.2 seconds, and either returns to
 * scene 1 or resumes play one second after closing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Pause : MonoBehaviour {

	void Start () {
		WindowControl.dropDown(this.gameObject);
		Invoke("showAd" , 0.2f);
	}

	void showAd(){
		MainLogic.get().showAd(2);
	}

	
	void Update () {
		
	}

	public void back(){
		MainLogic.get().hideAd();
		SceneManager.LoadScene(1);
	}

	public void close()
	{
		MainLogic.get().Invoke("rootResume" , 1.0f);
		Audio.get().Play("se_cancel");

		MainLogic.get().hideAd();
		Destroy(this.gameObject);
	}
}
