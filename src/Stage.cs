/*
 * Scrolls the stage leftward during play and spawns repeating ambient parts. After each random gap
 * it also spawns a stage set, taken from the current level's pool or from a one-time treasure set.
 * set must build the pools before any set spawns. run applies the level's speed, and reset and
 * removeSet clear state between plays.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class Stage : MonoBehaviour {

	public static Stage _Stage = null;

	public GameObject[] _parts;
	public GameObject[] _parts_light;
	public bool Light = false;

	public GameObject _ambients;

	public int _MaxLevel = 10;
	public int _Level = 0;
	/// <summary>
	/// Pool i holds every stage set whose key range includes level i.
	/// </summary>
	public List<GameObject>[] _StageSetWithLevel = new List<GameObject>[10];
	[SerializeField]
	private StageTable _StageSet;
	public GameObject[] _TresureSet;

	public int[] LevelupScore;
	public int[] LevelToSpeed;
	public int[] LevelupTime;
	public int[] WeaponRate;

	public float _nextSetDistance = 0;
	private int stageSetDistance = 1300;
	private int stageSetDistanceRange = 300;
	private GameObject TresureSet;
	private int TresureScore = -1;
	public GameObject[] _IgnoreRemove;

	public bool isTutorial;
	public float timer;

	private int distance = 1125;
	private float lastposX = -1325;
	
	public float m_speed;

	public static Stage get(){
		return _Stage;
	}

	// Use this for initialization
	void Start () {
		Destroy (_ambients.transform.GetChild (0).gameObject);
		_Stage = this;
	    addAmbientParts ();
	}
	
	// Update is called once per frame
	void Update () {
		float t = Time.deltaTime;
		if (MainLogic.get ().m_GameState == MainLogic.GameState.action) {
			timer += t;
		}
		if (!isTutorial) {
			// The level rises by at most one per frame, and the new level's speed applies
			// immediately.
			if (timer >= LevelupTime[_Level]) {
				_Level++;
				m_speed = -LevelToSpeed[_Level];
			}
			// Scrolling lowers this counter. Once it is below zero a set spawns, and the counter
			// refills with 1300 plus 0 to 299 (the integer Random.Range excludes its upper bound).
			if(_nextSetDistance < 0){
				StartCoroutine(addStageSet());
				_nextSetDistance = stageSetDistance+Random.Range(0, stageSetDistanceRange);
			}
		}
		if (MainLogic.get ().m_GameState == MainLogic.GameState.action) {
			transform.position += new Vector3 (m_speed*t, 0, 0);
			_nextSetDistance += m_speed*t;
		}
		// Each added part raises lastposX by 1125 and lowers this threshold by the same amount.
		// After Start places the first part at x=-200, the next one is added once the stage x
		// drops below 1325.
		if (transform.position.x < -lastposX+distance) {
			addAmbientParts();
		}

	}

	public void set(){
		int stageId = PlayerData.get().selectedStage;
		for (int i = 0; i < _MaxLevel; i++) {
			_StageSetWithLevel[i] = new List<GameObject>();
			foreach(var pair in _StageSet.GetTable()){
				// Keys are inclusive "from,to" level bounds, so "2,5" puts the set in pools 2
				// through 5.
				string[] separated =  pair.Key.Split(',');
				int from = int.Parse(separated[0]);
				int to = int.Parse(separated[1]);
				if(from > i || to < i){
					continue;
				}
				foreach(GameObject g in pair.Value){
					_StageSetWithLevel[i].Add(g);
				}
			}
		}
		// The treasure set is queued only while its treasure is not owned. addStageSet spawns it
		// in place of a normal set once the score exceeds its target.
		if (_TresureSet.Length > 0 && !PlayerData.get ().isOwnTresure (stageId)) {
			TresureScore = _TresureSet[stageId].GetComponent<TreasureData>()._TargetScore;
			TresureSet = _TresureSet[stageId];
		}
	}

	public void run(){
		m_speed = -LevelToSpeed [_Level];
	}

	public void stop(){
		m_speed = 0;
	}

	void addAmbientParts(){
		GameObject ambient;
		if (!Light) {
			ambient = Instantiate (_parts [PlayerData.get ().selectedStage]);
		}
		else{
			ambient = Instantiate (_parts_light [PlayerData.get ().selectedStage]);
		}
		ambient.transform.parent = _ambients.transform;
		ambient.transform.localPosition = new Vector3(lastposX+distance, 0, 0);
		lastposX = ambient.transform.localPosition.x;
	}

	public IEnumerator addStageSet(){
		GameObject obj = null;
		if (TresureSet != null && MainLogic.get ()._Score.getScore()>TresureScore) {
			obj = Instantiate (TresureSet);
			TresureSet = null;
		}else{
			obj = Instantiate (_StageSetWithLevel[_Level][Random.Range (0, _StageSetWithLevel [_Level].Count)]);
		}
		obj.transform.parent = transform;
		// Subtracting the stage's x cancels how far it has scrolled, so each set appears the same
		// distance ahead.
		obj.transform.localPosition = new Vector3 (-transform.position.x+stageSetDistance, 0, 0);
		yield return null;
	}

	public void reset(){
		foreach (Transform trans in _ambients.transform) {
			Destroy(trans.gameObject);
		}
		lastposX = -1325;
		_nextSetDistance = 0;
		_Level = 0;
		timer = 0.0f;
	}

	public void removeSet(){
		// Unity defers Destroy to the end of the frame, so child indexes stay valid during this
		// loop.
		for (int i = 0; i < transform.childCount; i++) {
			GameObject obj = transform.GetChild(i).gameObject;
			foreach(GameObject ig in _IgnoreRemove){
				if(ig == obj){
					obj = null;
				}
			}
			if(obj != null){
				Destroy (obj);
			}
		}
	}

	[System.Serializable]
	public class StageTable : Serialize.TableBase<string, GameObject[], StagePair>
	{
	}
	
	[System.Serializable]
    public class StagePair : Serialize.KeyAndValue<string, GameObject[]> 
	{
		public StagePair(string key, GameObject[] value) : base(key, value) { }
	}
}
