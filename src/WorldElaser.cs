/*
 * Each frame, destroys this object once its world x falls below Distance. Between DisableDistance
 * and Distance it deactivates DisableTarget, which defaults to the first child, and reactivates it
 * when x rises again. With the defaults, x = -1400 hides the target and x = -1600 destroys the
 * object.
 */
using UnityEngine;

public class WorldElaser : MonoBehaviour {
    public GameObject DisableTarget = null;

    public float Distance = -1500;
    public float DisableDistance = -1300;


	// Use this for initialization
	void Start () {
        if(DisableTarget == null &&
            transform.childCount != 0)
        {
            //最初の子どをDisableTargetにする
            DisableTarget = transform.GetChild(0).gameObject;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.position.x < Distance)
        {
            Destroy(gameObject);
        }

        if(DisableTarget)
        {
            if (transform.position.x < DisableDistance)
            {
                DisableTarget.SetActive(false);
            }
            else
            {
                DisableTarget.SetActive(true);
            }
        }
	    
	}
}
