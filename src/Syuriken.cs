/*
 * Moves a thrown projectile each frame along its angle, plus the stage scroll speed captured when
 * it is thrown, and spins its sprite. It trails two delayed blur copies and destroys itself when
 * its lifetime runs out or it leaves the play area. destroy spawns an optional explosion and
 * removes the blur copies. unDestroy blocks destroy, except when the lifetime ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class Syuriken : MonoBehaviour {

	public GameObject syuriken_main;
	public GameObject syuriken_blur;
	private GameObject syuriken_blur1;
	private GameObject syuriken_blur2;
	public GameObject hitEffect;
	public float m_speed = 750;
	public float m_rotateSpeed = 50;
	public float m_degree;
	public float m_velocity;
	public int ammo = 3;
	public float recoverytime = 1;
	public float lifeTime = 2;
	public GameObject explosion;
	public int penetrate = 0;
	public bool unDestroy = false;
	public bool syncStage = false;
	public string SeName_Throw = string.Empty;
	public string SeName_Hit = string.Empty;
	/// <summary>
	/// Per-frame history of position and sprite rotation; the blur copies read it blurDelay and
	/// 2×blurDelay frames late.
	/// </summary>
	private List<Vector3> tfList = new List<Vector3>();
	private List<Quaternion> rtList = new List<Quaternion>();
	public int blurDelay = 30;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        lifeTime -= Time.deltaTime;
        if (lifeTime < 0)
        {
            // Clearing unDestroy makes even an undestroyable shuriken go once its lifetime ends.
            unDestroy = false;
            destroy();
        }
		if (syncStage) {
			m_speed = 0;
		}
		float t = Time.deltaTime;
		float radians = m_degree*Mathf.PI/180;
		GetComponent<Rigidbody2D> ().isKinematic = true;
		// The result is speed along m_degree plus m_velocity on x. At 90° with speed 750 and
		// m_velocity 200, it is about (200, 750).
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (Mathf.Cos(radians)*m_speed+m_velocity, Mathf.Sin(radians)*m_speed);
		
		if (syuriken_main) {
			syuriken_main.transform.Rotate(new Vector3(0, 0, m_rotateSpeed));
			tfList.Add(transform.position);
			rtList.Add(syuriken_main.transform.rotation);
			if(tfList.Count > blurDelay){
				if(syuriken_blur1 == null){
					syuriken_blur1 = Instantiate(syuriken_blur);
					syuriken_blur1.transform.parent = transform.parent;
					syuriken_blur1.transform.localScale = transform.localScale;
					syuriken_blur1.SetActive(true);
					syuriken_blur1.GetComponent<SpriteRenderer>().sortingOrder = 12;
				}
				// With blurDelay 30, the first copy appears on frame 31 at index 0, which is where
				// the shuriken was 30 frames earlier.
				syuriken_blur1.transform.position = new Vector3(tfList[tfList.Count-blurDelay-1].x, tfList[tfList.Count-blurDelay-1].y, 0);
				syuriken_blur1.transform.rotation = new Quaternion(rtList[rtList.Count-blurDelay-1].x, rtList[rtList.Count-blurDelay-1].y, rtList[rtList.Count-blurDelay-1].z, rtList[rtList.Count-blurDelay-1].w);
			}
			if(tfList.Count > blurDelay*2){
				if(syuriken_blur2 == null){
					syuriken_blur2 = Instantiate(syuriken_blur);
					syuriken_blur2.transform.parent = transform.parent;
					syuriken_blur2.transform.localScale = transform.localScale;
					syuriken_blur2.SetActive(true);
					syuriken_blur2.GetComponent<SpriteRenderer>().sortingOrder = 11;
				}
				syuriken_blur2.transform.position = new Vector3(tfList[tfList.Count-blurDelay*2-1].x, tfList[tfList.Count-blurDelay*2-1].y, 0);
				syuriken_blur2.transform.rotation = new Quaternion(rtList[rtList.Count-blurDelay*2-1].x, rtList[rtList.Count-blurDelay*2-1].y, rtList[rtList.Count-blurDelay*2-1].z, rtList[rtList.Count-blurDelay*2-1].w);
			}
			// x is tested after adding the stage's local x, and y is tested as is. Outside
			// -1000..600 horizontally or -400..400 vertically, the shuriken is destroyed.
			if(gameObject.transform.localPosition.x+Stage.get().transform.localPosition.x < -1000 || gameObject.transform.localPosition.x+Stage.get().transform.localPosition.x > 600 || gameObject.transform.localPosition.y < -400 || gameObject.transform.localPosition.y > 400){
				destroy();
			}
		}
	}

	public void play(float degree){
		// Stage speed is negative while scrolling, so negating it gives a positive x offset equal
		// to the scroll rate.
		m_velocity = -Stage.get ().m_speed;
		Audio.get ().Play (SeName_Throw);
		m_degree = degree;
		syuriken_main.transform.Rotate (new Vector3 (0, 0, degree - 90));
	}

	void OnTriggerEnter2D(Collider2D col) {
    }

	public void destroy(){
		if (unDestroy) {
			return;
		}
		if (explosion) {
			GameObject obj = Instantiate (explosion);
			obj.transform.position = transform.position;
			obj.transform.parent = transform.parent;
			obj.SetActive(true);
			// The explosion copy takes the current stage speed as its own speed.
			obj.GetComponent<Syuriken>().m_speed = Stage.get().m_speed;
			Audio.get().Play(SeName_Hit);
		}
		if (syuriken_blur1) {
			Destroy(syuriken_blur1);
		}
		if (syuriken_blur2) {
			Destroy(syuriken_blur2);
		}
		Destroy (gameObject);
	}

	public Vector2 DegreeToVector(){
		float radian = m_degree*Mathf.PI/180;
		return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
	}
}
