using UnityEngine;

/// <summary>
/// SSAction that plays the start and game-over animations with their sounds.
/// </summary>
public class StartEndAction : SSAction {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void takeStartSound(){
		Audio.get ().Play ("se_gamestart");
	}

	/// <summary>
	/// Activate first so the animation component runs on a hidden object.
	/// </summary>
	public void takeStart(){
		gameObject.SetActive (true);
		Audio.get ().Play ("se_gamestart");
		PlayAnimation ("gamestart");
	}

	public void takeEnd(){
		gameObject.SetActive (true);
		Audio.get ().Play ("se_gameover");
		Audio.get ().Play ("se_wowow_fang");
		PlayAnimation ("gameover");
	}
}
