using UnityEngine;

/// <summary>
/// One background per stage; only the selected stage's is shown.
/// </summary>
public class Background : MonoBehaviour {

	public GameObject[] _Backgrounds;

	public void changeBackGround(int stage)
	{
		for (int i = 0; i < _Backgrounds.Length; i++)
		{
			_Backgrounds[i].SetActive(i == stage);
		}
	}
}
