/*
 * A hit target. When a shuriken strikes it, it unlocks linked objects, awards a score scaled by
 * stage level and plays an off animation or a fade. It then disables its collider. Targets of type
 * any roll at start to become a weapon pickup, a treasure display, or hidden. Weapon unlocks are
 * queued on MainLogic's unlock list together with their popups.
 */
using UnityEngine;

public class Target : MonoBehaviour {

    public Script_SpriteStudio_Root SSRoot;
	public GameObject[] LockObject;
	public UnLockData.UnLockType _UnLockType;
	public int _UnLockIndex;
	public GameObject[] PopupWindow;
	public string unLockAnimation = "gimic_01_button_orange_off";
	private int anyObjectRate_Weapon = 10;
	private int anyObjectRate_Treasure = 15;
	private int score = 800;
	private int treasureScore = 1200;

	// Use this for initialization
	void Start () {
		// If a weapon is already queued this run, the weapon branch below cannot succeed.
		bool gotWeapon = false;
		foreach (UnLockData data in MainLogic.get()._UnLockDataList) {
			if(data.type == UnLockData.UnLockType.weapon){
				gotWeapon = true;
			}
		}

		if (_UnLockType == UnLockData.UnLockType.any) {
			int roll = Random.Range (0, 100);
			int stageid = PlayerData.get ().selectedStage;
			// Each stage has five weapon indices starting at 1+stage×5. The loop advances to the
			// first one not owned: stage 1 starts at 6, and owning 6 and 7 gives 8. If all five
			// are owned, the weapon rate becomes 0.
			int currentWeapon = 1+stageid*5;
			Debug.Log("currentlevel"+currentWeapon);
			for(int i=0; i<5; i++){
				if(PlayerData.get().isOwnWeapon(currentWeapon)){
					currentWeapon++;
				}else{
					break;
				}
				if(i == 4){
					anyObjectRate_Weapon = 0;
				}
			}
			if(anyObjectRate_Weapon != 0){
				anyObjectRate_Weapon = Stage.get ().WeaponRate [currentWeapon];
			}
			Debug.Log ("index"+currentWeapon);
			Debug.Log (anyObjectRate_Weapon);
			// The roll is 0..99: below the weapon rate gives a weapon, the next 15 a treasure
			// display, else the target hides.
			if(roll<anyObjectRate_Weapon && !gotWeapon){
				string id = (stageid+1).ToString();
				string animationOn = "gimic_07_weapon_stage"+id+"_on";
				string animationOff = "gimic_07_weapon_stage"+id+"_off";
				_UnLockType = UnLockData.UnLockType.weapon;
				SSRoot.AnimationPlay(SSRoot.IndexGetAnimation(animationOn),0, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
				unLockAnimation = animationOff;
				score = 0;
				_UnLockIndex = currentWeapon;
			}else if(roll<anyObjectRate_Weapon+anyObjectRate_Treasure){
				// The treasure display appears only for a stage treasure already owned; it scores
				// 1200 and adds no unlock entry.
				if(PlayerData.get().isOwnTresure(stageid)){
					string id = (stageid+1).ToString();
					string animationOn = "gimic_06_otakara_stage"+id+"_on";
					string animationOff = "gimic_06_otakara_stage"+id+"_off";
					SSRoot.AnimationPlay(SSRoot.IndexGetAnimation(animationOn),0, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
					unLockAnimation = animationOff;
					score = treasureScore;
					_UnLockType = UnLockData.UnLockType.none;
				}else{
					gameObject.SetActive(false);
				}
			}else{
				gameObject.SetActive(false);
			}

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Syuriken") {
			Syuriken syuriken = col.gameObject.GetComponent<Syuriken>();
			if(syuriken.hitEffect){
				GameObject ef = Instantiate(syuriken.hitEffect);
				ef.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
				ef.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
				ef.transform.parent = transform.parent;
				ef.SetActive(true);
				Audio.get().Play(syuriken.SeName_Hit);
			}
			// A shuriken with penetrate above zero survives and loses one pierce; at zero it is
			// destroyed.
			if(syuriken.penetrate <= 0){
				syuriken.destroy();
			}else{
				syuriken.penetrate--;
			}
			UnLock();
			iTween.ShakePosition(MainLogic.get()._Root, iTween.Hash("x", 14f, "y", 14f, "time", 0.2f));
		}
	}

	private void UnLock(){
		foreach(GameObject obj in LockObject){
			if(obj == null){
				continue;
			}
			obj.SendMessage("unLock");
		}
		// Score grows by 20% per level: a base of 800 at level 3 gives 800+800×3/5 = 1280. Weapon
		// targets score 0.
		MainLogic.get()._Score.addScore((int)(score+(float)score*Stage.get()._Level/5));
        if(SSRoot)
        {
            SSRoot.AnimationPlay(SSRoot.IndexGetAnimation(unLockAnimation), 1, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
        }else{
        	transform.GetChild(0).GetComponent<FadeScript>().FadeOut(0.2f);
        	iTween.ScaleTo(transform.GetChild(0).gameObject, iTween.Hash("time", 0.2f, "x", 1.8f, "y", 1.8f));
        }
		// Disabling the collider stops later hits from repeating the unlock and the score.
		GetComponent<BoxCollider2D> ().enabled = false;
		if (_UnLockType != UnLockData.UnLockType.none) {
			UnLockData data = new UnLockData ();
			data.type = _UnLockType;
			data.index = _UnLockIndex;
			foreach(GameObject g in PopupWindow){
				if(g == null){
					continue;
				}
				data.PopupWindow.Add(g);
			}
			MainLogic.get ()._UnLockDataList.Add (data);
			Audio.get().Play("se_item_get");
		}
	}
}
