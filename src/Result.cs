/*
 * Runs the end-of-run result window. Start records the target score, saves a new best, applies
 * pending unlocks and mission progress, and queues popups. Update then steps a state machine: it
 * rolls the shown score up to the target while raising the rank badge, pauses, slides in the rest
 * of the panel and spawns the queued popups, and shows an ad once every popup is closed.
 * checkUnLock must run before checkMission, because mission progress reads treasures unlocked in
 * the same pass.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Result : MonoBehaviour {

	public GameObject _RankRoot;
	public GameObject _OtherRoot;
	public Image _Rank;
	public Score _BestScore;
	public Score _Score;
	
	/// <summary>
	/// The score the roll counts up to. Start sets it from MainLogic unless debug is on, in which
	/// case the inspector value is used.
	/// </summary>
	public int _TargetScore;

	public Sprite[] rankSprite;
	/// <summary>
	/// Score thresholds per rank, indexed like rankSprite and assumed ascending. Index 1 is the
	/// first threshold to cross.
	/// </summary>
	public int[] rankAmount;
	private int currentRank;
	private int nextRankAmount;

	public bool debug;

	public List<GameObject> ResultPopupList = new List<GameObject>();
	/// <summary>
	/// Spawned popup instances. Destroyed ones compare equal to null, which the complete state uses
	/// to tell that every popup is closed.
	/// </summary>
	private List<GameObject> _ResultPopupList = new List<GameObject>();
	private bool showAd = false;

	public GameObject[] weaponPopup;
	public GameObject newRecord;
	private float se_timer = 0.0f;
	private float se_time = 1.0f;

	public GameObject _LastMission;
    
	[SerializeField]
	private RsultState _resultState;
  
    private enum RsultState
    {
        RsultState_none,
		RsultState_score,
		RsultState_scoreCompleteWait,
		RsultState_scoreComplete,
		RsultState_complete
    }

	//ツイート
	string GOOGLEPLAY_URL = "https://play.google.com/store/apps/details?id=com.example.crystalxtal";
	string APPLESTORE_URL = "https://short.example/app";
	string TWITTERTEXT1_JP = "クリスタルエクスタルで";
	string TWITTERTEXT2_JP = "ベストスコア";
	string TWITTERTEXT3_JP = "\nhttp://www.studio.example/wordpress/?p=78\n#クリスタルエクスタル";
	string TWITTERTEXT1_EN = "on CRYSTAL XTAL";
	string TWITTERTEXT2_EN = " My best is ";
	string TWITTERTEXT3_EN = "\nhttp://www.studio.example/wordpress/?p=78\n#CRYSTALXTAL";

	// Use this for initialization
	void Start () {
		//リザルト演出
		if(!debug)
		{
			_TargetScore = MainLogic.get()._Score.getScore();
		}
		// The old best is shown before the stored best is raised, so the roll can pass it and
		// trigger the new-record effect.
		_BestScore.setScore(PlayerData.get().bestScore);

		//ベストスコア更新
		if(MainLogic.get()._Score.getScore() > PlayerData.get().bestScore)
		{
			PlayerData.get().setBestScore(MainLogic.get()._Score.getScore());
		}

		//次のぬまの指定
		nextRankAmount = rankAmount[1];

		//初期化
		_Score.setScore(0);
		_OtherRoot.SetActive(false);

		WindowControl.dropDown(this.gameObject);

		StartCoroutine(BRD.DelayMethod(1.2f , ()=>{
			// The state stays none, and Update does nothing, until this fires 1.2 seconds later.
			_resultState = RsultState.RsultState_score;
		}));


		//開放要素のチェック
		checkUnLock();


		//ミッションチェック
		checkMission();

		//新規ハイスコア表示の初期化
		newRecord.SetActive(false);

		// The fade time matches the 0.5 second delay before the result music starts.
		BgmManager.Instance.TimeToFade = 0.5f;
		BgmManager.Instance.Stop();
		Invoke("playBgm" , 0.5f);
	}

	private void playBgm(){
		BgmManager.Instance.Play("result");
	}
	
	// Update is called once per frame
	void Update () {

		switch(_resultState)
		{
		//ロール中
		case RsultState.RsultState_score:
			//スコアの加算
			int s = (int)(_Score.getScore() + ((float)_TargetScore - (float)_Score.getScore()) * 0.01f + 3);

			// Each frame adds 1% of the remaining gap plus 3, truncated. From 0 toward 10000 this
			// gives 103, then 204. The +3 keeps the roll moving when the gap is small. A click
			// jumps straight to the target.
			if(BRD.GetTouchInfo() == BRD.TouchInfo.CLICK)
			{
				s = _TargetScore;
			}

			if(_TargetScore > s)
			{
				_Score.setScore(s);

				//サウンド
				if(se_timer < 0)
				{
					// The timer starts at 0, so the first tick sound plays on the second rolling
					// frame and then about once per second.
					se_timer = se_time;
					Audio.get().Play("se_score_roll");
				}else{
					se_timer -= Time.deltaTime;
				}
					
			}else{
				_Score.setScore(_TargetScore);

				_resultState = RsultState.RsultState_scoreCompleteWait;

				// The state check stops this delayed step from rewinding if a click already moved
				// past the wait; without it the panel motion and popups would run twice.
				StartCoroutine(BRD.DelayMethod(1.2f , ()=>{
					if(_resultState==RsultState.RsultState_scoreCompleteWait)
					{
						_resultState = RsultState.RsultState_scoreComplete;
					}
				}));
			}

			//ベストスコア
			if(_Score.getScore() > _BestScore.getScore())
			{
				// Runs each frame the roll passes the shown best; showNewRecord plays its effect
				// only the first time.
				_BestScore.setScore(_Score.getScore());
				showNewRecord();
			}

			updateRankView();

			break;


		case RsultState.RsultState_scoreCompleteWait:

			//時間経過か、クリックで次へ
			if(BRD.GetTouchInfo() == BRD.TouchInfo.CLICK)
			{
				_resultState = RsultState.RsultState_scoreComplete;
			}

			updateRankView();

			break;

		//ロール後
		case RsultState.RsultState_scoreComplete:
			// Leaves this state at once so the motions and popups start only one time.
			_resultState = RsultState.RsultState_complete;

			//モーション
			iTween.MoveTo(_RankRoot , iTween.Hash("x" , 0 , "y" , 0 , "islocal" , true , "time" , 1));
			_OtherRoot.transform.localPosition = new Vector3(0 , 0 , 0);
			_OtherRoot.transform.localScale = new Vector3(0 , 0 , 1);
			iTween.ScaleTo(_OtherRoot , iTween.Hash("x" , 1 , "y" , 1 , "islocal" , true , "time" , 0.7f));
			_OtherRoot.SetActive(true);

			//ポップアップ
			showPopup();
			break;
		

		case RsultState.RsultState_complete:
			//ポップアップ表示後
			if(!showAd)
			{	
				// Popups closed by the player are destroyed and skipped here. When none remain,
				// the ad is shown once, guarded by showAd.
				int n = 0;
				foreach(GameObject go in _ResultPopupList)
				{
					if(go == null)
					{
						continue;
					}
					n++;
				}
				Debug.Log(n);
				if(n==0)
				{
					MainLogic.get().showAd(1);
					showAd = true;
				}
			}
			break;
		}

	}

	public void retry(){
		
		MainLogic.get().hideAd();
		MainLogic.get()._ContinueCount = 0;

		// The restart is handed to FadeInOut while this window is destroyed right away; the lambda
		// does not touch this object.
		System.Action act = ()=>{
			MainLogic.get().onPlay();
		};
	
		MainUI.get().FadeInOut(act);
		Destroy(this.gameObject);
	}

	//ポップアップ表示
	public void showPopup()
	{
		if(ResultPopupList.Count > 0)
		{
			Audio.get().Play("se_item_get");
		}else{
			Audio.get().Play("se_accept1");
		}

		foreach(GameObject popup in ResultPopupList)
		{
			GameObject go = Instantiate(popup);
			// Parented beside the result window rather than under it, so destroying the result
			// does not remove the popups.
			go.transform.parent = this.transform.parent;
			go.transform.localPosition = new Vector3(0 , 0 , 0);
			_ResultPopupList.Add(go);
		}
	}


	//ランクビュー更新
	public void updateRankView()
	{
		// Rank only rises. nextRankAmount holds rankAmount[currentRank + 1], or int.MaxValue at the top rank.
		if(currentRank >= rankAmount.Length )
		{
			return;
		}


		if(_Score.getScore() >= nextRankAmount)
		{
			Audio.get().Play("se_item_get");

			//次のランクまで加算
			while(nextRankAmount <= _Score.getScore())
			{
				// Example with thresholds {0, 1000, 5000} and score 6000: the rank becomes 1 with
				// next 5000, then 2 with next int.MaxValue, and the loop ends.
				currentRank+=1;
				nextRankAmount = (currentRank+1 < rankAmount.Length) ? rankAmount[currentRank+1] : int.MaxValue;
			}

			_Rank.sprite = rankSprite[currentRank];
			
			_Rank.SetNativeSize();

			//モーション
			_Rank.transform.localScale = new Vector3(3 , 3 , 1);
			// Stopping any running tween first lets a quick second rank-up restart the pop from
			// scale 3.
			iTween.Stop(_Rank.gameObject);
			iTween.ScaleTo(_Rank.gameObject , iTween.Hash("x" , 1f , "y" , 1f , "time" , 0.5f ,"delay" , 0.05f ));

			//フェード
			_Rank.color = new Color(1 , 1 , 1 , 0);
			// Alpha was zeroed just before, and the fade-in starts 0.05 seconds later, matching
			// the scale tween's delay.
			StartCoroutine( BRD.DelayMethod(0.05f , ()=>{
				_Rank.GetComponent<FadeScript>().FadeIn(0.15f  , new Color(1,1,1));
			}));

		}
	}

	public void checkUnLock(){

		foreach(UnLockData data in MainLogic.get()._UnLockDataList)
		{
			//秘密道具
			if(data.type == UnLockData.UnLockType.treasure)
			{
				// Without saved slots this is a zeroed array of 5; a non-empty saved array is
				// reused instead. The entry is stored at its own index, so isOwnTresure finds it
				// by value.
				int[] dat = new int[5];

				if(PlayerData.get().unLockTreasure.Length != 0)
				{
					dat = PlayerData.get().unLockTreasure;
				}

				if(PlayerData.get().unLockTreasure != null)
				{
					dat[data.index] = data.index;

					UnLockObjectData o = new UnLockObjectData();
					o.index = dat;
					PlayerData.get().setUnLockTresure(o);
				}

			}

			//開放武器
			if(data.type == UnLockData.UnLockType.weapon)
			{

				//しゅりけんは常に開放
				int[] dat = new int[30];
				// Slots 1 and 6 are preset for a fresh list; a non-empty saved list replaces it.
				dat[1] = 1;
				dat[6] = 6;
				
				if(PlayerData.get().unLockWeapon.Length != 0)
				{
					dat = PlayerData.get().unLockWeapon;
				}

				if(PlayerData.get().unLockWeapon != null)
				{

					dat[data.index] = data.index;

					UnLockObjectData o = new UnLockObjectData();
					o.index = dat;
					PlayerData.get().setUnLockWeapon(o);
					
				}

				// weaponPopup is zero-based, while weapon indices start at 1.
				ResultPopupList.Add(weaponPopup[data.index-1]);

			}

			//ポップアップ表示
			foreach(GameObject go in data.PopupWindow)
			{
				ResultPopupList.Add(go);
			}
		}

		// Cleared so the same unlocks are not applied again on the next result.
		MainLogic.get()._UnLockDataList.Clear();

	}

	public void onBack()
	{
		MainLogic.get().hideAd();
		System.Action act = ()=>{
			SceneManager.LoadScene(1);
		};
	
		MainUI.get().FadeInOut(act);
		Destroy(this.gameObject);
	}

	public void checkMission()
	{

		//なんのミッション中か
		switch(PlayerData.get().currentMission)
		{
		// Missions 0 to 4 each wait for the treasure with the same index, and missions 0 to 3 also
		// unlock the next stage.
		case 0:
			if(PlayerData.get().isOwnTresure(0))
			{
				PlayerData.get().setCurrentMission(1);
				PlayerData.get().setUnLockStage(2);
			}
			break;
		case 1:
			if(PlayerData.get().isOwnTresure(1))
			{
				PlayerData.get().setCurrentMission(2);
				PlayerData.get().setUnLockStage(3);
			}
			break;
		case 2:
			if(PlayerData.get().isOwnTresure(2))
			{
				PlayerData.get().setCurrentMission(3);
				PlayerData.get().setUnLockStage(4);
			}
			break;
		case 3:
			if(PlayerData.get().isOwnTresure(3))
			{
				PlayerData.get().setCurrentMission(4);
				PlayerData.get().setUnLockStage(5);
			}
			break;
		case 4:
			if(PlayerData.get().isOwnTresure(4))
			{
				PlayerData.get().setCurrentMission(5);
			}
			break;

		case 5:
			// Both nested conditions must hold. bestScore already includes this run, because Start
			// saved it first.
			if(PlayerData.get().bestScore >= 100000)
			if(PlayerData.get().isOwnWeapon(5)
				&& PlayerData.get().isOwnWeapon(10)
				&& PlayerData.get().isOwnWeapon(15)
				&& PlayerData.get().isOwnWeapon(20)
				&& PlayerData.get().isOwnWeapon(25)
			)
			{
				PlayerData.get().setCurrentMission(6);
				ResultPopupList.Add(_LastMission);
			}
			break;
		}

	}

	public void showNewRecord()
	{
		if(newRecord != null)
		{
			newRecord.SetActive(true);

			newRecord.transform.localScale = new Vector3(5 , 5 , 1);
			iTween.ScaleTo( newRecord , iTween.Hash("islocal" , true , "x" , 1f , "y" , 1f , "time" , 0.3f ));
			Audio.get().Play("new_record");
			Audio.get().Play("se_clap");

			// Cleared after the first call so the effect and sounds fire only once per result
			// window.
			newRecord = null;
		}
	}

	public void onReview()
	{
		openURL(GOOGLEPLAY_URL);
	}

	public void openURL(string url){
		Application.OpenURL(url);
	}

	public void onTwitter(){
		// Language 0 selects the Japanese texts and any other value the English ones; the text is
		// URL-escaped into the tweet intent's query.
		if(PlayerData.get().language == 0 )
		{
			var tweetText = TWITTERTEXT1_JP + _Score.getScore() + "pt " + TWITTERTEXT2_JP + _BestScore.getScore() + "pt" + TWITTERTEXT3_JP ;
			Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(tweetText));
		}else{
			var tweetText = _Score.getScore() + "pt " + TWITTERTEXT1_EN + TWITTERTEXT2_EN + _BestScore.getScore() + "pt" + TWITTERTEXT3_EN ;
			Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(tweetText));
		}
	}
}
