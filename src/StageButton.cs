using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageButton : MonoBehaviour {

    /// <summary>
    /// Public so Unity serializes it and the Inspector can set it.
    /// </summary>
    public int index;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
