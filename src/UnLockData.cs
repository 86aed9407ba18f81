using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One thing won in a run (a weapon or a treasure), kept until the result screen saves it.
/// </summary>
[System.Serializable]
public class UnLockData {
	public enum UnLockType {
		none,
		weapon,
		treasure,
		any
	}

	public UnLockType type;
	public int index;
	public List<GameObject> PopupWindow = new List<GameObject>();
}
