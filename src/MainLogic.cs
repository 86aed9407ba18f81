/*
 * Acts as the scene's game controller. Awake publishes a static instance. Start creates the
 * persistent music and sound-effect managers if none exist, applies saved settings and sets up
 * banner and movie ads. onPlay, onContinue and tutorialPlay reset the timer, stage and player,
 * then use timed Invoke calls that end in run or tutorialRun, which switch GameState to action so
 * Update turns each touch into a shuriken throw. lose stops the stage and, 2.5 s later, leads to a
 * continue popup, a reward movie followed by the result screen, or an automatic continue in the
 * tutorial. The two movie delegate fields are shared by every movie path, and whichever path fires
 * clears both.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class MainLogic : MonoBehaviour {
    public enum GameState{
		none,
		menu,
		action,
		lose,
        pause
    }
    /// <summary>
    /// Assigned in Awake and returned by get(), so callers see the instance that awoke last, and
    /// null before any Awake has run.
    /// </summary>
    public static MainLogic _MainLogic = null;
    /// <summary>
    /// Update reads this to pick a touch handler. Only action throws, touchCat and touchScreen
    /// react only in none, and lose and pause ignore touches.
    /// </summary>
    public GameState m_GameState;
    private string ADFURIKUNAPPID = "YOUR_ADFURIKUN_APP_ID";


    public Player player;
    public BgmManager _Audio;
    public Audio _Se;
    public GameObject _Root;
    public GameObject _WeponSelect;

    public Background _Background;
    public Script_SpriteStudio_Root _wowow;
    public GameObject _Mission;
    public StartEndAction _action;


    public Score _Score;

    public GameObject _Result;
    public GameObject _Continue;
    public GameObject _Option;
    public GameObject _Credit;
    public GameObject _CardView;
    public GameObject _Pause;
    public GameObject _PauseButton;

    /// <summary>
    /// When true, Update switches the Timer off on every frame, so a run started by onPlay cannot
    /// time out.
    /// </summary>
    public bool _TimeInfinity;

    /// <summary>
    /// lose reads this: at zero it offers the continue popup, and at any other value it goes to a
    /// reward movie and then the result.
    /// </summary>
    public int _ContinueCount;
    /// <summary>
    /// Set when a touch begins in onTouch_action and passed to runSyuriken when the touch ends. It
    /// keeps its last value between touches.
    /// </summary>
    Vector2	m_beginPos	= new Vector2(	0.0f,	0.0f );
    /// <summary>
    /// Static, so it outlives the scene reload done by reset(), and the banner is added only once
    /// while the app runs.
    /// </summary>
    static bool _addAd;
    public UnityEngine.UI.Text DebugText;
    /// <summary>
    /// Each path that invokes one of these two handlers then nulls both, so at most one of them
    /// fires per request and an old handler cannot run for a later movie.
    /// </summary>
    public System.Action _MovieRewardCallBack;
    public System.Action _MovieRewardCallBack_Failed;
    public System.Collections.Generic.List<UnLockData> _UnLockDataList = new System.Collections.Generic.List<UnLockData>();
	void Awake()
	{
        _MainLogic = this;
	}
	public static MainLogic get()
	{
        return _MainLogic;
	}

	// Use this for initialization
	void Start () {



        // If a BgmManager survives from an earlier load, no copy is made. The Play call below
        // needs BgmManager.Instance to be non-null once this block ends.
        if (BgmManager.Instance == null)
        {
            //プレハブからゲームオブジェクトを作る。
            BgmManager BGM_ = GameObject.Instantiate(_Audio);
            //制作したゲームオブジェクトをapplication内に存在させておくためにdonedestroyonload
            GameObject.DontDestroyOnLoad(BGM_.gameObject);
        }
        BgmManager.Instance.Play("menu");

        if (Audio.get() == null)
        {
            //プレハブからゲームオブジェクトを作る。
            Audio SE_ = GameObject.Instantiate(_Se);
            //制作したゲームオブジェクトをapplication内に存在させておくためにdonedestroyonload
            GameObject.DontDestroyOnLoad(SE_.gameObject);
        }





        // Applies the saved stage background and the saved mute flags before anything plays.
        _Background.changeBackGround(PlayerData.get().selectedStage);
        checkMute();


        // The banner is added 0.2 s after Start, outside the tutorial and once per run. It is
        // shown at 0.3 s when tutorialState is non-zero, so the add comes before the show when
        // both happen.
        if (!MainUI.get().isTutorial)
        {
            if (!_addAd)
            {
                Invoke("adInitial", 0.2f);
                _addAd = true;
            }


        }
        if (PlayerData.get().tutorialState != 0)
        {
            Invoke("showAd", 0.3f);
        }

        // Points both movie utilities at this GameObject so that their status reports reach the
        // callback methods below.
        if (AdfurikunMovieRewardUtility.instance != null) {

            AdfurikunMovieRewardUtility.instance.setMovieRewardSrcObject(this.gameObject);
            AdfurikunMovieRewardUtility.instance.initializeMovieReward();
        }
        if (AdfurikunMovieInterstitialUtility.instance != null) {
            AdfurikunMovieInterstitialUtility.instance.setMovieInterstitialSrcObject(this.gameObject);
            AdfurikunMovieInterstitialUtility.instance.initializeMovieInterstitial();
        }

    }

    /// <summary>
    /// Plays an interstitial if one is prepared. Otherwise it runs the failure handler at once and
    /// clears both handlers, so a flow waiting for a close does not stall.
    /// </summary>
    public void playMovie_I()
    {
        if (AdfurikunMovieInterstitialUtility.instance != null && AdfurikunMovieInterstitialUtility.instance.isPreparedMovieInterstitial())
        {
            AdfurikunMovieInterstitialUtility.instance.playMovieInterstitial();
        }
        else
        {
            pushDebugText("動画準備未完了");
            //応急処置
            if (_MovieRewardCallBack_Failed != null) {
                _MovieRewardCallBack_Failed();
                _MovieRewardCallBack = null;
                _MovieRewardCallBack_Failed = null;
            }
        }

    }
    /// <summary>
    /// The same logic for reward movies. lose schedules this call when a continue has already been
    /// used.
    /// </summary>
    public void playMovie()
    {
        if (AdfurikunMovieRewardUtility.instance != null && AdfurikunMovieRewardUtility.instance.isPreparedMovieReward())
        {
            AdfurikunMovieRewardUtility.instance.playMovieReward();
        }
        else
        {
            pushDebugText("動画準備未完了");
            //応急処置
            if (_MovieRewardCallBack_Failed != null) {
                _MovieRewardCallBack_Failed();
                _MovieRewardCallBack = null;
                _MovieRewardCallBack_Failed = null;
            }
        }

    }


    /// <summary>
    /// 動画コールバック
    /// </summary>
    private void MovieInterstitialCallback(ArrayList vars)
    {
        // 動画再生ステータスを int で取得
        int status = (int)vars[0];

        string adnwName = (string)vars[1];
        string adfurikunAppId = (string)vars[2];
        // vars[0] holds the status as an int and is cast to the enum. StartPlaying mutes the
        // music. AdClose restores the mute setting and runs the success handler. FailedPlaying and
        // any unknown status run the failure handler. Prepare and finish only log.
        switch ((AdfurikunMovieInterstitialUtility.ADF_MovieStatus)status)
        {
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.PrepareSuccess:
                // 動画が視聴可能状態になった時
                pushDebugText("動画準備完了");
                break;

            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.StartPlaying:
                // 動画再生が始まった時
                pushDebugText("再生開始");
                BgmManager.Instance.mute(true);

                break;

            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FinishedPlaying:
                // 動画の再生が終了した時
                pushDebugText("再生完了");

                break;

            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FailedPlaying:
                // 動画再生が失敗した時
                pushDebugText("再生失敗");
                if (_MovieRewardCallBack_Failed != null) {
                    _MovieRewardCallBack_Failed();
                    _MovieRewardCallBack = null;
                    _MovieRewardCallBack_Failed = null;
                }
                
                break;

            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.AdClose:
                // 動画クローズ
                pushDebugText("動画クローズ");
                // Mute is restored from the saved setting (0 means muted) rather than simply
                // turned off, so a player who disabled music stays muted after the ad.
                BgmManager.Instance.mute((PlayerData.get().BGMEnable == 0) ? true : false);
                if (_MovieRewardCallBack != null)
                {
                    _MovieRewardCallBack();
                    _MovieRewardCallBack = null;
                    _MovieRewardCallBack_Failed = null;
                }
                
                break;

            default:
                // 該当なし
                pushDebugText("動画default");
                if (_MovieRewardCallBack_Failed != null) {
                    _MovieRewardCallBack_Failed();
                    _MovieRewardCallBack = null;
                    _MovieRewardCallBack_Failed = null;
                }
                break;
        }
    }
    /// <summary>
    /// 動画コールバック
    /// </summary>
    private void MovieRewardCallback(ArrayList vars)
    {
        // 動画再生ステータスを int で取得
        int status = (int)vars[0];

        string adnwName = (string)vars[1];
        string adfurikunAppId = (string)vars[2];
        // Handles reward movies exactly as the interstitial callback does; lose's handlers are run
        // from here on close or failure.
        switch ((AdfurikunMovieRewardUtility.ADF_MovieStatus)status)
        {
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
                // 動画が視聴可能状態になった時
                pushDebugText("動画準備完了");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
                // 動画再生が始まった時
                pushDebugText("再生開始");
                BgmManager.Instance.mute(true);

                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
                // 動画の再生が終了した時
                pushDebugText("再生完了");

                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
                // 動画再生が失敗した時
                pushDebugText("再生失敗");
                if (_MovieRewardCallBack_Failed != null) {
                    _MovieRewardCallBack_Failed();
                    _MovieRewardCallBack = null;
                    _MovieRewardCallBack_Failed = null;
                }
                
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
                // 動画クローズ
                pushDebugText("動画クローズ");
                BgmManager.Instance.mute((PlayerData.get().BGMEnable == 0) ? true : false);
                if (_MovieRewardCallBack != null)
                {
                    _MovieRewardCallBack();
                    _MovieRewardCallBack = null;
                    _MovieRewardCallBack_Failed = null;
                }
                
                break;

            default:
                // 該当なし
                pushDebugText("動画default");
                if (_MovieRewardCallBack_Failed != null) {
                    _MovieRewardCallBack_Failed();
                    _MovieRewardCallBack = null;
                    _MovieRewardCallBack_Failed = null;
                }
                break;
        }
    }

    /// <summary>
    /// Opens the same _Credit prefab as showDevelop, but plays no sound and leaves the banners as
    /// they are.
    /// </summary>
    public void showDebugWindow()
    {
        GameObject ui = Instantiate(_Credit, MainUI.get()._Front.transform);
        ui.transform.localPosition = new Vector3(0, 0);
    }

    void adInitial()
    {
        addAd(false);
    }

	// Update is called once per frame
	void Update () {

        if (_TimeInfinity)
        {
            Timer.get().active = false;
        }

        // menu's handler is empty and none, lose and pause have no case, so only action reacts to
        // touches.
        switch (m_GameState)
        {
            case GameState.none:

                break;

            case GameState.menu:
                onTouch_menu();
                break;
            case GameState.action:
                onTouch_action();
                break;
        }


        // Escape is also what the Android back button reports, so it quits the app.
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }
	}

	void onTouch_menu()
	{
		
	}

	void onTouch_action()
	{
		// A throw needs the touch to end. If an Ended arrives without its own Began, the previous
		// begin position is used, which starts at (0,0).
		if( BRD.GetTouchInfo(	) == TouchInfo.Began )
		{
			m_beginPos = BRD.GetTouchPosition();
		}
		
		if (BRD.GetTouchInfo() == TouchInfo.Ended)
		{
            Player.get().runSyuriken(m_beginPos);
        }
	}


	public void onPlay()
	{
        // The timer is reset to its maximum and redrawn but left inactive, and its sprite is
        // parked at x = -500.
        Timer.get()._wowow.transform.localPosition = new Vector3(-500, 0);
        Timer.get().active = false;
        Timer.get().reset(Timer.get().time_leftMax);
        Timer.get().timeUpdate();
        

        _action.PlayAnimation("none");
        // removeSet runs before set so that a replay does not add a new layout on top of the old
        // one.
        Stage.get().removeSet();
        Stage.get().set();
        _Score.setScore(0);

        showeBottom();

		_wowow.AnimationPlay(_wowow.IndexGetAnimation("run"), 0, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);

		// The state stays none until run() fires at 2.4 s, so touches during the intro do not
		// throw, while touchCat still reacts.
		m_GameState = GameState.none;
        _action.Invoke("takeStart", 1.3f);
        _action.gameObject.SetActive(true);

        Stage.get().reset();

        
        _Background.changeBackGround(PlayerData.get().selectedStage);

        MainUI.get().Invoke("showBottom", 1.4f);
        // Tweens the root back to its local origin over 1 s.
        iTween.MoveTo(_Root, iTween.Hash("x", 0, "y", 0, "time", 1, "islocal", true));

        

        player.playAnimation("in_wait", true);
        player.Invoke("takeIn", 1.3f);
        player.resetSyuriken();

        Invoke("run", 2.4f);

        _Score.Invoke("Active", 1.4f);

        BgmManager.Instance.TimeToFade = 1f;

        // Example: selectedStage 0 expects clip "stage1". If another clip such as the menu track
        // is playing, it is stopped here with TimeToFade 1, and run() later plays the stage track
        // with TimeToFade 0.
        if (BgmManager.Instance.CurrentAudioSource.clip.name != "stage" + (PlayerData.get().selectedStage+1))
        {
            BgmManager.Instance.Stop();
        }
        MainUI.get()._OtherRight.SetActive(false);

        get().hideAd();

	}

    /// <summary>
    /// Restarts after a loss. Unlike onPlay, it keeps the score and the current set and skips
    /// removeSet, and it pushes the next set 1000 units further while tweening the stage 1000 in x
    /// over 0.5 s.
    /// </summary>
    public void onContinue()
    {

        Timer.get()._wowow.transform.localPosition = new Vector3(-500, 0);
        Timer.get().active = false;
        Timer.get().reset(Timer.get().time_leftMax);
        Timer.get().timeUpdate();
        Timer.get().Invoke("nonActive", 1f);
        _action.PlayAnimation("none");

        showeBottom();

        _wowow.AnimationPlay(_wowow.IndexGetAnimation("run"), 0, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);

        m_GameState = GameState.none;
        // Read before Stage.reset(), then written back 1000 higher, so whatever reset does to it
        // is overwritten. For example, 3500 becomes 4500.
        float lastSetDistance = Stage.get()._nextSetDistance;

        Stage.get().reset();
        Stage.get()._nextSetDistance = 1000 + lastSetDistance;

        _Background.changeBackGround(PlayerData.get().selectedStage);

        MainUI.get().Invoke("showBottom", 1.4f);
        MainUI.get().showBottom();
        iTween.MoveTo(_Root, iTween.Hash("x", 0, "y", 0, "time", 1, "islocal", true));



        player.playAnimation("in_wait", true);
        player.Invoke("takeIn", 1.3f);
        player.resetSyuriken();

        Invoke("run", 2.4f);
        _Score.Invoke("Active", 1.4f);
        _action.Invoke("takeStartSound", 1.3f);

        iTween.MoveBy(Stage.get().gameObject, iTween.Hash("time", 0.5f, "x", 1000,"islocal", true));

    }

    /// <summary>
    /// Called by Invoke 2.4 s after onPlay or onContinue. It starts the stage, enables throwing
    /// through the action state and shows the pause button.
    /// </summary>
    public void run()
	{
        player.playAnimation("run", true);
        Stage.get().run();
		m_GameState = GameState.action;

        // A fade time of 0 makes the stage track start at once. It is named "stage" +
        // (selectedStage + 1), so stage 2 plays "stage3".
        BgmManager.Instance.TimeToFade = 0f;
        BgmManager.Instance.Play("stage" + (PlayerData.get().selectedStage+1));

        _PauseButton.gameObject.SetActive(true);
    }

    /* --- チュートリアル --- */

    public void tutorialPlay()
    {

        // This is the tutorial version of onPlay: it deactivates the Timer object, skips
        // removeSet, Stage.reset and the root tween, and hands off to tutorialRun after 2.4 s.
        Timer.get()._wowow.transform.localPosition = new Vector3(-500, 0);
        Timer.get().active = false;
        Timer.get().reset(Timer.get().time_leftMax);
        Timer.get().timeUpdate();
        Timer.get().gameObject.SetActive(false);

        _action.PlayAnimation("none");
        Stage.get().set();
        _Score.setScore(0);

        showeBottom();

        _wowow.AnimationPlay(_wowow.IndexGetAnimation("run"), 0, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);

        m_GameState = GameState.none;
        _action.Invoke("takeStart", 1.3f);
        _action.gameObject.SetActive(true);

        _Background.changeBackGround(PlayerData.get().selectedStage);

        player.playAnimation("in_wait", true);
        player.Invoke("takeIn", 1.3f);
        player.resetSyuriken();

        Invoke("tutorialRun", 2.4f);

        _Score.Invoke("Active", 1.4f);

        BgmManager.Instance.TimeToFade = 1f;

        if (BgmManager.Instance.CurrentAudioSource.clip.name != "stage" + (PlayerData.get().selectedStage + 1))
        {
            BgmManager.Instance.Stop();
        }
        MainUI.get()._OtherRight.SetActive(false);
    }

    /// <summary>
    /// Reactivates the player and always plays "stage1" whatever stage is selected. Unlike run, it
    /// does not show the pause button.
    /// </summary>
    public void tutorialRun()
    {
        player.gameObject.SetActive(true);
        player.playAnimation("run", true);
        Stage.get().run();
        m_GameState = GameState.action;

        BgmManager.Instance.TimeToFade = 0f;
        BgmManager.Instance.Play("stage1");
    }



        







	/// <summary>
	/// Reloads the scene at build index 1, which rebuilds the scene objects. Static fields such as
	/// _addAd keep their values.
	/// </summary>
	public void reset()
	{
        SceneManager.LoadScene(1);
	}

    public void lose()
	{
		// Setting lose first makes Update ignore touches and makes showPause return at once while
		// the delayed follow-ups are pending.
		m_GameState = GameState.lose;

        Stage.get().stop();

        // In the tutorial a loss always continues, so the tutorial cannot end on a result. With a
        // used continue, both handlers open the result, so the result appears whether or not the
        // movie plays.
        if (MainUI.get().isTutorial)
        {
            this.Invoke("onContinue", 2.5f);
        }
        else if (_ContinueCount == 0)
        {
            this.Invoke("showContinue", 2.5f);
        }
        else
        {
            _MovieRewardCallBack = delegate () {

                showResult();
            };
            _MovieRewardCallBack_Failed = delegate () {

                showResult();
            };
            Invoke("playMovie", 2.5f);
        }

		Player.get().Invoke("dead", 0.3f);
        _wowow.AnimationPlay(_wowow.IndexGetAnimation("atk"), 1, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
        _action.Invoke("takeEnd", 0.3f);
        // Hides the bottom bar and score at the same 2.5 s mark as the follow-up screen.
        this.Invoke("hideBottom", 2.5f);
	}


    /// <summary>
    /// The counterpart of hideBottom: it activates the bottom bar and the score.
    /// </summary>
    void showeBottom()
    {
        MainUI.get()._Bottom.SetActive(true);
        _Score.gameObject.SetActive(true);
    }


        void hideBottom()
    {
        
        MainUI.get()._Bottom.SetActive(false);
        _Score.gameObject.SetActive(false);


        

    }
    

    /// <summary>
    /// showContinue and showResult add their prefab under MainUI's front layer at the local origin
    /// and hide the start/end action object.
    /// </summary>
    public void showContinue()
    {


        Audio.get().Play("se_accept1");

        GameObject ui = Instantiate(_Continue, MainUI.get()._Front.transform);
        ui.transform.localPosition = new Vector3(0, 0);
        _action.gameObject.SetActive(false);
    }

    public void showResult()
    {
        Audio.get().Play("se_accept1");


        GameObject ui = Instantiate(_Result, MainUI.get()._Front.transform);
        ui.transform.localPosition = new Vector3(0, 0);
        _action.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fades the menu out, which also disables the play buttons through MainUI.FadeOut, then opens
    /// the weapon selection and hides the banners.
    /// </summary>
    void showWeponSelect()
    {
        Audio.get().Play("se_accept1");
        MainUI.get().FadeOut();
        GameObject ui = Instantiate(_WeponSelect, MainUI.get()._Front.transform);
        ui.transform.localPosition = new Vector3(0, 0);
        ui.transform.localScale = new Vector3(1, 1);
        hideAd();
    }

    public void shake()
    {
        iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("x", 0.3f, "y", 0.3f, "time", 0.3f));
    }

    /// <summary>
    /// A saved value of 0 means disabled and mutes that channel, and any other value unmutes it.
    /// Start and Option's toggles call this.
    /// </summary>
    public void checkMute()
    {
        Audio.get().mute((PlayerData.get().SEEnable == 0) ? true : false);
		BgmManager.Instance.mute((PlayerData.get().BGMEnable == 0) ? true : false);
    }

    public void showOption()
    {
        Audio.get().Play("se_accept1");
        GameObject ui = Instantiate(_Option, MainUI.get()._Front.transform);
        ui.transform.localPosition = new Vector3(0, 0);
        hideAd();
    }

    public void showDevelop()
    {
        Audio.get().Play("se_accept1");
        GameObject ui = Instantiate(_Credit, MainUI.get()._Front.transform);
        ui.transform.localPosition = new Vector3(0, 0);
        hideAd();
    }

    public void showCardView()
    {
        Audio.get().Play("se_accept1");
        GameObject ui = Instantiate(_CardView, MainUI.get()._Front.transform);
        ui.transform.localPosition = new Vector3(0, 0);
        ui.transform.localScale = new Vector3(1, 1);
        hideAd();
    }



    /// <summary>
    /// Works only during action. rootPause switches to pause, so a second tap returns early, and
    /// rootResume later switches back to action.
    /// </summary>
    public void showPause()
	{
        if (m_GameState != GameState.action) return;
        rootPause();
        
        Audio.get().Play("se_accept1");
        GameObject ui = Instantiate(_Pause, MainUI.get()._Front.transform);
        ui.transform.localPosition = new Vector3(0, 0);
        ui.transform.localScale = new Vector3(1, 1);
	}


    //アド関連

    public void addAd(bool enable)
    {

        // Places the banner at x = 0, y = ve.y - height. For example, with ve.y = 1136 the
        // banner's y is 986, and it is 320 by 150.
        Vector2 ve = BRD.getViewPoint();

        //倍率
        int mag = 1;

        //バナーのサイズ
        int width = 320;

        // This is integer division. With mag 1 the height stays 150, while mag 4 would give 37.
        int height = 150 / mag;
        get().pushDebugText(height.ToString());
        get().pushDebugText(Screen.height.ToString());
        get().pushDebugText(ve.y.ToString());


        // The banner is registered at index 0, which showAd() and hideAd() address.
        AdfurikunUtility.instance.addCustomSizeAd(this.ADFURIKUNAPPID, 0, ve.y - height, width, height, AdfurikunBannerAd.AndroidTransition.NONE, enable);
    }

    public void showAd()
    {
        AdfurikunUtility.instance.showCustomSizeAd(0);
    }
    /// <summary>
    /// Hides indexes 0, 1 and 2 whether or not each was added.
    /// </summary>
    public void hideAd()
    {
        AdfurikunUtility.instance.hideCustomSizeAd(0);
        AdfurikunUtility.instance.hideCustomSizeAd(1);
        AdfurikunUtility.instance.hideCustomSizeAd(2);
    }
    //アド関連2
    public void showAd(int index)
    {
        AdfurikunUtility.instance.showCustomSizeAd(index);
    }
    public void hideAd(int index)
    {
        AdfurikunUtility.instance.hideCustomSizeAd(index);
    }


    /// <summary>
    /// Sets the pausing flag on _Root's Pausable component, and the pause state makes Update ignore
    /// touches.
    /// </summary>
    public void rootPause()
    {
        //pause
        m_GameState = GameState.pause;
        _Root.GetComponent<Pausable>().pausing = true;
    }

    public void rootResume()
    {
        m_GameState = GameState.action;
        _Root.GetComponent<Pausable>().pausing = false;
    }

    /// <summary>
    /// Puts the newest message first and does nothing when no DebugText is assigned.
    /// </summary>
    public void pushDebugText(string text)
    {
        if(DebugText != null)
        {
            DebugText.text = text + "\n"+ DebugText.text;
        }

    }

    /// <summary>
    /// Works only in the none state, that is, the menu and the intro before run().
    /// </summary>
    public void touchCat()
    {
        if(m_GameState == GameState.none)
        {
            Player.get().playAnimation("wait2",false);
            Audio.get().Play("se_nya");
        }
    }
    
    public void touchScreen()
    {
        if (m_GameState == GameState.none)
        {
            Audio.get().Play("se_screen");
        }
    }
}
