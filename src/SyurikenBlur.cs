using UnityEngine;

/// <summary>
/// Blur sprite that flies straight and turns 90 degrees clockwise on hitting a bound.
/// </summary>
public class SyurikenBlur : MonoBehaviour {

	[SerializeField]
	private float m_speed = 750;
	public float m_degree;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float t = Time.deltaTime;
		float radians = m_degree*Mathf.PI/180;
		transform.position += new Vector3(Mathf.Cos(radians)*m_speed*t, Mathf.Sin(radians)*m_speed*t, 0);
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Bound") {
			m_degree += -90;
		}
	}
}
