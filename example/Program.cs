// The start: does the Unity player's part. It loads scene 0, runs the frame loop at 60 frames a second
// and reads the player's hands from standard input, one command a line:
//   wait S      run S seconds of frames
//   tap NAME    press the active, interactable button of that name
//   touch X Y   a touch down at that screen point, up on the next frame
//   key NAME    hold a key for a frame (escape quits, as Android's back key)
//   show        print the screen as text
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Program
	{
		public static void Main()
		{
			Scenes.Register();
			Engine.LoadNow(0);
			string line;
			while (!Engine.Quit && (line = Console.ReadLine()) != null)
				Console.WriteLine(Play.Command(line));
		}
	}

	public static class Play
	{
		public static string Command(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return "";
			switch (words[0])
			{
				case "wait": Wait(Number(words[1])); return "> waited " + words[1] + " s";
				case "tap": return Tap(words[1]) ? "> tapped " + words[1] : "> no button " + words[1];
				case "touch": Touch(Number(words[1]), Number(words[2])); return "> touched " + words[1] + " " + words[2];
				case "key": Key(words[1]); return "> key " + words[1];
				case "show": return Show();
			}
			return "> commands: wait S, tap NAME, touch X Y, key NAME, show";
		}

		static float Number(string word) { return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture); }

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Engine.FrameTime) && !Engine.Quit; i++) Engine.Frame();
		}

		public static bool Tap(string name)
		{
			Button button = Engine.Roots().SelectMany(r => r.GetComponentsInChildren<Button>())
				.LastOrDefault(b => b.name == name && b.interactable && b.enabled);
			if (button == null) return false;
			button.onClick.Invoke();
			Engine.Frame();
			return true;
		}

		public static void Touch(float x, float y)
		{
			Input.Touch(x, y);
			Engine.Frame();
			Engine.Frame();
		}

		public static void Key(string name)
		{
			Input.Key(name);
			Engine.Frame();
		}

		/// <summary>The active objects as a tree: local position, scale, sprite, text, animation, score.</summary>
		public static string Show()
		{
			var text = new StringBuilder();
			foreach (GameObject root in Engine.Roots()) Describe(root, 0, text);
			return text.ToString();
		}

		static void Describe(GameObject go, int depth, StringBuilder text)
		{
			if (!go.activeSelf) return;
			Transform t = go.transform;
			text.Append(' ', depth * 2).Append(go.name).Append(" (" + t.localPosition.x.ToString("0") + ", " + t.localPosition.y.ToString("0") + ")");
			if (t.localScale.x != 1 || t.localScale.y != 1) text.Append(" x" + t.localScale.x.ToString("0.##"));
			Image image = go.GetComponent<Image>();
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			Color? color = image != null ? image.color : sprite != null ? sprite.color : (Color?)null;
			Sprite art = image != null ? image.sprite : sprite != null ? sprite.sprite : null;
			if (art != null) text.Append(" [" + art.name + "]");
			if (color.HasValue && color.Value.a < 1) text.Append(" alpha " + color.Value.a.ToString("0.##"));
			if (go.GetComponent<Text>() != null) text.Append(" \"" + go.GetComponent<Text>().text.Replace("\n", " | ") + "\"");
			if (go.GetComponent<Script_SpriteStudio_Root>() != null) text.Append(" <" + go.GetComponent<Script_SpriteStudio_Root>().AnimationName + ">");
			if (go.GetComponent<Score>() != null) text.Append(" = " + go.GetComponent<Score>().getScore());
			Button button = go.GetComponent<Button>();
			if (button != null) text.Append(button.interactable ? " (button)" : " (button, off)");
			text.AppendLine();
			foreach (Transform child in t) Describe(child.gameObject, depth + 1, text);
		}
	}
}
