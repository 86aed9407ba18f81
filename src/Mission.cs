/*
 * Shows the mission text sprite for currentMission, taken from the Japanese array when language is
 * 0 and the English array otherwise, so both arrays need an entry at that index.
 */
using UnityEngine;

public class Mission : MonoBehaviour {
    public Sprite[] MissionText;
    public Sprite[] MissionTextEn;
    public SpriteRenderer _MissionText;

    // Use this for initialization
    void Start () {
        if (PlayerData.get().language == 0)
        {
            _MissionText.sprite = MissionText[PlayerData.get().currentMission];
        }
        else
        {
            _MissionText.sprite = MissionTextEn[PlayerData.get().currentMission];
        }
    }

    // Update is called once per frame
    void Update () {
    }

    void ClearCheck()
    {
    }
}
