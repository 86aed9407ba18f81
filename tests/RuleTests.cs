/*
 * Play-mode tests that drive the running game through the shared GameTest helpers to pin down save
 * defaults, digit layout, the timer, stage levels, wall and target hits, reward-video callbacks,
 * stop areas, the result flow, popup guards and ammo. Most tests start from Menu or Load,
 * optionally Run into play, then advance time with Wait or Until and check the scene graph,
 * PlayerData, PlayerPrefs or the captured sound log in Out. Spawn and Star put sets and stars
 * straight into the stage, so collisions can be checked without waiting for the generator to
 * produce them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	/// <summary>A clone of one of the stage's sets, placed in the stage at a world x.</summary>
	static GameObject Spawn(string name, float x)
	{
		// set() fills _StageSetWithLevel before the lookup; level 3 is indexed because it is
		// expected to hold every set named by these tests.
		Stage.get().set();
		GameObject set = Object.Instantiate(Stage.get()._StageSetWithLevel[3].First(s => s.name == name), new Vector3(x, 0), Quaternion.identity);
		set.transform.SetParent(Stage.get().transform);
		return set;
	}

	/// <summary>
	/// Clones the player's weapon prefab at the given slot under the stage and launches it along
	/// the given angle, so a throw can be made without a touch.
	/// </summary>
	static Syuriken Star(int slot, float x, float y, float degree)
	{
		Syuriken star = Object.Instantiate(Player.get().SyurikenList[slot], new Vector3(x, y), Quaternion.identity);
		star.transform.SetParent(Stage.get().transform);
		star.play(degree);
		return star;
	}

	/// <summary>
	/// Lists the visible digit children, skipping the "pt" child, as sprite name and local x, for
	/// example "1@0 2@32 0@64" for 120.
	/// </summary>
	static string Digits(Score score)
	{
		return string.Join(" ", score.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name != "pt")
			.Select(t => t.GetComponent<Image>().sprite.name + "@" + t.localPosition.x));
	}

	[Fact]
	public void PlayerData_OwnedAndUsableWeaponsAndTheWeaponSlot()
	{
		Menu(("unLockWeapon", Saved(30, 2)), ("usefulWeapon", Saved(30, 4)));
		PlayerData data = PlayerData.get();
		// The expected ids are what isOwnWeapon and isUsefulWeapon return for the saved arrays,
		// checked over ids 1 to 25 and 1 to 10.
		Assert.Equal(new[] { 1, 2, 6, 21 }, Enumerable.Range(1, 25).Where(data.isOwnWeapon));
		Assert.Equal(new[] { 1, 2, 3, 4, 6, 7, 8 }, Enumerable.Range(1, 10).Where(data.isUsefulWeapon));
		data.selectedWeapon = 3;
		data.selectedWeaponLevel = 2;
		// Weapon 3 at level 2 must map to slot index 11 in the weapon list.
		Assert.Equal(11, data.getWeaponIndex());
	}

	[Fact]
	public void PlayerData_FallsBackToDefaultsAndLoadsTheSavedArrays()
	{
		Load(1);
		PlayerData data = PlayerData.get();
		// With nothing saved for slot 1, every field takes its default and unLockWeapon is 30
		// zeros.
		Assert.Equal((1, 0, 1, 1, 1, 0), (data.unLockStage, data.selectedStage, data.selectedWeapon, data.selectedWeaponLevel, data.selectedKingyoLevel, data.currentMission));
		Assert.Equal(new int[30], data.unLockWeapon);
		Assert.Empty(data.unLockTreasure);
		Assert.Equal(Application.systemLanguage == SystemLanguage.Japanese ? 0 : 1, data.language);
		data.setUnLockTresure(new UnLockObjectData { index = new[] { 0, 1 } });
		data.setUsefulWeapon(new UnLockObjectData { index = new[] { 0, 4 } });
		// Reloading proves that both setters write through to storage and do not only change the
		// in-memory copy.
		Load(1);
		Assert.Equal(new[] { 0, 1 }, PlayerData.get().unLockTreasure);
		Assert.Equal(new[] { 0, 4 }, PlayerData.get().usefulWeapon);
	}

	[Fact]
	public void Score_DrawsItsDigitsLeftOrRightAligned()
	{
		Menu();
		Score score = Logic._Score;
		score.Active();
		Assert.Equal("0@0", Digits(score));
		score.setScore(120);
		// Digits sit 32 units apart from the left edge, so after three digits the unit sign goes
		// to 3 × 32 = 96.
		Assert.Equal("1@0 2@32 0@64", Digits(score));
		Assert.Equal(96, score.unit.transform.localPosition.x);
		score.setScore(5);
		Assert.Equal("5@0", Digits(score));
		score.align_left = false;
		score.setScore(120);
		// When right-aligned, the last digit stays at 0 and earlier digits step left by 32 each.
		Assert.Equal("0@0 2@-32 1@-64", Digits(score));
	}

	[Fact]
	public void Timer_ShowsItsDigitsTurnsRedAndRefillsWhileRunning()
	{
		Menu(("selectedKingyoLevel", 4));
		Timer timer = Timer.get();
		Assert.Equal(0.08f, timer.timeRcoveryRate);
		PlayerData.get().selectedKingyoLevel = 2;
		timer.reset(5);
		// reset re-reads selectedKingyoLevel, so the rate goes from 0.08 at level 4 to 0.07 at
		// level 2.
		Assert.Equal(0.07f, timer.timeRcoveryRate);
		timer.time_left = 12.34f;
		timer.timeUpdate();
		Assert.Equal("1 2 3 4", string.Join(" ", new[] { timer._first, timer._second, timer._third, timer._fourth }.Select(d => d.GetComponent<Image>().sprite.name)));
		Assert.Equal(255, timer._first.GetComponent<Image>().color.g);
		timer.time_left = 1.49f;
		timer.timeUpdate();
		// At 1.49 seconds the display has turned red, so the green channel is 0.
		Assert.Equal(0, timer._tt.GetComponent<Image>().color.g);
		Run();
		timer.time_left = 3;
		Wait(1);
		// One second of running adds the 0.07 rate: 3 becomes 3.07.
		Assert.Equal(3.07f, timer.time_left, 2);
		timer.time_left = 4.99f;
		Wait(1);
		// 4.99 plus 0.07 would give 5.06, but the value stops at the 5 passed to reset.
		Assert.Equal(5, timer.time_left);
	}

	[Fact]
	public void Stage_FillsLevelsFromInclusiveRangesAndQueuesTheTreasureOnlyWhenUnowned()
	{
		Menu(("unLockTreasure", Saved(5)));
		Stage stage = Stage.get();
		stage.set();
		Func<int, string> level = i => string.Join(",", stage._StageSetWithLevel[i].Select(s => s.name));
		// Level ranges are inclusive: set_walls still appears at level 4 and has dropped out by
		// level 5.
		Assert.Equal("set_gate,set_walls", level(0));
		Assert.Equal("set_gate,set_walls,set_chain", level(4));
		Assert.Equal("set_gate,set_chain", level(5));
		Run();
		OnlySets("set_walls");
		Logic._Score.setScore(5000);
		Wait(0.1f);
		Assert.NotNull(Find("set_walls(Clone)"));
		// The treasure is already owned, so reaching 5000 points queues no treasure set, and only
		// walls spawn.
		Assert.Null(Find("set_treasure1(Clone)"));
	}

	[Fact]
	public void SerializeTable_RefusesADuplicateKey()
	{
		var table = new Stage.StageTable();
		// The private list sits on the base serialized table type, so reflection reaches it there
		// to inject two pairs with the same key "0,1".
		typeof(Stage.StageTable).BaseType.GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(table, new List<Stage.StagePair> { new Stage.StagePair("0,1", new GameObject[0]), new Stage.StagePair("0,1", new GameObject[0]) });
		Assert.Throws<ArgumentException>(() => table.GetTable());
	}

	[Fact]
	public void WeaponSelect_LeavesTheSkippedCellsAsTheSceneSetThem()
	{
		Menu(("unLockWeapon", Saved(30, 2)));
		WeaponSelect prefab = Logic._WeponSelect.GetComponent<WeaponSelect>();
		// The cells are disabled on the prefab, so every clone made by the stage tap starts with
		// them disabled, and the menu must leave the skipped ones alone.
		foreach (WeaponCell cell in new[] { prefab._weaponCells[0], prefab._weaponCells[1], prefab._weaponCells[5], prefab._kingyoCells[0] }) cell.disable();
		Tap("stage1");
		Assert.False(Find("weapon1_1").GetComponent<Button>().interactable);
		Assert.False(Find("weapon2_1").GetComponent<Button>().interactable);
		Assert.False(Find("kingyo1").GetComponent<Button>().interactable);
		Assert.True(Find("weapon1_2").GetComponent<Button>().interactable);
	}

	[Fact]
	public void Lose_InTheTutorialContinuesForFree()
	{
		Load(0);
		// Load(0) starts the tutorial, which reaches the action state within 7 seconds.
		Assert.True(Until(() => Logic.m_GameState == MainLogic.GameState.action, 7));
		Logic.lose();
		Wait(2.6f);
		// Losing in the tutorial shows neither the continue popup nor the result and returns to
		// action within 3 seconds.
		Assert.Null(Find<ContinuePopup>());
		Assert.Null(Find<Result>());
		Assert.True(Until(() => Logic.m_GameState == MainLogic.GameState.action, 3));
	}

	[Fact]
	public void VideoCallbacks_RunOneHandlerOnceOnCloseFailureOrAnUnknownStatus()
	{
		Menu();
		int done = 0, failed = 0;
		// Both handlers are rearmed before every call because each path clears them after it runs
		// one.
		Action arm = () => { Logic._MovieRewardCallBack = () => done++; Logic._MovieRewardCallBack_Failed = () => failed++; };
		arm();
		Logic.playMovie();
		Assert.Equal((1, 0), (done, failed));
		Assert.Null(Logic._MovieRewardCallBack_Failed);
		arm();
		Logic.playMovie_I();
		Assert.Equal((2, 0), (done, failed));
		arm();
		AdfurikunMovieRewardUtility.instance.FailPlay = true;
		Logic.playMovie();
		Assert.Equal((2, 1), (done, failed));
		arm();
		// An unrecognised status code must be handled as a failure.
		Logic.gameObject.SendMessage("MovieRewardCallback", new ArrayList { 99, "stand-in", "" });
		Assert.Equal((2, 2), (done, failed));
		arm();
		// An interstitial that is not prepared fails at once and clears the success handler as
		// well.
		AdfurikunMovieInterstitialUtility.instance.Prepared = false;
		Logic.playMovie_I();
		Assert.Equal((2, 3), (done, failed));
		Assert.Null(Logic._MovieRewardCallBack);
	}

	[Fact]
	public void StopArea_HoldsOnlyOncePassedAndResumesOnlyInTheRun()
	{
		Menu();
		Run();
		OnlySets("set_gate");
		Transform player = Player.get().transform;
		// The gate's stop area must have come within 100 units of the player, and the stage must
		// still be scrolling left.
		Assert.True(Until(() => Stage.get().GetComponentsInChildren<StopArea>().Any(a => a.transform.position.x < player.position.x + 100), 8));
		Assert.True(Stage.get().m_speed < 0);
		StopArea area = StopAtGate();
		Logic.rootPause();
		// Unlocking during a pause must not restart scrolling; only the resume sets speed back to
		// -300.
		area.unLock();
		Wait(0.2f);
		Assert.Equal(0, Stage.get().m_speed);
		Logic.rootResume();
		Wait(0.1f);
		Assert.Equal(-300, Stage.get().m_speed);
		// The timer stays inactive through the hold and the resume.
		Assert.False(Timer.get().active);
	}

	[Fact]
	public void Walls_ReflectOrDestroyStarsAndStarsExpireWithTheirBlurs()
	{
		Menu();
		GameObject chain = Spawn("set_chain", 0);
		Transform reflect = chain.transform.FindChild("wall_Reflect"), wall = chain.transform.FindChild("wall_WallType2");
		reflect.position = new Vector3(0, 0);
		wall.position = new Vector3(0, 300);
		// The stars at y 0 and 80 meet the reflecting wall, and those at 300 and 340 meet the
		// second wall; the slot 0 and slot 4 stars react differently to each.
		Syuriken bounced = Star(0, -100, 0, 0), kept = Star(4, -100, 80, 0), destroyed = Star(0, -100, 300, 0), survivor = Star(4, -100, 340, 0);
		Wait(0.2f);
		// A slot 0 star hitting the reflector turns from 0 to 180 degrees, while the slot 4 star
		// keeps its angle.
		Assert.Equal(180, bounced.m_degree, 1);
		Assert.Equal(0, kept.m_degree);
		Assert.True(destroyed == null);
		Assert.True(survivor != null);
		Assert.Contains("[sound] bound", Out.ToString());
		Wait(0.9f);
		// Three blur clones remain at each of sorting orders 11 and 12.
		Assert.Equal(new[] { 11, 11, 11, 12, 12, 12 }, Stage.get().GetComponentsInChildren<SpriteRenderer>().Where(r => r.name == "blur(Clone)").Select(r => r.sortingOrder).OrderBy(o => o));
		Wait(1);
		Assert.True(bounced == null && kept == null && survivor == null);
		// After a further second, the surviving stars and all their blurs are gone.
		Assert.DoesNotContain(Stage.get().GetComponentsInChildren<SpriteRenderer>(), r => r.name == "blur(Clone)");
	}

	[Fact]
	public void Targets_TakePenetratingStarsHitEffectsAndExplosionsAndScoreByLevel()
	{
		Menu();
		GameObject first = Spawn("set_gate", -200), second = Spawn("set_gate", 0);
		Syuriken through = Star(10, -100, 100, 0);
		Wait(0.2f);
		// The slot 10 star passes through the first gate and records one penetration, scoring 800
		// at the default level.
		Assert.Equal(1, through.penetrate);
		Assert.NotNull(Find("hit_effect(Clone)"));
		Assert.Equal(800, Logic._Score.getScore());
		Stage.get()._Level = 3;
		Star(15, 100, 100, 0);
		Wait(0.2f);
		// At level 3 the slot 15 star adds 1280 and leaves an explosion that is gone within 0.5
		// seconds.
		Assert.Equal(800 + 1280, Logic._Score.getScore());
		Assert.NotNull(Find("explosion(Clone)"));
		Wait(0.5f);
		Assert.Null(Find("explosion(Clone)"));
	}

	[Fact]
	public void AnyTarget_RollsForAWeaponATreasureOrNothing()
	{
		Menu();
		Func<int, Target> roll = seed => {
			// Seeding Random makes each spawn's roll repeatable; Engine.Frame runs one frame so
			// the target applies its roll.
			Random.InitState(seed);
			Target target = Spawn("set_walls", 2000).GetComponentsInChildren<Target>()[0];
			Engine.Frame();
			return target;
		};
		Target weapon = roll(1);
		// Seed 1 rolls weapon 2 and switches the animation to its stage 1 weapon variant, while
		// seeds 5 and 0 hide the target.
		Assert.Equal((UnLockData.UnLockType.weapon, 2), (weapon._UnLockType, weapon._UnLockIndex));
		Assert.Equal("gimic_07_weapon_stage1_on", weapon.SSRoot.AnimationName);
		Assert.False(roll(5).gameObject.activeSelf);
		Assert.False(roll(0).gameObject.activeSelf);
		Logic._UnLockDataList.Add(new UnLockData { type = UnLockData.UnLockType.weapon, index = 2 });
		// Once weapon 2 is in the pending unlock list, the same roll hides the target instead of
		// offering the weapon again.
		Assert.False(roll(1).gameObject.activeSelf);
		PlayerData.get().setUnLockTresure(new UnLockObjectData { index = new int[5] });
		Target treasure = roll(5);
		// Seed 5 shows the treasure variant after the treasure data is replaced, and the unlock
		// type stays none.
		Assert.Equal((true, UnLockData.UnLockType.none), (treasure.gameObject.activeSelf, treasure._UnLockType));
		Assert.Equal("gimic_06_otakara_stage1_on", treasure.SSRoot.AnimationName);
	}

	[Fact]
	public void Result_StepsMissionsMergesUnlocksAndPassesSeveralRanksAtOnce()
	{
		Menu(("unLockWeapon", Saved(30, 2, 5, 10, 15, 20, 25)), ("unLockTreasure", Saved(5, 4)), ("currentMission", 4), ("unLockStage", 5));
		Run();
		Logic.lose();
		Wait(2.6f);
		Tap("no");
		// Declining the continue advances mission 4 to 5 and saves unLockStage as 5.
		Assert.Equal((5, 5), (PlayerData.get().currentMission, PlayerPrefs.GetInt("unLockStage")));
		Wait(2.6f);
		Tap("retry");
		Assert.True(Until(() => Logic.m_GameState == MainLogic.GameState.action, 4));
		PlayerData.get().setBestScore(100000);
		Logic._Score.setScore(25000);
		Logic._UnLockDataList.Add(new UnLockData { type = UnLockData.UnLockType.weapon, index = 7 });
		Logic.lose();
		Wait(2.6f);
		Tap("no");
		Wait(1.25f);
		Out.GetStringBuilder().Clear();
		Touch(500, 300);
		// Score 25000 against a best of 100000 passes several ranks in one step and ends at rank5,
		// playing the item-get sound once.
		Assert.Equal("rank5", Find<Result>()._Rank.sprite.name);
		Assert.Single(Out.ToString().Split('\n'), l => l == "[sound] se_item_get");
		Wait(1.3f);
		Assert.Equal(6, PlayerData.get().currentMission);
		Assert.NotNull(Find("last_mission_popup(Clone)"));
		Assert.NotNull(Find("weapon_popup7(Clone)"));
		// Weapon 7 is merged into the owned list in ascending order among the saved ids.
		Assert.Equal(new[] { 2, 5, 7, 10, 15, 20, 25 }, PlayerData.get().unLockWeapon.Where(i => i != 0));
	}

	[Fact]
	public void Popups_IgnoreCloseUntilTheirGuardTimeHasPassed()
	{
		Load(1);
		Assert.True(Until(() => Find<TutorialPopup>() != null, 2));
		Wait(0.7f);
		Tap("close");
		// A close tap 0.7 seconds after the tutorial popup appears is ignored, while one 0.8
		// seconds after it closes the popup.
		Assert.NotNull(Find<TutorialPopup>());
		Wait(0.1f);
		Tap("close");
		Assert.Null(Find<TutorialPopup>());
		Tap("credit");
		Wait(0.9f);
		Tap("close");
		Wait(0.3f);
		// The credit popup still ignores a close at 0.9 seconds and accepts the next one.
		Assert.NotNull(Find("credit(Clone)"));
		Tap("close");
		Wait(0.3f);
		Assert.Null(Find("credit(Clone)"));
	}

	[Fact]
	public void Ammo_RefillsFasterAtHighKingyoLevelsAndAnEmptyHandThrowsNothing()
	{
		Menu(("selectedKingyoLevel", 5));
		Run();
		Vector2 cat = Screen(Player.get().gameObject);
		for (int i = 0; i < 4; i++) Touch(cat.x + 100, cat.y + 300);
		Assert.Equal(0, Player.get().syuriken_left);
		// Four touches throw only three stars: the fourth finds the hand empty, and the run
		// animation is played.
		Assert.Equal(3, Stage.get().GetComponentsInChildren<Syuriken>().Length);
		Assert.Equal("weapon_run", Player.get().getCurrentAnimationName());
		Wait(1.1f);
		// At kingyo level 5, one star comes back within 1.1 seconds.
		Assert.Equal(1, Player.get().syuriken_left);
	}
}
