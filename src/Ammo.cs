using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ammo gauge: the selected weapon's icon and a mask filled by the throws left.
/// </summary>
public class Ammo : MonoBehaviour {

	static Ammo _Ammo = null;

	public Image _Icon;
	public GameObject _Mask;

	public static Ammo get()
	{
		return _Ammo;
	}

	void Awake () {
		_Ammo = this;
	}

	public void setSprite(Sprite sprite)
	{
		_Icon.sprite = sprite;
	}

	// value counts the throws filled, between whole counts while one refills.
	public void updateMask(int ammo, float value)
	{
		_Mask.transform.localScale = new Vector3(Mathf.Clamp01(value / ammo), 1, 1);
	}
}
