/*
 * A countdown gauge shown as four digit images. While active it drains in real time and calls lose
 * at zero; while inactive it slowly refills up to the maximum. It runs only in the action state,
 * and a higher selected level raises the refill rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	public static Timer _Timer = null;

	public bool active;

	public Sprite[] num;
	public GameObject _first;
	public GameObject _second;
	public GameObject _third;
	public GameObject _fourth;
	public GameObject _wowow;
	public GameObject _c;
	public GameObject _tt;
	
	public float time_leftMax = 5;
	public float timeRcoveryRate = 0.05f;
	public float time_left = 5;

	public static Timer get(){
		return _Timer;
	}

	// Use this for initialization
	void Start () {
		_Timer = this;
		time_left = time_leftMax;
		timeUpdate ();
		checkKingyo ();
	}
	
	// Update is called once per frame
	void Update () {
		if (MainLogic.get().m_GameState != MainLogic.GameState.action) {
			return;
		}
		float t = Time.deltaTime;
		if (active) {
			time_left -= t;
			if (time_left < 0) {
					MainLogic.get ().lose ();
					time_left = 0;
			}
		} else {
			// Refill is a fraction of elapsed time: at rate 0.05, 20 s inactive restores 1 s.
			time_left += t*timeRcoveryRate;
			if (time_left > time_leftMax) {
				time_left = time_leftMax;
			}
		}
		timeUpdate ();
		// The marker moves 100 units left per second remaining, so 5 s puts it at x=-500.
		_wowow.transform.localPosition = new Vector3 (-1000 * time_left / 10.0f, 0, 0);
	}

	public void timeUpdate(){
		// The four digits are tens, ones, tenths and hundredths, so 4.5 shows 0, 4, 5, 0.
		int first = ((int)time_left) / 10;
		int second = ((int)time_left) % 10;
		int third = ((int)(time_left*10)) % 10;
		int fourth = ((int)(time_left*100)) % 10;
		
		Image _first_Image = _first.GetComponent<Image> ();
		Image _second_Image = _second.GetComponent<Image> ();
		Image _third_Image = _third.GetComponent<Image> ();
		Image _fourth_Image = _fourth.GetComponent<Image> ();

		_first_Image.sprite = num[first];
		_second_Image.sprite = num[second];
		_third_Image.sprite = num[third];
		_fourth_Image.sprite = num[fourth];

		// Below 1.5 s, all digits and both labels switch to red.
		if (time_left < 1.5f) {
			_first_Image.color = new Color(255, 0, 0);
			_second_Image.color = new Color(255, 0, 0);
			_third_Image.color = new Color(255, 0, 0);
			_fourth_Image.color = new Color(255, 0, 0);
			_c.GetComponent<Image>().color = new Color(255, 0, 0);
			_tt.GetComponent<Image>().color = new Color(255, 0, 0);
		} else {
			_first_Image.color = new Color(255, 255, 255);
			_second_Image.color = new Color(255, 255, 255);
			_third_Image.color = new Color(255, 255, 255);
			_fourth_Image.color = new Color(255, 255, 255);
			_c.GetComponent<Image>().color = new Color(255, 255, 255);
			_tt.GetComponent<Image>().color = new Color(255, 255, 255);
		}
	}


	public void reset(float time){
		time_left = time;
		active = false;
		checkKingyo ();
	}

	public void nonActive(){
		active = false;
	}

	public void checkKingyo(){
		if (PlayerData.get ().selectedKingyoLevel >= 2) {
			// A selected level of 2–3 sets the rate to 0.07, and 4 or above sets 0.08. Lower
			// levels keep the current rate, which reset does not restore.
			timeRcoveryRate = 0.07f;
		}
		if (PlayerData.get ().selectedKingyoLevel >= 4) {
			timeRcoveryRate = 0.08f;
		}
	}

}
