using UnityEngine;
using UnityEngine.UI;

public class UnlockPopup : MonoBehaviour {

    // Use this for initialization
    void Start () {
        WindowControl.expand(gameObject);
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void unlock()
    {
        // Starts the movie and closes without the cancel sound that close plays.
        MainLogic.get().playMovie();
        Destroy(gameObject);
    }

    public void close()
    {
        Audio.get().Play("se_cancel");
        Destroy(gameObject);
    }
}
