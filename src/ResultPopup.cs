/*
 * Shows a popup that grows from zero scale to full size, then shrinks and destroys itself when
 * closed; close requests in its first second are ignored.
 */
using UnityEngine;

public class ResultPopup : MonoBehaviour {

    private float activetimer = 1.0f;

	// Use this for initialization
	void Start () {
        transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
        iTween.ScaleTo(gameObject, iTween.Hash("time", 0.3f, "x", 1, "y", 1));
	}
	
	// Update is called once per frame
	void Update () {
        activetimer -= Time.deltaTime;
	}

    public void close()
    {
        if (activetimer > 0.0f)
        {
            return;
        }

        // Destroy is deferred 0.2 s to match the length of the shrink tween.
        iTween.ScaleTo(gameObject, iTween.Hash("time", 0.2f, "x", 0, "y", 0));
        Invoke("destroy", 0.2f);
        Audio.get().Play("se_accept1");
    }

    public void destroy()
    {
        Object.Destroy(gameObject);
    }
}
