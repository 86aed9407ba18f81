using UnityEngine;

public class UnVisibleHide : MonoBehaviour {

    private const string MAIN_CAMERA_TAG_NAME = "MainCamera";

    private bool _isRendered;

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {

        if (_isRendered)
        {
            Debug.Log("カメラに映ってるよ！");
        }

        // Cleared every frame; OnWillRenderObject sets it again only while a MainCamera-tagged
        // camera renders this object.
        _isRendered = false;
    }

    void OnWillRenderObject()
    {
        // カメラが「MainCamera」タグだったら描画されている判定にする
        if (Camera.current.tag == MAIN_CAMERA_TAG_NAME)
        {
            _isRendered = true;
        }
    }


}
