/*
 * Drives the game's scenes through the GameTest helpers and checks what they leave behind: saved
 * PlayerPrefs, objects found in the scene, and the "[ad]", "[sound]" and "[url]" lines written to
 * Out. The helpers load scenes, advance game time, tap buttons by name, touch screen points and
 * hit targets. Most tests open the menu with Menu, which is given key and value pairs named like
 * the prefs the tests read back, and then call Run before acting. Fixed waits are chosen to fall
 * just before or just after a timed change, so a test can see both sides of it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, played through the start's scenes.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void Tutorial_StopsWithItsPopupsAndSkipLoadsTheMainScene()
	{
		// Scene 0 is the one with the tutorial popup and the skip button. The game is still in
		// state none at 3.9 seconds.
		Load(0);
		Wait(3.9f);
		Assert.Equal(MainLogic.GameState.none, Logic.m_GameState);
		// The popup may come any time within ten seconds, so the test polls for it rather than
		// waiting a fixed time.
		Assert.True(Until(() => Find<TutorialPopup>() != null, 10));
		Assert.Equal(1, Find<TutorialPopup>().tutorialIndex);
		// The stage is held while a tutorial popup is up and runs again within 0.2 seconds of
		// closing it.
		Assert.False(Stage.get().enabled);
		Wait(1);
		Tap("close");
		Wait(0.2f);
		Assert.True(Stage.get().enabled);
		Hit(Stage.get().transform.FindChild("target").gameObject);
		// One target hit is worth 800 points, the same figure the gate test checks.
		Assert.Equal(800, Logic._Score.getScore());
		Assert.True(Stage.get().m_speed < 0);
		Tap("skip");
		Wait(1.1f);
		Assert.False(MainUI.get().isTutorial);
	}

	[Fact]
	public void MainMenu_ShowsTheSavedProgressAndSettings()
	{
		// These prefs are written before the scene loads. With three stages unlocked, three of the
		// five play buttons show, and a BGMEnable of 0 leaves the menu music muted.
		PlayerPrefs.SetInt("unLockStage", 3);
		PlayerPrefs.SetInt("currentMission", 2);
		PlayerPrefs.SetInt("language", 0);
		PlayerPrefs.SetInt("BGMEnable", 0);
		Load(1);
		Wait(1.4f);
		GameObject[] buttons = MainUI.get().PlayButtons;
		Assert.Equal(new[] { true, true, true, false, false }, buttons.Select(b => b.activeSelf));
		// The three shown buttons are spread 200 apart about the centre: -200, 0 and 200.
		Assert.Equal(new[] { -200f, 0f, 200f }, buttons.Take(3).Select(b => b.transform.localPosition.x));
		Assert.Equal(0, MainUI.get()._Fog.GetComponent<Image>().color.a);
		Assert.Equal("menu", BgmManager.Instance.CurrentAudioSource.clip.name);
		Assert.True(BgmManager.Instance.CurrentAudioSource.mute);
		// Language 0 with mission 2 gives the sprite mission_jp2; the options test shows mission 0
		// as mission_jp0.
		Assert.Equal("mission_jp2", Find<Mission>()._MissionText.sprite.name);
		Assert.Equal(5, Find<TutorialPopup>().tutorialIndex);
		Wait(1);
		Tap("close");
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialState"));
		Assert.Contains("[ad] banner 0 at (0, 170) 320x150 hidden", Out.ToString());
	}

	[Fact]
	public void StageAndWeaponSelect_SaveTheChoicesAndAcceptStartsTheRun()
	{
		Menu(("unLockStage", 2), ("unLockWeapon", Saved(30, 2, 4, 22)));
		Tap("stage2");
		// Tapping stage2 saves selectedStage 1, so saved stage indexes count from zero while
		// button names count from one.
		Assert.Equal(1, PlayerPrefs.GetInt("selectedStage"));
		Assert.True(Find("weapon1_2").GetComponent<Button>().interactable);
		Assert.False(Find("weapon1_3").GetComponent<Button>().interactable);
		Assert.False(Find("weapon1_3").transform.parent.FindChild("icon").gameObject.activeSelf);
		Assert.True(Find("weapon1_4").transform.parent.FindChild("open").gameObject.activeSelf);
		Tap("weapon1_2");
		// weapon1_2 saves weapon 1 at level 2, matching the two numbers in its name.
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("selectedWeapon"), PlayerPrefs.GetInt("selectedWeaponLevel")));
		Assert.Equal("cell_red", Find("weapon1_2").GetComponent<Image>().sprite.name);
		Tap("kingyo2");
		Assert.Equal(2, PlayerPrefs.GetInt("selectedKingyoLevel"));
		Assert.Equal("kingyo_text_time", WeaponSelect.get().Kingyo_description_1.sprite.name);
		Tap("back");
		// Back closes the weapon select, so stage2 must be tapped again before accept.
		Assert.Null(Find<WeaponSelect>());
		Tap("stage2");
		Tap("accept");
		Wait(0.5f);
		// Half a second after accept, the fog is nearly opaque, at an alpha of 0.95 to 1.
		Assert.InRange(MainUI.get()._Fog.GetComponent<Image>().color.a, 0.95f, 1);
		Assert.True(Until(() => Logic.m_GameState == MainLogic.GameState.action, 3));
		Assert.Equal("weapon1_2", Ammo.get()._Icon.sprite.name);
	}

	[Fact]
	public void LockedCell_OpensWhenTheRewardVideoClosesAndNotWhenItFails()
	{
		Menu(("unLockWeapon", Saved(30, 4, 5)));
		Tap("stage1");
		// While FailPlay is set, watching the video must leave cell 4 locked with its open marker
		// showing.
		AdfurikunMovieRewardUtility.instance.FailPlay = true;
		Tap("weapon1_4");
		Tap("watch");
		Assert.DoesNotContain(4, PlayerData.get().usefulWeapon);
		Assert.True(Find("weapon1_4").transform.parent.FindChild("open").gameObject.activeSelf);
		AdfurikunMovieRewardUtility.instance.FailPlay = false;
		Tap("weapon1_4");
		Tap("watch");
		// The saved array holds the opened cell's number at its own position, so position 4 holds
		// 4.
		Assert.Contains("\"index\":[0,0,0,0,4,", PlayerPrefs.GetString("usefulWeapon"));
		Assert.False(Find("weapon1_4").transform.parent.FindChild("open").gameObject.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("selectedWeaponLevel"));
		// Opening cell 4 also selects level 4 and moves the open marker to the next cell,
		// weapon1_5.
		Assert.True(Find("weapon1_5").transform.parent.FindChild("open").gameObject.activeSelf);
	}

	[Fact]
	public void Run_ScrollsSpawnsSetsOfItsLevelAndSpeedsUp()
	{
		Menu();
		Run();
		// A fresh run scrolls at -300. After twenty seconds with the time limit off, the level is
		// 1, and calling run() again gives -330.
		Assert.Equal(-300, Stage.get().m_speed);
		Assert.Equal("stage1", BgmManager.Instance.CurrentAudioSource.clip.name);
		Assert.True(Logic._PauseButton.activeSelf);
		float[] parts = Stage.get()._ambients.transform.Cast<Transform>().Select(t => t.localPosition.x).ToArray();
		// The first three ambient parts sit 1125 apart: -200, 925 and 2050.
		Assert.Equal(new[] { -200f, 925f, 2050f }, parts.Take(3));
		Wait(0.1f);
		Transform set = Stage.get().transform.Cast<Transform>().Single(t => t.name.StartsWith("set_"));
		Assert.Contains(set.name, new[] { "set_gate(Clone)", "set_walls(Clone)" });
		// Within 0.1 seconds, one set of either kind has spawned 1260 to 1300 to the right, and
		// the next is due 1250 to 1600 further on.
		Assert.InRange(set.position.x, 1260, 1300);
		Assert.InRange(Stage.get()._nextSetDistance, 1250, 1600);
		Logic._TimeInfinity = true;
		Wait(20);
		Assert.Equal(1, Stage.get()._Level);
		Stage.get().run();
		Assert.Equal(-330, Stage.get().m_speed);
	}

	[Fact]
	public void Touch_ThrowsTheWeaponTowardThePointAndAmmoRefills()
	{
		Menu(("selectedWeapon", 2));
		Run();
		Assert.Equal("weapon2_1", Ammo.get()._Icon.sprite.name);
		Vector2 cat = Screen(Player.get().gameObject);
		Touch(cat.x + 100, cat.y + 100);
		Syuriken star = Find<Syuriken>();
		// The touch is 100 right and 100 up from the cat, so the angle is atan2(100, 100), which
		// is 45 degrees. It is checked to one decimal place.
		Assert.Equal(45, star.m_degree, 1);
		Assert.Equal(2, Player.get().syuriken_left);
		// Two of three shots left scales the ammo mask to about 2/3.
		Assert.InRange(Ammo.get()._Mask.transform.localScale.x, 0.66f, 0.7f);
		Wait(1.3f);
		// The shot comes back between 1.3 and 1.5 seconds after the throw, and the mask returns to
		// full.
		Assert.Equal(2, Player.get().syuriken_left);
		Wait(0.2f);
		Assert.Equal(3, Player.get().syuriken_left);
		Assert.Equal(1, Ammo.get()._Mask.transform.localScale.x);
	}

	[Fact]
	public void Hit_ScoresOpensTheLockAndTheRunGoesOn()
	{
		Menu();
		Run();
		OnlySets("set_gate");
		StopArea area = StopAtGate();
		GameObject target = area.transform.parent.FindChild("target").gameObject;
		Hit(target);
		Assert.Equal(800, Logic._Score.getScore());
		Assert.False(area.getLock());
		Assert.Equal("gimic_03_panel_off", area.GetComponentsInChildren<Script_SpriteStudio_Root>().Single().AnimationName);
		Assert.Equal("gimic_01_button_orange_off", target.GetComponentsInChildren<Script_SpriteStudio_Root>()[0].AnimationName);
		Assert.False(target.GetComponent<BoxCollider2D>().enabled);
		// The hit releases the gate: the timer stops and the stage is back at its running speed of
		// -300.
		Assert.False(Timer.get().active);
		Assert.Equal(-300, Stage.get().m_speed);
	}

	[Fact]
	public void StopArea_HaltsTheStageAndTheTimeRunsOut()
	{
		Menu();
		Run();
		OnlySets("set_gate");
		StopAtGate();
		Wait(1);
		Assert.Equal(0, Stage.get().m_speed);
		// About four seconds remain one second after the stop, so 4.1 more seconds run the clock
		// out.
		Assert.InRange(Timer.get().time_left, 3.9f, 4.1f);
		Wait(4.1f);
		Assert.Equal(MainLogic.GameState.lose, Logic.m_GameState);
	}

	[Fact]
	public void Loss_FirstOffersAContinueThenAVideoAndTheResult()
	{
		Menu();
		Run();
		Logic.lose();
		Wait(2.6f);
		Assert.NotNull(Find<ContinuePopup>());
		float next = Stage.get()._nextSetDistance;
		Tap("continue");
		Assert.Equal(1, Logic._ContinueCount);
		// Continuing adds 1000 to the distance to the next set; for example, 1300 becomes 2300.
		Assert.Equal(next + 1000, Stage.get()._nextSetDistance);
		Assert.True(Until(() => Logic.m_GameState == MainLogic.GameState.action, 3));
		// Across the run's start and its continue, the log may hold only one play line for the
		// stage music.
		Assert.Single(Out.ToString().Split('\n'), l => l == "[sound] play stage1");
		Logic.lose();
		Wait(2.6f);
		// Only one continue is offered. The second loss plays the reward video and goes straight
		// to the result.
		Assert.Null(Find<ContinuePopup>());
		Assert.Contains("[ad] reward video played", Out.ToString());
		Assert.NotNull(Find<Result>());
	}

	[Fact]
	public void Result_CountsUpSavesTheBestAndShowsTheWinnings()
	{
		Menu(("bestScore", 1000));
		Run();
		Logic._Score.setScore(3500);
		Logic._UnLockDataList.Add(new UnLockData { type = UnLockData.UnLockType.weapon, index = 4 });
		Logic.lose();
		Wait(2.6f);
		Tap("no");
		// 3500 beats the saved best of 1000 and is stored as soon as no is tapped, while the
		// count-up is still running.
		Assert.Equal(3500, PlayerPrefs.GetInt("bestScore"));
		Wait(1.3f);
		Result result = Find<Result>();
		// At 1.3 seconds the shown score is still counting; a touch jumps it to the final 3500.
		Assert.InRange(result._Score.getScore(), 1, 3499);
		Touch(500, 300);
		Assert.Equal(3500, result._Score.getScore());
		Assert.Equal(3500, result._BestScore.getScore());
		// This uses the engine's ==, which counts a destroyed object as null, so a new-record mark
		// that is absent or destroyed both pass.
		Assert.True(result.newRecord == null);
		Assert.Equal("rank2", result._Rank.sprite.name);
		Wait(1.3f);
		Assert.NotNull(Find("weapon_popup4(Clone)"));
		// The weapon unlock added above is saved at position 4 of unLockWeapon and shown as
		// weapon_popup4.
		Assert.Contains("\"index\":[0,0,0,0,4,0,0,", PlayerPrefs.GetString("unLockWeapon"));
		Assert.Equal("review_android", Find("review").GetComponent<Image>().sprite.name);
		Tap("tweet");
		Tap("review");
		// The space in the tweet text appears as '+'.
		Assert.Contains("[url] http://twitter.com/intent/tweet?text=3500pt+on", Out.ToString());
		Assert.Contains("[url] https://play.google.com/store/apps/details", Out.ToString());
		Tap("retry");
		// Retry resets the continue count to 0.
		Assert.Equal(0, Logic._ContinueCount);
		Assert.True(Until(() => Logic.m_GameState == MainLogic.GameState.action, 4));
	}

	[Fact]
	public void Treasure_SpawnsOncePastItsScoreAndIsRecordedAtTheResult()
	{
		Menu();
		Run();
		OnlySets("set_walls");
		// A score of 1600 is enough for the treasure set to spawn within eight seconds.
		Logic._Score.setScore(1600);
		Assert.True(Until(() => Find("set_treasure1(Clone)") != null, 8));
		GameObject target = Find("set_treasure1(Clone)").transform.FindChild("target").gameObject;
		Assert.True(Until(() => target.transform.position.x < 300, 8));
		Hit(target);
		// A walls set appearing past x 1000 after the hit shows that the run carries on.
		Assert.True(Until(() => Find("set_walls(Clone)") is GameObject next && next.transform.position.x > 1000, 8));
		Logic.lose();
		Wait(2.6f);
		Tap("no");
		Wait(1.3f);
		Touch(500, 300);
		Wait(1.3f);
		Assert.NotNull(Find("treasure_popup1(Clone)"));
		// The treasure raises the mission to 1 and unlocks a second stage, whose button shows on
		// the menu after back.
		Assert.Equal((1, 2), (PlayerData.get().currentMission, PlayerPrefs.GetInt("unLockStage")));
		// treasure_popup1 is recorded at treasure index 0.
		Assert.True(PlayerData.get().isOwnTresure(0));
		Tap("close");
		Tap("back");
		Wait(1);
		Assert.True(Find("stage2").activeSelf);
	}

	[Fact]
	public void Pause_OnlyInARunHoldsTheWorldAndResumesAfterASecond()
	{
		Menu();
		Logic.showPause();
		// Outside a run, showPause opens nothing.
		Assert.Null(Find<Pause>());
		Run();
		Vector2 cat = Screen(Player.get().gameObject);
		Touch(cat.x + 100, cat.y + 100);
		Syuriken star = Find<Syuriken>();
		Wait(0.1f);
		Tap("pause");
		Assert.Equal(MainLogic.GameState.pause, Logic.m_GameState);
		float x = Stage.get().transform.position.x;
		Vector3 thrown = star.transform.position;
		Wait(1);
		// During the pause, neither the stage nor the thrown star moves.
		Assert.Equal(x, Stage.get().transform.position.x);
		Assert.Equal(thrown, star.transform.position);
		Tap("resume");
		Wait(0.9f);
		// Resume takes about a second: the stage is still held at 0.9 seconds and running by 1.1.
		Assert.False(Stage.get().enabled);
		Wait(0.2f);
		Assert.True(Stage.get().enabled);
		Assert.Equal(MainLogic.GameState.action, Logic.m_GameState);
		MainLogic before = Logic;
		Tap("pause");
		Tap("back");
		// Back from the pause gives a different MainLogic in state none, so the main scene was
		// loaded anew.
		Assert.NotSame(before, Logic);
		Assert.Equal(MainLogic.GameState.none, Logic.m_GameState);
	}

	[Fact]
	public void Options_SaveAndApplyAtOnceAndALanguageChangeReloads()
	{
		Menu(("language", 1));
		Tap("option");
		Tap("bgm");
		Assert.Equal(0, PlayerPrefs.GetInt("BGMEnable"));
		Assert.Contains("[sound] menu muted", Out.ToString());
		Tap("se");
		Assert.Equal(0, PlayerPrefs.GetInt("SEEnable"));
		// Clearing the writer's buffer leaves only the second bgm tap's output for the exact match
		// below.
		Out.GetStringBuilder().Clear();
		Tap("bgm");
		Assert.Equal("[sound] menu unmuted", Out.ToString().Trim());
		MainLogic before = Logic;
		Tap("close");
		// Closing options with no language change keeps the same MainLogic; after choosing
		// japanese, closing replaces it.
		Assert.Same(before, Logic);
		Assert.Null(Find<Option>());
		Tap("option");
		Tap("japanese");
		Assert.Equal(0, PlayerPrefs.GetInt("language"));
		Tap("close");
		Assert.NotSame(before, Logic);
		Wait(0.1f);
		Assert.Equal("mission_jp0", Find<Mission>()._MissionText.sprite.name);
	}

	[Fact]
	public void CreditDebugAndCardView_OpenAndClose()
	{
		Menu();
		// The debug button opens the same credit window as the credit button.
		foreach (var (button, window) in new[] { ("credit", "credit(Clone)"), ("debug", "credit(Clone)"), ("card", "card_view(Clone)") })
		{
			Tap(button);
			Assert.NotNull(Find(window));
			Wait(1.1f);
			Tap("close");
			Wait(0.3f);
			Assert.Null(Find(window));
		}
	}

	[Fact]
	public void IdleTaps_PlayBeforeARunOnly_TheCameraShakesBackAndEscapeQuits()
	{
		Menu();
		Tap("cat");
		// Before a run, the cat tap plays wait2 and se_nya; after Run, the same tap logs no
		// se_nya.
		Assert.Equal("wait2", Player.get().getCurrentAnimationName());
		Tap("screen");
		Assert.Contains("[sound] se_nya", Out.ToString());
		Assert.Contains("[sound] se_screen", Out.ToString());
		Logic.shake();
		Wait(0.1f);
		Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
		Wait(0.3f);
		// The shake has moved the camera at 0.1 seconds and has returned it to zero by 0.4.
		Assert.Equal(Vector3.zero, Camera.main.transform.position);
		Run();
		Out.GetStringBuilder().Clear();
		Tap("cat");
		Assert.DoesNotContain("se_nya", Out.ToString());
		Example.Play.Key("escape");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void Ads_BannerPlacedFromTheNativeScreenAndVideosMuteTheMusic()
	{
		Menu();
		// The banner is logged hidden and then shown, on consecutive lines.
		Assert.Contains("[ad] banner 0 at (0, 170) 320x150 hidden\n[ad] banner 0 at (0, 170) 320x150 shown", Out.ToString());
		Assert.StartsWith("320\n640\n150\n", Logic.DebugText.text);
		Out.GetStringBuilder().Clear();
		Tap("option");
		Assert.Contains("[ad] banner 0 at (0, 170) 320x150 hidden", Out.ToString());
		Out.GetStringBuilder().Clear();
		Logic.playMovie();
		// The exact order is the video, then the mute, then the unmute, with nothing logged
		// between them.
		Assert.Equal("[ad] reward video played\n[sound] menu muted\n[sound] menu unmuted", Out.ToString().Trim());
	}

	[Fact]
	public void Goal_ReloadsTheMainScene()
	{
		Load(0);
		Assert.True(Until(() => Logic.m_GameState == MainLogic.GameState.action, 7));
		// Moving the stage to -8800 reaches the goal. The stage stops within 0.1 seconds, and two
		// seconds later the tutorial is over.
		Stage.get().transform.localPosition = new Vector3(-8800, 0);
		Wait(0.1f);
		Assert.Equal(0, Stage.get().m_speed);
		Wait(2);
		Assert.False(MainUI.get().isTutorial);
	}

	[Fact]
	public void SceneHelpers_Work()
	{
		Menu();
		Assert.Equal(new Vector2(568, 320), BRD.getViewPoint());
		// _StageSet is private, so it is read by reflection, and its keys must come in this order.
		Stage.StageTable table = (Stage.StageTable)typeof(Stage).GetField("_StageSet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Stage.get());
		Assert.Equal(new[] { "0,9", "0,4", "3,9" }, table.GetTable().Keys);
		SyurikenBlur blur = Find<SyurikenBlur>();
		Wait(0.5f);
		// Half a second in, the blur's angle is a non-positive multiple of 90.
		Assert.True(blur.m_degree <= -90 && blur.m_degree % 90 == 0);
		Run();
		Wait(0.1f);
		Transform set = Stage.get().transform.Cast<Transform>().First(t => t.name.StartsWith("set_"));
		// Moving the stage by the set's world x plus 1400 leaves the set at x -1400, where its
		// first child is off. At -1600 the set is destroyed.
		Stage.get().transform.position -= new Vector3(set.position.x + 1400, 0);
		Wait(0.05f);
		Assert.False(set.GetChild(0).gameObject.activeSelf);
		Stage.get().transform.position -= new Vector3(200, 0);
		Wait(0.05f);
		// The engine's == treats the destroyed set as null even though the reference remains.
		Assert.True(set == null);
		Load(0);
		Wait(0.05f);
		// At -8000 in scene 0, the given message must be written to Out.
		Stage.get().transform.localPosition = new Vector3(-8000, 0);
		Wait(0.05f);
		Assert.Contains("カメラに映ってるよ！", Out.ToString());
	}
}
