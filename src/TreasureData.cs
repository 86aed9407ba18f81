using UnityEngine;

public class TreasureData : MonoBehaviour {

	/// <summary>
	/// Public, so Unity serializes it; unset in the Inspector it stays zero.
	/// </summary>
	public int _TargetScore;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
