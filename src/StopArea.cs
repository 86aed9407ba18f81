/*
 * A gate that opens after LockCount unlock calls: it plays its panel-off animation and then opens
 * any chained gate.
 */
using UnityEngine;

public class StopArea : MonoBehaviour {

	public Script_SpriteStudio_Root SSRoot;
	public GameObject Popup;
	public StopArea Unlock;
	public int LockCount = 1;


	// Use this for initialization
	void Start () {
		if(!SSRoot){
			SSRoot = transform.FindChild("bg_001_gimic1_Control").GetComponent<Script_SpriteStudio_ControlPrefab>().getRoot();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void unLock(){
		// An open gate stays open.
		if(LockCount <= 0){
			return;
		}
		LockCount--;
		if(LockCount <= 0){
			SSRoot.AnimationPlay(SSRoot.IndexGetAnimation("gimic_03_panel_off"),-1, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			if(Unlock != null){
				// Setting the chained gate's count to 1 makes this single call open it, whatever
				// its configured count was.
				Unlock.LockCount = 1;
				Unlock.unLock();
			}
		}
	}

	public bool getLock(){
		return LockCount != 0;
	}

}
