/*
 * Plays a stage-specific animation for the wall at start and handles shuriken contacts. Reflect
 * walls bounce a shuriken by mirroring its direction about the wall's facing vector, rebuilt from
 * the wall's z rotation. Every other wall type destroys the shuriken. Angles move between degrees
 * and unit vectors through DegreeToVector and VectorToDegree.
 */
using UnityEngine;

public class Wall : MonoBehaviour {
    public Script_SpriteStudio_Root SSroot = null;
    [SerializeField]
    private WallType _WallType;
    private enum WallType{
        WallType1,
        WallType2,
        Reflect,
        none
    };
	// Use this for initialization
	void Start () {
        if (!SSroot)
        {
            return;
        }
        // Adding one maps selectedStage 0 to the name suffix "1", so the first stage plays
        // "gimic_05_wall1_stage1" for a WallType1 wall.
        var stageNum = PlayerData.get().selectedStage + 1;
        var stagetxt = stageNum.ToString();
        // Reflect and none walls play no animation here.
        if(_WallType == WallType.WallType1)
        {
            SSroot.AnimationPlay(SSroot.IndexGetAnimation("gimic_05_wall1_stage" + stagetxt));
        }
        else if (_WallType == WallType.WallType2)
        {
            SSroot.AnimationPlay(SSroot.IndexGetAnimation("gimic_05_wall2_stage" + stagetxt));
        }
        
	}
	
	// Update is called once per frame
	void Update () {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Syuriken")
        {
            if(_WallType == WallType.Reflect)
            {
                Audio.get().Play("bound");
                Debug.Log(DegreeToVector());
                Syuriken main = col.GetComponent<Syuriken>();
                // A shuriken flagged unDestroy keeps its course, although the bounce sound has
                // already played.
                if (main.unDestroy) return;
                // The shuriken's direction is mirrored about the wall vector, and the result is
                // turned back into degrees in the range -180 to 180.
                main.m_degree = VectorToDegree(Vector2.Reflect(main.DegreeToVector(), DegreeToVector()));
                // The sprite is rotated 90 degrees less than the travel angle, the same offset
                // DegreeToVector removes from the wall's rotation.
                main.syuriken_main.gameObject.transform.eulerAngles = new Vector3(0.0f, 0.0f, main.m_degree - 90);
            }
            else
            {
                // Both WallType1/WallType2 and none walls end up here.
                col.gameObject.GetComponent<Syuriken>().destroy();
            }
        }
    }

    private float VectorToDegree(Vector2 vec)
    {
        float rad = Mathf.Atan2(vec.y, vec.x);
        float deg = rad * 180 / Mathf.PI;

        return deg;
    }

    private Vector2 reflect(Vector2 v, Vector2 n)
    {
        double p = v.x * n.x + v.y * n.y * 2d;
        return new Vector2(v.x - (float)p * n.x, v.y - (float)p * n.y);
    }

    public Vector2 DegreeToVector()
    {
        // A z rotation of 90 gives 0 radians and the vector (1, 0); a rotation of 0 gives -90
        // degrees and (0, -1).
        float rad = ((transform.localRotation.eulerAngles.z - 90) * Mathf.PI / 180);

        return new Vector2(Mathf.Cos(rad), Mathf.Sin(rad));
    }
}
