using UnityEngine;

/// <summary>
/// Holds a sprite array set in the inspector.
/// </summary>
public class SpriteBox : MonoBehaviour {
    
	public Sprite[] Sprites;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
