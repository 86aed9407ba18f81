// Stand-in for Unity's engine: sprites, sprite renderers, UI images, buttons, texts and their events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>A blank placeholder of the art: a name and a size.</summary>
	public class Sprite : Object
	{
		public Rect rect;
		public Sprite(string name, float width, float height) { this.name = name; rect = new Rect(0, 0, width, height); }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>A call set in the inspector: kept with the object, so a clone calls its own copy of the target.</summary>
	[System.Serializable]
	public class PersistentCall
	{
		public Object target;
		public string method;
		public bool hasArgument;
		public int argument;
	}

	[System.Serializable]
	public class UnityEvent
	{
		[SerializeField] List<PersistentCall> calls = new List<PersistentCall>();
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		/// <summary>What the inspector writes: a method of the target by name, with an int argument or none.</summary>
		public void AddPersistentListener(Object target, string method, int? argument = null)
		{
			calls.Add(new PersistentCall { target = target, method = method, hasArgument = argument.HasValue, argument = argument ?? 0 });
		}

		/// <summary>Calls the inspector's calls, then the listeners; an exception is logged, as Unity does.</summary>
		public void Invoke()
		{
			foreach (PersistentCall call in calls)
				if (call.target)
				{
					var m = System.Linq.Enumerable.First(call.target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic),
						c => c.Name == call.method && c.GetParameters().Length == (call.hasArgument ? 1 : 0));
					Engine.Guard(() => m.Invoke(call.target, call.hasArgument ? new object[] { call.argument } : null));
				}
			foreach (UnityAction listener in listeners.ToArray()) Engine.Guard(() => listener());
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Vector2 size;
		public void SetNativeSize() { if (sprite != null) size = new Vector2(sprite.rect.width, sprite.rect.height); }
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}
}
