using UnityEngine;
using UnityEngine.UI;

public class PlatformTexture : MonoBehaviour {


	public Sprite AndroidTexture;
	public Sprite IphoneTexture;


	// Use this for initialization
	void Start () {
		GetComponent<Image>().sprite = AndroidTexture;
		// Resizes the Image to the sprite's own pixel size, so the sprite sets its size.
		GetComponent<Image>().SetNativeSize();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
