/*
 * On scene start, when tutorialState is 0, the fog is set to catch raycasts and the tutorial popup
 * opens 1.3 s later under MainUI's front layer.
 */
using UnityEngine;
using UnityEngine.UI;
public class Mainscene : MonoBehaviour {
    public GameObject TutorialPopup;
    // Use this for initialization
    void Start () {
        
        if (PlayerData.get().tutorialState == 0)
        {
            MainUI.get()._Fog.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
            Invoke("showTutorial", 1.3f);
        }
        
    }

    void showTutorial()
    {
        GameObject ui = Instantiate(TutorialPopup, MainUI.get()._Front.transform);
        ui.transform.localPosition = new Vector3(0, 0);
        ui.transform.localScale = new Vector3(1, 1);
    }
    
    
    // Update is called once per frame
    void Update () {
    }


}
