/*
 * Drives the player character. A static reference set in Awake lets other scripts reach it. Each
 * frame Update plays footsteps, picks an idle or run animation whenever the current one has
 * stopped, and refills weapon ammo over time during the action state. Trigger callbacks halt the
 * stage and the timer inside locked stop areas and restart both once the player is free, and
 * schedule a reset at the goal. resetSyuriken must run before any throw, since the current weapon
 * is null until then.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {

	static public Player _Player = null;

	//武器
	Syuriken m_syuriken = null;
	//残り武器数
	public int syuriken_left = 3;
	//武器の回復のための残り時間
	private float syurikenRecoveryTimer = 1.0f;

	public Syuriken[] SyurikenList;
	private float FootSoundTimer = 0.0f;
	private float FootSoundTime = 0.45f;

	static public Player get()
	{
		return _Player;
	}

	//現在のアニメーションキー
	private string _CurrentAnimationName = string.Empty;
	// SS5アニメーションコントローラー
	public Script_SpriteStudio_ControlPrefab _SSprefab = null;
	// 親一つ
	public Script_SpriteStudio_Root _SSRoot = null;
	
	// Use this for initialization
	void Awake () {
		_SSRoot = _SSprefab.getRoot();
		_Player = this;
	}
	
	// Update is called once per frame
	void Update () {

		//FootSoundTimer
		if(getCurrentAnimationName() == "run" || getCurrentAnimationName() == "weapon_run")
		{
			// The footstep countdown only runs during the two run animations, so steps stop as
			// soon as any other animation plays.
			FootSoundTimer -= Time.deltaTime;
		}
		
		//サウンド鳴らす
		if(FootSoundTimer < 0)
		{
			Audio.get().Play("se_foot_sound");
			FootSoundTimer = FootSoundTime;
		}

		//無敵時間
		_NonAttacableTimer -= Time.deltaTime;

		//待機中は自動でランダムに再生
		if(!_SSRoot.StatusIsPlaying){	//アニメーションがストップしているとき
			// Reached only once the current animation has finished. in_all and out are left on
			// their last frame. Non-looping waits played here end again, so a new random pick
			// follows each time.
			switch(_CurrentAnimationName){
			case "in_all":
			case "out":
			break;
			case "weapon_wait":
				playAnimation("wait2" , true);
			break;
			default:
				if(!Timer.get().active && MainLogic.get().m_GameState == MainLogic.GameState.action)
				{
					playAnimation("run" , true);
				}else{
					// About 15 in 100 stops choose wait2 and the rest choose wait1.
					int rate = Random.Range(0 , 100);
					if(rate < 15){
						playAnimation("wait2");
					}else{
						playAnimation("wait1");
					}
				}
			break;
			}
		}

		//ウェポンの時間
		if(getCurrentWeapon())
		{
			
			//ミッション中は武器を回復
			if(MainLogic.get().m_GameState == MainLogic.GameState.action)
			{
				//KingyoLvごとのスピードの違い
				if((syuriken_left < getCurrentWeapon().ammo) )
				{
					float speedRate = 1.0f;
					// Level 3 and 4 refill 15% faster, and level 5 and above 25% faster; the later
					// check overrides the earlier one.
					if(PlayerData.get().selectedKingyoLevel>=3){ speedRate = 1.15f; }
					if(PlayerData.get().selectedKingyoLevel>=5){ speedRate = 1.25f; }
					syurikenRecoveryTimer -= Time.deltaTime * speedRate;
				}
				
				// The timer only drops while ammo is below capacity, so at full ammo it stays at
				// the value set on the last refill.
				if(syurikenRecoveryTimer <= 0)
				{
					addSyuriken();
					syurikenRecoveryTimer = getCurrentWeapon().recoverytime;
				}
			}


			// The fill level is whole throws plus refill progress. With recoverytime 2, timer 0.5
			// and 1 throw left, it is 1 + 1 - 0.25 = 1.75. At full ammo the timer equals
			// recoverytime, which gives exactly the ammo count.
			Ammo.get().updateMask(getCurrentWeapon().ammo , syuriken_left + 1 - syurikenRecoveryTimer / getCurrentWeapon().recoverytime);
		}

	}

	public Script_SpriteStudio_Root getAnimation()
	{
		return _SSRoot;
	}

	public void playAnimation(string name , bool loop = false)
	{
		// The name is stored before playing, so the idle logic and footstep check in Update see
		// the new animation.
		_CurrentAnimationName = name;
		_SSRoot.AnimationPlay(_SSRoot.IndexGetAnimation(name), loop?0:1, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
	}


	public string getCurrentAnimationName()
	{
		return _CurrentAnimationName;
	}

	public void takeIn()
	{
		playAnimation("in_all");
	}

	//武器
	public Syuriken getCurrentWeapon(){
		return m_syuriken;
	}

	//非攻撃可能時間
	public float _NonAttacableTimer = 0.0f;

	// 攻撃可能フラグ
	public bool _Attacable = true;

	

	void OnTriggerStay2D(Collider2D col)
	{
		
		//時間を止める場所
		if( col.tag == "StopArea"){
			// Runs every frame while overlapping. The area only halts the player once its x is
			// behind the player and it reports locked. Otherwise, if the mission timer is running,
			// the stage restarts.
			StopArea area = col.GetComponent<StopArea>();

			//許可されているかどうか
			if(col.transform.position.x < gameObject.transform.position.x && area.getLock())
			{
				//止まります
				Stage.get().stop();

				//タイマーON
				Timer.get().active = true;

				//走っているなら停止
				if(_CurrentAnimationName == "run"){
					playAnimation("wait1" , true);
				}

				//ポップアップ表示
				if(area.Popup != null)
				{
					//ポップアップ表示
					Audio.get().Play("se_accept1");

					// The popup is created under the front UI layer. Clearing area.Popup
					// afterwards keeps later frames of the same overlap from spawning it again.
					GameObject _Popup = Instantiate(area.Popup , MainUI.get()._Front.transform);
					_Popup.transform.localPosition = new Vector3(0 , 0 , 0);
					_Popup.transform.localScale = new Vector3(1,1,1);

					//二回目以降は表示しない
					area.Popup = null;
				}

			}else{
			
				//ミッション中ならまた走り出す
				if(Timer.get().active && MainLogic.get().m_GameState == MainLogic.GameState.action)
				{
					//走らせます
					if(_CurrentAnimationName != "run"){
						playAnimation("run" , true);
					}
					Stage.get().run();
					Timer.get().active = false;
				}

			}

		}
		
	}

	void OnTriggerEnter2D(Collider2D col){
		//ゴールに到達
		if(col.tag == "Goal"){
			// reset runs on MainLogic two seconds later, while the stage stops at once.
			MainLogic.get().Invoke("reset" , 2.0f);
			Stage.get().stop();
		}
	}

	public void resetSyuriken()
	{
		// SyurikenList is indexed by PlayerData.getWeaponIndex, with five levels per weapon; ammo
		// starts full and the refill timer starts fresh.
		m_syuriken = SyurikenList[PlayerData.get().getWeaponIndex()];
		syuriken_left = m_syuriken.ammo;

		Ammo.get().setSprite(m_syuriken.syuriken_main.GetComponent<SpriteRenderer>().sprite);
		syurikenRecoveryTimer = m_syuriken.recoverytime;
	}
	//武器を投げる
	public void runSyuriken(Vector2 beginpos)
	{
		// Throws are blocked while the object is inactive, while it is not attackable, or during
		// the no-attack countdown that Update lowers every frame.
		if(!gameObject.activeSelf || !_Attacable || _NonAttacableTimer > 0)
		{
			return;
		}

		//アニメ
		useSyuriken();

		// The throw animation above plays even when no ammo is left; only the spawn needs ammo.
		if(syuriken_left > 0)
		{
			//武器を消費
			syuriken_left--;

			//生成
			GameObject go = Instantiate(m_syuriken.gameObject , transform.position , Quaternion.identity);
			// Parented to the stage so the projectile moves along with it.
			go.transform.SetParent(Stage.get().gameObject.transform);



			//角度を計算する
			var angle = Mathf.Atan2(BRD.GetTouchPosition().y - RectTransformUtility.WorldToScreenPoint(Camera.main,transform.position).y, BRD.GetTouchPosition().x - RectTransformUtility.WorldToScreenPoint(Camera.main,transform.position).x);
			// This is the angle from the player's screen position to the touch, in degrees: a
			// touch straight to the right gives 0 and one straight above gives 90.
			var degree = angle * 180 / Mathf.PI;

			//set direction 
			go.GetComponent<Syuriken>().play(degree);
		}
		else{
		}
	}
	
	public void addSyuriken()
	{
		syuriken_left++;
	}

	public void useSyuriken()
	{
		// The standing throw is used while the timer is active, that is while a stop area holds
		// the player; the running throw is used otherwise.
		if(Timer.get().active)
		{
			playAnimation("weapon_wait");
		}
		else
		{
			playAnimation("weapon_run");
		}
	}


	public void dead()
	{
		playAnimation("out");
	}


}
