/*
 * Plays named animations on a SpriteStudio root. Each frame after playback stops, it either hides
 * the root, destroys this object or does nothing, depending on the configured end action.
 */
using UnityEngine;

public class SSAction : MonoBehaviour {

    private enum EndAction
    {
        EndAction_none,
        EndAction_disable,
        EndAction_destroy
    }

    /// <summary>
    /// 再生するアニメーションを保持しているルート
    /// </summary>
    public Script_SpriteStudio_Root  _root;

    /// <summary>
    /// アニメが止まる時の挙動
    /// </summary>
    [SerializeField]
    private EndAction _EndAction = EndAction.EndAction_disable;

    // Use this for initialization
    void Start () {
        // Update and PlayAnimation both need a root, so when none is assigned one is taken from
        // the control-prefab component on this object.
        if (_root == null)
        {
			_root = gameObject.GetComponent<Script_SpriteStudio_ControlPrefab>().getRoot();
		}
	}
	
	// Update is called once per frame
	void Update () {

        if (!_root.StatusIsPlaying)
        {
            switch (_EndAction)
            {
                case EndAction.EndAction_disable:
                    _root.gameObject.SetActive(false);
                    break;
                case EndAction.EndAction_destroy:
                    Destroy(this.gameObject);
                    break;
                default:
                    break;
            }
        }
	}

    public void PlayAnimation(string str)
    {
		// The root is reactivated first because the disable end action leaves it inactive once an
		// earlier animation has ended.
		_root.gameObject.SetActive(true);
		_root.AnimationPlay(_root.IndexGetAnimation(str),1, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
	}

}
