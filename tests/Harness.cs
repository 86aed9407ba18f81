using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh start of the player: no objects, empty prefs, the start's scenes; what the
/// stand-ins print is kept in Out. A script exception fails the test, as it would stop the phone's game.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Out = new StringWriter();
	readonly TextWriter console = Console.Out, error = Console.Error;

	protected GameTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
		Engine.Reset();
		UnityEngine.Random.InitState(0);
		typeof(MainLogic).GetField("_addAd", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, false);
		Scenes.Register();
		Console.SetOut(Out);
		Console.SetError(Out);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Console.SetError(error);
		File.Delete(PlayerPrefs.path);
		Assert.Empty(Engine.Errors);
	}

	protected static void Load(int scene) { Engine.LoadNow(scene); }
	protected static void Wait(float seconds) { Play.Wait(seconds); }
	protected static void Touch(float x, float y) { Play.Touch(x, y); }
	protected static void Tap(string name) { Assert.True(Play.Tap(name), "no button " + name); }
	protected static GameObject Find(string name)
	{
		return Engine.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject).LastOrDefault(g => g.name == name);
	}
	protected static T Find<T>() where T : Component
	{
		return Engine.Roots().SelectMany(r => r.GetComponentsInChildren<T>()).LastOrDefault();
	}
	protected static MainLogic Logic { get { return MainLogic.get(); } }

	/// <summary>Scene 1 from a first visit past the tutorial popup, or with the given prefs.</summary>
	protected static void Menu(params (string key, object value)[] prefs)
	{
		PlayerPrefs.SetInt("tutorialState", 1);
		foreach (var (key, value) in prefs)
			if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
		Load(1);
		Wait(1);
	}

	/// <summary>From the menu into a run of the stage and weapon saved, until the cat runs.</summary>
	protected static void Run()
	{
		Tap("stage" + (PlayerData.get().selectedStage + 1));
		Tap("accept");
		Assert.True(Until(() => Logic.m_GameState == MainLogic.GameState.action, 4));
	}

	/// <summary>The screen point of a world point (the camera sits at the centre).</summary>
	protected static Vector2 Screen(GameObject go)
	{
		return RectTransformUtility.WorldToScreenPoint(Camera.main, go.transform.position);
	}

	/// <summary>Runs until the condition holds, at most the given seconds.</summary>
	protected static bool Until(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 60; i++)
		{
			if (condition()) return true;
			Engine.Frame();
		}
		return condition();
	}

	/// <summary>An unlock array as PlayerData saves it: each id at its own slot.</summary>
	protected static string Saved(int slots, params int[] ids)
	{
		var data = new UnLockObjectData { index = new int[slots] };
		foreach (int id in ids) data.index[id] = id;
		return JsonUtility.ToJson(data);
	}

	/// <summary>Leaves only the named set in the level table, so the run spawns it every time.</summary>
	protected static void OnlySets(string name)
	{
		foreach (var sets in Stage.get()._StageSetWithLevel) sets.RemoveAll(s => s.name != name);
	}

	/// <summary>Runs until the cat stops at a locked stop area, and gives that area.</summary>
	protected static StopArea StopAtGate()
	{
		Assert.True(Until(() => Timer.get().active, 15), "no stop");
		return Engine.Roots().SelectMany(r => r.GetComponentsInChildren<StopArea>()).First(a => a.getLock() && a.transform.position.x < Player.get().transform.position.x);
	}

	protected static void Hit(GameObject target)
	{
		Vector2 p = Screen(target);
		Touch(p.x, p.y);
		Wait(1);
	}
}
