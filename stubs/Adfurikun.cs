// Stand-in for the Adfurikun ad SDK: no ad is shown; each banner and video prints what it would do,
// and the videos call back their source object as the SDK does.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunBannerAd
{
	public enum AndroidTransition { NONE }
}

public class AdfurikunUtility : MonoBehaviour
{
	public static AdfurikunUtility instance;
	readonly List<Rect> banners = new List<Rect>();

	void Awake() { instance = this; }

	public void addCustomSizeAd(string appId, float x, float y, float width, float height, AdfurikunBannerAd.AndroidTransition transition, bool enable)
	{
		banners.Add(new Rect(x, y, width, height));
		Print(banners.Count - 1, enable);
	}
	public void showCustomSizeAd(int index) { Print(index, true); }
	public void hideCustomSizeAd(int index) { Print(index, false); }

	void Print(int index, bool shown)
	{
		if (index >= banners.Count) return;
		Rect r = banners[index];
		Console.WriteLine("[ad] banner " + index + " at (" + r.x + ", " + r.y + ") " + r.width + "x" + r.height + (shown ? " shown" : " hidden"));
	}
}

/// <summary>The video kinds' common part: a prepared video plays at once and reports each step.</summary>
public class AdfurikunMovieUtility : MonoBehaviour
{
	public enum ADF_MovieStatus { PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }

	/// <summary>Only a test's own call makes a video unprepared or its play fail.</summary>
	public bool Prepared, FailPlay;
	GameObject source;
	string callback;

	protected void SetSource(GameObject src, string callbackName) { source = src; callback = callbackName; }
	protected void Initialize()
	{
		Prepared = true;
		Send(ADF_MovieStatus.PrepareSuccess);
	}
	protected void Play(string kind)
	{
		Console.WriteLine("[ad] " + kind + " video " + (FailPlay ? "failed" : "played"));
		if (FailPlay) { Send(ADF_MovieStatus.FailedPlaying); return; }
		Send(ADF_MovieStatus.StartPlaying);
		Send(ADF_MovieStatus.FinishedPlaying);
		Send(ADF_MovieStatus.AdClose);
	}
	void Send(ADF_MovieStatus status)
	{
		if (source) source.SendMessage(callback, new ArrayList { (int)status, "stand-in", "YOUR_ADFURIKUN_APP_ID" });
	}
}

public class AdfurikunMovieRewardUtility : AdfurikunMovieUtility
{
	public static AdfurikunMovieRewardUtility instance;
	void Awake() { instance = this; }
	public void setMovieRewardSrcObject(GameObject src) { SetSource(src, "MovieRewardCallback"); }
	public void initializeMovieReward() { Initialize(); }
	public bool isPreparedMovieReward() { return Prepared; }
	public void playMovieReward() { Play("reward"); }
}

public class AdfurikunMovieInterstitialUtility : AdfurikunMovieUtility
{
	public static AdfurikunMovieInterstitialUtility instance;
	void Awake() { instance = this; }
	public void setMovieInterstitialSrcObject(GameObject src) { SetSource(src, "MovieInterstitialCallback"); }
	public void initializeMovieInterstitial() { Initialize(); }
	public bool isPreparedMovieInterstitial() { return Prepared; }
	public void playMovieInterstitial() { Play("interstitial"); }
}
