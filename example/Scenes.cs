// The start's scenes, as Unity's loader would build them: each script of the game where it is expected,
// its inspector values set (private serialized ones by reflection), buttons wired to their methods,
// prefabs kept as assets. The art is blank placeholders by name; animations are names with a length.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using UnLockType = UnLockData.UnLockType;

namespace Example
{
	public static class Scenes
	{
		/// <summary>Scene 0 is the tutorial, scene 1 the main scene.</summary>
		public static void Register()
		{
			// Each entry runs when that build index loads. Both share Build, whose flag chooses
			// the tutorial's course, popups and skip button, or the main scene's stage buttons and
			// course sets.
			Engine.Scenes[0] = () => Build(true);
			Engine.Scenes[1] = () => Build(false);
		}

		/// <summary>
		/// Twenty-one names: the orange button's off state, then for each stage 1 to 5 and each of
		/// on and off a weapon name and a treasure name. Stage 1 gives gimic_07_weapon_stage1_on,
		/// then gimic_06_otakara_stage1_on, then the two _off names.
		/// </summary>
		static readonly string[] TargetAnimations = new[] { "gimic_01_button_orange_off" }
			.Concat(Enumerable.Range(1, 5).SelectMany(s => new[] { "on", "off" }.SelectMany(o => new[] { "gimic_07_weapon_stage" + s + "_" + o, "gimic_06_otakara_stage" + s + "_" + o })))
			.ToArray();
		/// <summary>
		/// Ten names, two wall kinds for each of stages 1 to 5, used only by walls whose type
		/// starts with WallType.
		/// </summary>
		static readonly string[] WallAnimations = Enumerable.Range(1, 5).SelectMany(s => new[] { "gimic_05_wall1_stage" + s, "gimic_05_wall2_stage" + s }).ToArray();
		/// <summary>
		/// Shared with StopAreaAt, which puts it under every stop area's control. Build assigns it
		/// before any stage set is made, and each build replaces it.
		/// </summary>
		static GameObject gatePrefab;

		static void Build(bool tutorial)
		{
			// A new ad object is made only while AdfurikunUtility.instance is null, and
			// DontDestroyOnLoad keeps it through later scene loads.
			if (AdfurikunUtility.instance == null)
			{
				GameObject ads = Make("Adfurikun");
				Add<AdfurikunUtility>(ads);
				Add<AdfurikunMovieRewardUtility>(ads);
				Add<AdfurikunMovieInterstitialUtility>(ads);
				Object.DontDestroyOnLoad(ads);
			}
			PlayerData data = Add<PlayerData>(Make("PlayerData"), "unLockTreasure", new int[0]);
			// Camera.main looks for the MainCamera tag.
			Add<Camera>(Make("Main Camera")).tag = "MainCamera";
			MainLogic logic = Add<MainLogic>(Make("MainLogic"));
			// Must come before the stage sets and the tutorial course below, since their stop
			// areas read gatePrefab.
			gatePrefab = Prefab("gimic_panel");
			Animations(gatePrefab, "gimic_03_panel_on", "gimic_03_panel_off");

			// The world: stage and player under the pausable root.
			GameObject root = Make("Root");
			// Pausable sits on this root, so pausing freezes the stage and the player but not the
			// UI, which is built under its own root.
			Add<Pausable>(root);
			GameObject stage = Make("Stage", root);
			GameObject ambients = Make("ambients", stage);
			Make("placeholder", ambients);
			GameObject cat = Prefab("cat");
			Animations(cat, "in_wait", "in_all", "run", "weapon_run", "weapon_wait", "wait1", "wait2", "out");
			// Same point as the cat touch button further down.
			GameObject playerObject = Make("Player", root, -350, -150);
			var control = Add<Script_SpriteStudio_ControlPrefab>(playerObject, "PrefabUnderControl", cat);
			// Thirty weapons, one per slot 0 to 29, come from Weapon. _Attacable is false only in
			// the tutorial.
			Player player = Add<Player>(playerObject, "SyurikenList", Enumerable.Range(0, 30).Select(Weapon).ToArray(), "_SSprefab", control, "_Attacable", !tutorial);
			Add<Rigidbody2D>(playerObject);
			Box(playerObject, 100, 150, "Player");
			// LevelToSpeed runs 300, 330 … 570. LevelupTime is 20, 40 … 180 for i from 1 to 9,
			// with int.MaxValue as the tenth entry. The tutorial gets an empty set table and no
			// treasures. The main scene gets sets under the keys 0,9, 0,4 and 3,9, plus five
			// treasure sets.
			Add<Stage>(stage, "_parts", Parts("part"), "_parts_light", Parts("part_light"), "_ambients", ambients,
				"_StageSet", tutorial ? Table() : Table(("0,9", Gate()), ("0,4", Walls()), ("3,9", Chain())),
				"_TresureSet", tutorial ? new GameObject[0] : Enumerable.Range(0, 5).Select(Treasure).ToArray(),
				"LevelToSpeed", Enumerable.Range(0, 10).Select(i => 300 + 30 * i).ToArray(),
				"LevelupTime", Enumerable.Range(1, 10).Select(i => i < 10 ? 20 * i : int.MaxValue).ToArray(),
				"WeaponRate", Enumerable.Repeat(30, 31).ToArray(), "_IgnoreRemove", new[] { ambients }, "isTutorial", tutorial);
			// The tutorial course goes straight under the stage, outside the set table.
			if (tutorial) TutorialCourse(stage);

			// The screen.
			GameObject ui = Make("UI");
			GameObject title = Make("title", ui, 0, 160);
			Image logo = Picture("logo", title);
			Add<FadeScript>(logo.gameObject);
			BlurBox(title);
			GameObject backgroundObject = Make("background", ui);
			Background background = Add<Background>(backgroundObject,
				"_Backgrounds", Enumerable.Range(1, 5).Select(s => Add<SpriteRenderer>(Make("bg" + s, backgroundObject), "sprite", Art("bg_stage" + s, 1136, 640)).gameObject).ToArray());
			GameObject mission = Make("mission", ui, 0, 60);
			// Seven mission sprites per language: mission_jp0 to mission_jp6 and mission_en0 to
			// mission_en6.
			Add<Mission>(mission, "MissionText", Arts("mission_jp", 7), "MissionTextEn", Arts("mission_en", 7), "_MissionText", Add<SpriteRenderer>(mission));
			Add<FadeScript>(mission);
			Script_SpriteStudio_Root wowow = Animations(Make("wowow", ui, -520, -150), "run", "atk");
			GameObject actionObject = Make("start_end", ui);
			StartEndAction action = Add<StartEndAction>(actionObject, "_root", Animations(Make("start_end_art", actionObject), "none", "gamestart", "gameover"));
			Score score = ScoreView("score", ui, -500, 280);
			score.gameObject.SetActive(false);

			// The bottom bar starts at x -2000, far left of the 1136-wide layout.
			GameObject bottom = Make("bottom", ui, -2000, -280);
			GameObject timer = Make("timer", bottom, 0, 0);
			// Digit sprites are named 0 to 9. The four digit slots sit at x 0, 30, 70 and 100 with
			// the colon at 50, between the second and third digits.
			Add<Timer>(timer, "num", Arts("", 10), "_first", Picture("t1", timer, 0, 0).gameObject, "_second", Picture("t2", timer, 30, 0).gameObject,
				"_third", Picture("t3", timer, 70, 0).gameObject, "_fourth", Picture("t4", timer, 100, 0).gameObject,
				"_wowow", Picture("timer_bar", timer, -500, -30).gameObject, "_c", Picture("colon", timer, 50, 0).gameObject, "_tt", Picture("timer_label", timer, -60, 0).gameObject);
			GameObject ammo = Make("ammo", bottom, 400, 0);
			Add<Ammo>(ammo, "_Icon", Picture("ammo_icon", ammo), "_Mask", Picture("ammo_gauge", ammo, 60, 0).gameObject);
			GameObject pauseButton = Press("pause", bottom, 900, 0, logic, "showPause").gameObject;
			pauseButton.SetActive(false);

			GameObject bottomCenter = Make("bottom_center", ui, 0, -200);
			// Five stage buttons in the main scene and none in the tutorial, all at the same
			// point. Each gets two listeners in this order: PlayerData.setStage with its index,
			// then showWeponSelect.
			GameObject[] stageButtons = Enumerable.Range(0, tutorial ? 0 : 5).Select(i => {
				Button b = Press("stage" + (i + 1), bottomCenter, 0, 0, data, "setStage", i);
				b.onClick.AddPersistentListener(logic, "showWeponSelect");
				Add<StageButton>(b.gameObject, "index", i);
				return b.gameObject;
			}).ToArray();
			GameObject otherRight = Make("other_right", ui, 480, 250);
			Press("option", otherRight, 0, 0, logic, "showOption");
			Press("credit", otherRight, 0, -70, logic, "showDevelop");
			Press("card", otherRight, 0, -140, logic, "showCardView");
			Press("debug", otherRight, 0, -210, logic, "showDebugWindow");
			Text debugText = Add<Text>(Make("debug_text", otherRight, -100, -300));
			Press("cat", ui, -350, -150, logic, "touchCat");
			Press("screen", ui, 0, 0, logic, "touchScreen");
			// The tutorial gets a skip button calling Tutorial.nextScene. The main scene gets
			// Mainscene with tutorial popup 5; the tutorial course holds popups 1 to 4.
			if (tutorial) Press("skip", ui, 480, -250, Add<Tutorial>(Make("Tutorial")), "nextScene");
			else Add<Mainscene>(Make("Mainscene"), "TutorialPopup", Window<TutorialPopup>("tutorial_popup5", "close", "close").Set("tutorialIndex", 5).gameObject);

			GameObject front = Make("front", ui);
			Image fog = Picture("fog", ui, 0, 0);
			// The fog is transparent black in the tutorial and opaque black in the main scene.
			fog.color = new Color(0, 0, 0, tutorial ? 0 : 1);
			Add<FadeScript>(fog.gameObject);
			Add<MainUI>(ui, "_Title", title, "_Bottom", bottom, "_Front", front, "_BottomCenter", bottomCenter, "_Fog", fog.gameObject,
				"PlayButtons", stageButtons, "FadeTargts", new[] { logo.gameObject, mission }, "_OtherRight", otherRight, "isTutorial", tutorial);

			// MainLogic is filled last, once every window it refers to exists. Seven music clips
			// (menu, stages 1 to 5, result) go to the Audio asset and seventeen effect clips to
			// the Se asset.
			Set(logic, "player", player, "_Audio", Add<BgmManager>(Prefab("Audio"), "clips", Clips("menu", "stage1", "stage2", "stage3", "stage4", "stage5", "result")),
				"_Se", Add<Audio>(Prefab("Se"), "clips", Clips("se_accept1", "se_accept2", "se_cancel", "se_nya", "se_screen", "se_foot_sound", "se_gamestart",
					"se_gameover", "se_wowow_fang", "se_item_get", "se_score_roll", "new_record", "se_clap", "bound", "se_throw", "se_hit", "se_explosion")),
				"_Root", root, "_WeponSelect", WeaponSelectWindow(), "_Background", background, "_wowow", wowow, "_Mission", mission, "_action", action,
				"_Score", score, "_Result", ResultWindow(), "_Continue", Window<ContinuePopup>("continue_popup", "continue", "accept", "no", "close").gameObject,
				"_Option", OptionWindow(), "_Credit", Window<ResultPopup>("credit", "close", "close").gameObject,
				"_CardView", Window<ResultPopup>("card_view", "close", "close").gameObject, "_Pause", Window<Pause>("pause_window", "resume", "close", "back", "back").gameObject,
				"_PauseButton", pauseButton, "DebugText", debugText);
		}

		// ---- the stage ----

		static Syuriken Weapon(int slot)
		{
			// Slot s gives weapon s / 5 + 1 and level s % 5 + 1, so slots 0 to 29 cover weapons 1
			// to 6 at levels 1 to 5. For example, slot 17 gives weapon 4, level 3.
			int weapon = slot / 5 + 1, level = slot % 5 + 1;
			GameObject go = Prefab("weapon" + weapon + "_" + level);
			Box(go, 40, 40, "Syuriken");
			Add<Rigidbody2D>(go);
			GameObject main = Make("main", go);
			Add<SpriteRenderer>(main, "sprite", Art("weapon" + weapon + "_" + level));
			GameObject blur = Make("blur", go);
			Add<SpriteRenderer>(blur, "sprite", Art("weapon_blur"));
			blur.SetActive(false);
			GameObject explosion = null;
			// Only weapon 4 carries an explosion: a hidden 200 by 200 asset with its own Syuriken
			// that lasts 0.5 s.
			if (weapon == 4)
			{
				explosion = Prefab("explosion");
				Box(explosion, 200, 200, "Syuriken");
				Add<Rigidbody2D>(explosion);
				Add<SpriteRenderer>(explosion, "sprite", Art("explosion"));
				Add<Syuriken>(explosion, "lifeTime", 0.5f, "SeName_Hit", "se_explosion", "syncStage", true);
				explosion.SetActive(false);
			}
			GameObject hitEffect = null;
			// Weapons 2 and 3 get a hit effect; the others keep null.
			if (weapon == 2 || weapon == 3)
			{
				hitEffect = Prefab("hit_effect");
				Add<SpriteRenderer>(hitEffect, "sprite", Art("hit_effect"));
				Add<WorldElaser>(hitEffect);
			}
			// Ammo is 2 + level and recovery is 1.5 - 0.1 × level, so slot 17 gets 5 ammo and 1.2
			// s. Weapon 3 penetrates 2 and level 5 is unDestroy. The hit sound is empty for weapon
			// 1, se_explosion for weapon 4 and se_hit for the rest.
			return Add<Syuriken>(go, "syuriken_main", main, "syuriken_blur", blur, "ammo", 2 + level, "recoverytime", 1.5f - 0.1f * level,
				"explosion", explosion, "hitEffect", hitEffect, "penetrate", weapon == 3 ? 2 : 0, "unDestroy", level == 5,
				"SeName_Throw", "se_throw", "SeName_Hit", weapon == 1 ? "" : weapon == 4 ? "se_explosion" : "se_hit");
		}

		/// <summary>
		/// Five prefabs name1 to name5, each with a 1125 by 640 art child.
		/// </summary>
		static GameObject[] Parts(string name)
		{
			return Enumerable.Range(1, 5).Select(s => {
				GameObject part = Prefab(name + s);
				Add<SpriteRenderer>(Make(name + s + "_art", part), "sprite", Art(name + s, 1125, 640));
				Add<WorldElaser>(part);
				return part;
			}).ToArray();
		}

		/// <summary>
		/// Each (levels, set) pair becomes a StagePair holding a one-element array. list is written
		/// through Set, which reaches private fields.
		/// </summary>
		static Stage.StageTable Table(params (string levels, GameObject set)[] sets)
		{
			var table = new Stage.StageTable();
			Set(table, "list", sets.Select(s => new Stage.StagePair(s.levels, new[] { s.set })).ToList());
			return table;
		}

		static GameObject StageSet(string name)
		{
			GameObject set = Prefab(name);
			Add<WorldElaser>(set);
			return set;
		}

		static GameObject Gate()
		{
			GameObject set = StageSet("set_gate");
			// The target at (250, 100) names the stop area at x 0 as its lock object.
			TargetAt(set, 250, 100, UnLockType.none, 0, StopAreaAt(set, 0));
			return set;
		}

		/// <summary>
		/// The none wall parses to the enum member none and gets no animations, as only WallType
		/// names do.
		/// </summary>
		static GameObject Walls()
		{
			GameObject set = StageSet("set_walls");
			WallAt(set, 100, 80, "WallType1");
			WallAt(set, 400, -60, "none");
			TargetAt(set, 250, 150, UnLockType.any, 0, null);
			return set;
		}

		/// <summary>
		/// The first stop area has LockCount 2 and its Unlock set to a second area at x 400. The
		/// two targets at x 200 name the first area as their lock object, and the third target has
		/// none.
		/// </summary>
		static GameObject Chain()
		{
			GameObject set = StageSet("set_chain");
			GameObject first = StopAreaAt(set, 0, null, 2);
			first.GetComponent<StopArea>().Unlock = StopAreaAt(set, 400).GetComponent<StopArea>();
			TargetAt(set, 200, 180, UnLockType.none, 0, first);
			TargetAt(set, 200, -20, UnLockType.none, 0, first);
			TargetAt(set, 500, -150, UnLockType.any, 0, null);
			WallAt(set, 350, 100, "Reflect", 90);
			WallAt(set, 600, 200, "WallType2");
			return set;
		}

		/// <summary>
		/// Stage 0 to 4 gives set_treasure1 to set_treasure5, a target score of 1500 and a treasure
		/// target carrying the stage index and its own popup.
		/// </summary>
		static GameObject Treasure(int stage)
		{
			GameObject set = StageSet("set_treasure" + (stage + 1));
			Add<TreasureData>(set, "_TargetScore", 1500);
			TargetAt(set, 250, 100, UnLockType.treasure, stage, null, Window<ResultPopup>("treasure_popup" + (stage + 1), "close", "close").gameObject);
			return set;
		}

		/// <summary>
		/// Four stops at x 1400, 2800, 4200 and 5600, each with tutorial popup i and an unanimated
		/// target 250 further right. The goal stands at 8500, past the last stop.
		/// </summary>
		static void TutorialCourse(GameObject stage)
		{
			for (int i = 1; i <= 4; i++)
			{
				GameObject popup = Window<TutorialPopup>("tutorial_popup" + i, "close", "close").Set("tutorialIndex", i).gameObject;
				TargetAt(stage, 1400 * i + 250, 100, UnLockType.none, 0, StopAreaAt(stage, 1400 * i, popup), null, false);
			}
			GameObject goal = Make("goal", stage, 8500, 0);
			Box(goal, 100, 640, "Goal");
			Add<SpriteRenderer>(goal, "sprite", Art("goal_flag"));
			Add<UnVisibleHide>(goal);
		}

		static GameObject StopAreaAt(GameObject parent, float x, GameObject popup = null, int lockCount = 1)
		{
			GameObject go = Make("stop_area", parent, x, 0);
			Box(go, 200, 640, "StopArea");
			Add<Script_SpriteStudio_ControlPrefab>(Make("bg_001_gimic1_Control", go), "PrefabUnderControl", gatePrefab);
			Add<StopArea>(go, "Popup", popup, "LockCount", lockCount);
			return go;
		}

		/// <summary>
		/// An animated target gets the 21 TargetAnimations. An unanimated one gets a fading button
		/// sprite and a null SSRoot. A missing lock object or popup becomes an empty array, never
		/// null.
		/// </summary>
		static void TargetAt(GameObject parent, float x, float y, UnLockType type, int index, GameObject lockObject, GameObject popup = null, bool animated = true)
		{
			GameObject go = Make("target", parent, x, y);
			Box(go, 120, 120, "Target");
			Script_SpriteStudio_Root root = null;
			if (animated) root = Animations(Make("gimic", go), TargetAnimations);
			else Add<FadeScript>(Add<SpriteRenderer>(Make("button", go), "sprite", Art("button")).gameObject);
			Add<Target>(go, "SSRoot", root, "LockObject", lockObject == null ? new GameObject[0] : new[] { lockObject },
				"_UnLockType", type, "_UnLockIndex", index, "PopupWindow", popup == null ? new GameObject[0] : new[] { popup });
		}

		static void WallAt(GameObject parent, float x, float y, string type, float angle = 0)
		{
			GameObject go = Make("wall_" + type, parent, x, y);
			go.transform.localRotation = Quaternion.Euler(0, 0, angle);
			Box(go, 40, 240, "Wall");
			Script_SpriteStudio_Root root = type.StartsWith("WallType") ? Animations(Make("wall_art", go), WallAnimations) : null;
			// type must name a member of Wall's non-public nested enum WallType, or Enum.Parse
			// throws. An angle of 90 turns the 40 by 240 box to lie 240 wide.
			Add<Wall>(go, "SSroot", root, "_WallType", Enum.Parse(typeof(Wall).GetNestedType("WallType", BindingFlags.NonPublic), type));
		}

		static void BlurBox(GameObject parent)
		{
			GameObject box = Make("blur_box", parent, 0, 0);
			// Four 10-thick bounds at ±100 on each axis enclose a 210 by 210 square around the 20
			// by 20 title_blur body.
			foreach (var (x, y, w, h) in new[] { (100, 0, 10, 210), (-100, 0, 10, 210), (0, 100, 210, 10), (0, -100, 210, 10) })
				Box(Make("bound", box, x, y), w, h, "Bound");
			GameObject blur = Make("title_blur", box);
			Add<SpriteRenderer>(blur, "sprite", Art("weapon_blur"));
			Add<Rigidbody2D>(blur);
			Box(blur, 20, 20, "Untagged");
			Add<SyurikenBlur>(blur);
		}

		// ---- the windows ----

		static GameObject WeaponSelectWindow()
		{
			GameObject window = Prefab("weapon_select");
			WeaponSelect select = Add<WeaponSelect>(window);
			// A bare Button passed to WeaponSelect as _acceptButton; no listener is added here.
			Button accept = Add<Button>(Picture("accept", window, 300, -250).gameObject);
			Press("back", window, -300, -250, select, "onBack");
			Sprite[] cells = new[] { Art("cell_red"), Art("cell_yellow"), Art("cell_orange"), Art("cell_dark") };
			// Cells sit at x -400 + 120 × level and y 250 - 90 × weapon, so weapon 1, level 1 is
			// at (-280, 160). Weapon 5 cells use kingyo art and also call updateKingyoView after
			// onTouch.
			Func<int, int, WeaponCell> cell = (weapon, level) => {
				GameObject go = Make("cell", window, -400 + 120 * level, 250 - 90 * weapon);
				Image image = Picture(weapon == 5 ? "kingyo" + level : "weapon" + weapon + "_" + level, go, 0, 0, "cell_yellow");
				Button button = Add<Button>(image.gameObject);
				WeaponCell c = Add<WeaponCell>(go, "WeaponIndex", weapon, "WeaponLevel", level, "_weaponIcon", Picture("icon", go, 0, 0, "icon" + weapon + "_" + level).gameObject,
					"_Cell", image, "_RedCell", cells[0], "_YellowCell", cells[1], "_OrangeCell", cells[2], "_darkcell", cells[3], "_openText", Picture("open", go, 0, -30).gameObject);
				button.onClick.AddPersistentListener(c, "onTouch");
				if (weapon == 5) button.onClick.AddPersistentListener(select, "updateKingyoView");
				return c;
			};
			// Twenty cells for weapons 1 to 4 at levels 1 to 5, plus five weapon 5 cells.
			Set(select, "_acceptButton", accept, "_weaponCells", Enumerable.Range(0, 20).Select(i => cell(i / 5 + 1, i % 5 + 1)).ToArray(),
				"_kingyoCells", Enumerable.Range(1, 5).Select(l => cell(5, l)).ToArray(),
				"Kingyo_description_1", Picture("kingyo_description1", window, 300, -150), "Kingyo_description_2", Picture("kingyo_description2", window, 300, -190),
				"Kingyo_rank", Picture("kingyo_rank", window, 150, -150), "Kingyo_rank_1", Art("kingyo_rank1"), "Kingyo_rank_2", Art("kingyo_rank2"),
				"Kingyo_text_time", Art("kingyo_text_time"), "Kingyo_text_weapon", Art("kingyo_text_weapon"),
				"_UnlockPopup", Window<UnlockPopup>("unlock_popup", "watch", "unlock", "close", "close").gameObject);
			return window;
		}

		static GameObject ResultWindow()
		{
			GameObject window = Prefab("result");
			GameObject rankRoot = Make("rank_root", window, -300, 100);
			Image rank = Picture("rank", rankRoot, 0, 0, "rank0");
			Add<FadeScript>(rank.gameObject);
			GameObject other = Make("other", window, 0, -150);
			// Six rank sprites rank0 to rank5 pair with six thresholds from 0 to 20000. The thirty
			// weapon popups give one per weapon slot.
			Result result = Add<Result>(window, "_RankRoot", rankRoot, "_OtherRoot", other, "_Rank", rank,
				"_BestScore", ScoreView("best_score", window, 0, 180), "_Score", ScoreView("score", window, 0, 100),
				"rankSprite", Arts("rank", 6), "rankAmount", new[] { 0, 1000, 3000, 6000, 10000, 20000 },
				"weaponPopup", Enumerable.Range(1, 30).Select(i => Window<ResultPopup>("weapon_popup" + i, "close", "close").gameObject).ToArray(),
				"newRecord", Picture("new_record", window, 250, 100).gameObject,
				"_LastMission", Window<ResultPopup>("last_mission_popup", "close", "close").gameObject);
			Press("retry", other, -300, 0, result, "retry");
			Press("back", other, -100, 0, result, "onBack");
			Press("tweet", other, 100, 0, result, "onTwitter");
			Add<PlatformTexture>(Press("review", other, 300, 0, result, "onReview").gameObject, "AndroidTexture", Art("review_android", 160, 60), "IphoneTexture", Art("review_iphone", 160, 60));
			return window;
		}

		static GameObject OptionWindow()
		{
			Option option = Window<Option>("option_window", "bgm", "toggleBGM", "se", "toggleSE", "japanese", "onJapanese", "english", "onEnglish", "close", "close");
			// Finds the buttons that Window made as direct children under these names.
			Func<string, Image> panel = name => option.transform.FindChild(name).GetComponent<Image>();
			Set(option, "_SE", panel("se"), "_BGM", panel("bgm"), "_Japanese", panel("japanese"), "_English", panel("english"),
				"EnablePanel", Art("panel_on"), "DisablePanel", Art("panel_off"));
			return option.gameObject;
		}

		/// <summary>A prefab window with its script and a row of buttons, each name followed by the script's method.</summary>
		static T Window<T>(string name, params string[] buttons) where T : MonoBehaviour
		{
			GameObject window = Prefab(name);
			Picture(name + "_art", window);
			T script = Add<T>(window);
			// buttons alternate name and method. Pair k lands at x -200 + 200k, giving -200, 0,
			// 200, 400 and 600 for five pairs.
			for (int i = 0; i < buttons.Length; i += 2)
				Press(buttons[i], window, -200 + 100 * i, -150, script, buttons[i + 1]);
			return script;
		}

		// ---- building blocks ----

		static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
		{
			var go = new GameObject(name);
			// With worldPositionStays false, x and y end up relative to the parent; z is always 0.
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y);
			return go;
		}

		static GameObject Prefab(string name) { return Engine.Asset(new GameObject(name)); }

		static T Add<T>(GameObject go, params object[] fields) where T : Component
		{
			T component = go.AddComponent<T>();
			Set(component, fields);
			return component;
		}

		/// <summary>
		/// fields alternate name and value. Each name is looked up from the runtime type through
		/// its base types, private fields included. A name found on none of them throws a
		/// NullReferenceException once t is null. Returns target so that calls can chain.
		/// </summary>
		static T Set<T>(this T target, params object[] fields)
		{
			for (int i = 0; i < fields.Length; i += 2)
			{
				FieldInfo field = null;
				for (Type t = target.GetType(); field == null; t = t.BaseType)
					field = t.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				field.SetValue(target, fields[i + 1]);
			}
			return target;
		}

		static Sprite Art(string name, float width = 64, float height = 64) { return new Sprite(name, width, height); }
		/// <summary>
		/// Names run name0 to name(count - 1), each 30 by 40, so an empty name gives 0 to 9.
		/// </summary>
		static Sprite[] Arts(string name, int count) { return Enumerable.Range(0, count).Select(i => Art(name + i, 30, 40)).ToArray(); }
		static AudioClip[] Clips(params string[] names) { return names.Select(n => new AudioClip(n)).ToArray(); }

		static Image Picture(string name, GameObject parent, float x = 0, float y = 0, string sprite = null)
		{
			// The sprite is named after the object unless one is given.
			return Add<Image>(Make(name, parent, x, y), "sprite", Art(sprite ?? name));
		}

		static Button Press(string name, GameObject parent, float x, float y, Object target, string method, int? argument = null)
		{
			Button button = Add<Button>(Picture(name, parent, x, y).gameObject);
			button.onClick.AddPersistentListener(target, method, argument);
			return button;
		}

		static Script_SpriteStudio_Root Animations(GameObject go, params string[] names)
		{
			return Add<Script_SpriteStudio_Root>(go, "ListAnimation", names.Select(n => new Library_SpriteStudio.Animation { Name = n }).ToArray());
		}

		static void Box(GameObject go, float width, float height, string tag)
		{
			go.tag = tag;
			Add<BoxCollider2D>(go, "size", new Vector2(width, height));
		}

		static Score ScoreView(string name, GameObject parent, float x, float y)
		{
			GameObject go = Make(name, parent, x, y);
			return Add<Score>(go, "num", Arts("", 10), "unit", Picture("pt", go).gameObject, "align_left", true);
		}
	}
}
