// Stand-in for SpriteStudio's player: a root holds its animations by name, each with a length, and
// plays one of them a number of times or in a loop; the art itself is not drawn.
using System;
using UnityEngine;

public static class Library_SpriteStudio
{
	[Serializable]
	public class Animation
	{
		public string Name;
		public float Length = 1;
	}

	public static class Miscellaneousness
	{
		public static class Asset
		{
			/// <summary>Instantiates the prefab as a child of parent.</summary>
			public static GameObject PrefabInstantiateChild(GameObject parent, GameObject prefab)
			{
				if (prefab == null) return null;
				GameObject child = UnityEngine.Object.Instantiate(prefab, parent.transform);
				child.name = prefab.name;
				return child;
			}
		}
	}
}

public class Script_SpriteStudio_ManagerDraw : MonoBehaviour
{
}

public class Script_SpriteStudio_Root : MonoBehaviour
{
	public enum PlayStyle { NO_CHANGE, NORMAL, PINGPONG }

	public Library_SpriteStudio.Animation[] ListAnimation = new Library_SpriteStudio.Animation[0];
	public GameObject InstanceGameObjectControl;
	public Script_SpriteStudio_ManagerDraw InstanceManagerDraw;

	int playing = -1;
	int times;
	float played;

	public bool StatusIsPlaying { get; private set; }
	public string AnimationName { get { return playing < 0 ? "" : ListAnimation[playing].Name; } }

	public int IndexGetAnimation(string name)
	{
		return Array.FindIndex(ListAnimation, a => a.Name == name);
	}

	/// <summary>TimesPlay 0 loops until the next play; n plays n times (a negative count plays once).</summary>
	public bool AnimationPlay(int No = -1, int TimesPlay = -1, int FrameInitial = -1, float RateSpeed = 0.0f, PlayStyle KindStylePlay = PlayStyle.NO_CHANGE,
		string LabelStart = "", int FrameOffsetStart = int.MinValue, string LabelEnd = "", int FrameOffsetEnd = int.MaxValue)
	{
		if (No < 0 || No >= ListAnimation.Length) return false;
		playing = No;
		times = TimesPlay < 0 ? 1 : TimesPlay;
		played = 0;
		StatusIsPlaying = true;
		return true;
	}

	void Update()
	{
		if (!StatusIsPlaying || times == 0) return;
		played += Time.deltaTime;
		if (played >= times * ListAnimation[playing].Length) StatusIsPlaying = false;
	}
}
