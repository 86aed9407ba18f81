/*
 * Instantiates the prefab held in PrefabUnderControl as a child of this object during Awake and
 * caches its Script_SpriteStudio_Root in _Root. Start then links that root back to this object and
 * gives it this object's draw manager. Awake must run first so that Start has a root to link;
 * getRoot returns the cached root, which stays null if the prefab is missing or has no root
 * component.
 */
using UnityEngine;


// 警告抑止
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414

[System.Serializable]
[ExecuteInEditMode]
public class Script_SpriteStudio_ControlPrefab : MonoBehaviour
{
	public Script_SpriteStudio_ManagerDraw InstanceManagerDraw = null;

	public Object PrefabUnderControl = null;

	// Internal Parameter.
	public Script_SpriteStudio_Root _Root;

	void Awake()
	{
		// Generic (Pre) Setup
		GameObject ObjectSource = Library_SpriteStudio.Miscellaneousness.Asset.PrefabInstantiateChild(gameObject, (GameObject)PrefabUnderControl);

		if(null != ObjectSource)
		{
			Script_SpriteStudio_Root ScriptSource = ObjectSource.GetComponent<Script_SpriteStudio_Root>();
			if(null != ScriptSource)
			{
				_Root = ScriptSource;
			}
		}
	}

	void Start()
	{
		if(null != PrefabUnderControl)
		{
			// Links the child made in Awake back to this control object.
			GameObject ObjectSource = (null != _Root) ? _Root.gameObject : null;

			if(null != ObjectSource)
			{
				Script_SpriteStudio_Root ScriptSource = ObjectSource.GetComponent<Script_SpriteStudio_Root>();
				if(null != ScriptSource)
				{
					ScriptSource.InstanceGameObjectControl = gameObject;
					// A draw manager already set on the instantiated root is kept; this object's
					// manager is only a fallback.
					if(null == ScriptSource.InstanceManagerDraw)
					{
						ScriptSource.InstanceManagerDraw = InstanceManagerDraw;
					}
				}
			}
		}
	}

	// Get Root Script.
	public Script_SpriteStudio_Root getRoot()
	{
		return _Root;
	}
}
