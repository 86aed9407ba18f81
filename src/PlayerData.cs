/*
 * Keeps the player's progress and settings in PlayerPrefs. Awake wipes all keys when _DeletePrefs
 * is set, publishes the instance through the static reference, and loads every value with a
 * default. Each setter then updates its field and the matching key together. The three unlock
 * lists are stored as JSON of UnLockObjectData, and isOwnWeapon, isUsefulWeapon and isOwnTresure
 * search them by value. getWeaponIndex turns the selected weapon and level into one flat index.
 */
using UnityEngine;

[System.Serializable]
public class UnLockObjectData
{
	/// <summary>
	/// Holds unlock entries by value. JsonUtility serializes this public array, so the wrapper
	/// round-trips through SetObject and GetObject.
	/// </summary>
	public int[] index;

}

public class PlayerData : MonoBehaviour {

	static public PlayerData _PlayerData = null;
	static public PlayerData get()
	{
		return _PlayerData;
	}

	public bool _DeletePrefs;

	public int selectedStage = 0;
	public int selectedWeapon = 1;
	public int selectedWeaponLevel = 1;
	public int selectedKingyoLevel = 1;
	public int bestScore = 0;

	/// <summary>
	/// These field defaults are kept only when Awake finds no saved list; unLockTreasure has no
	/// default and then stays null.
	/// </summary>
	public int[] unLockWeapon = new int[30]; 
	public int[] usefulWeapon = new int[30]; 
	public int[] unLockTreasure;
	public int unLockStage = 0;
	public int currentMission = 0;

	public int BGMEnable = 1;
	public int SEEnable = 1;
	public int tutorialState = 0;
	public int language = 0;

	

	void Awake()
	{

		// Runs before any load, so after a wipe every value below falls back to its default.
		if(_DeletePrefs)
		{
			PlayerPrefs.DeleteAll();
		}

		_PlayerData = this;

		//ステージ開放
		unLockStage = PlayerPrefs.GetInt("unLockStage" , 1);

		//最後にプレイしたステージ番号
		selectedStage = PlayerPrefs.GetInt("selectedStage" , 0);

		//最後に選択したウェポン
		selectedWeapon = PlayerPrefs.GetInt("selectedWeapon" , 1);

		//ウェポンのレベル
		selectedWeaponLevel = PlayerPrefs.GetInt("selectedWeaponLevel" , 1);

		//きんようレベル
		selectedKingyoLevel = PlayerPrefs.GetInt("selectedKingyoLevel" , 1);

		//最大スコア
		bestScore = PlayerPrefs.GetInt("bestScore" , 0);
		currentMission = PlayerPrefs.GetInt("currentMission" , 0);

		//開放秘密道具
		UnLockObjectData tre = GetObject<UnLockObjectData>("unLockTreasure");
		// Saved lists replace the field defaults only when GetObject returns an object.
		if(tre != null)
		{
			unLockTreasure = tre.index;
		}

		//開放武器
		UnLockObjectData wea = GetObject<UnLockObjectData>("unLockWeapon");
		if(wea != null)
		{
			unLockWeapon = wea.index;
		}

		//使用可能武器
		UnLockObjectData use = GetObject<UnLockObjectData>("usefulWeapon");
		if(use != null)
		{
			usefulWeapon = use.index;
		}
			
		//音楽設定
		BGMEnable = PlayerPrefs.GetInt("BGMEnable" , 1);
		SEEnable = PlayerPrefs.GetInt("SEEnable" , 1);

		tutorialState = PlayerPrefs.GetInt("tutorialState" , 0);

		// A saved language always wins. Without one, Japanese systems start at 0 and all others at
		// 1.
		if(Application.systemLanguage == SystemLanguage.Japanese)
		{
			language = PlayerPrefs.GetInt("language" , 0);
		}else{
			language = PlayerPrefs.GetInt("language" , 1);
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void setLanguage(int lang)
	{
		language = lang;
		PlayerPrefs.SetInt("language" , lang);
	}

	//チュートリアル進行状況
	public void setTutorialState(int state)
	{
		tutorialState = state;
		PlayerPrefs.SetInt("tutorialState" , state);
	}

	//BGMEnable設定
	public void setBGMEnable(int enable)
	{
		BGMEnable = enable;
		PlayerPrefs.SetInt("BGMEnable" , enable);
	}
	//SEEnable設定
	public void setSEEnable(int enable)
	{
		SEEnable = enable;
		PlayerPrefs.SetInt("SEEnable" , enable);
	}

	public bool isOwnWeapon(int index)
	{
		// Indices 1, 6 and 21 count as owned without any entry in the list.
		if(index == 1 )
		{
			return true;
		}
		if(index == 6 )
		{
			return true;
		}
		if(index == 21 )
		{
			return true;
		}

		if( unLockWeapon == null ){ return false; }

		foreach(int i in unLockWeapon)
		{
			if(i == index)
			{
				return true;
			}
		}

		return false;
	}

	public bool isUsefulWeapon(int index)
	{
		// Level is zero-based within each group of five. Index 3 gives 2 and is usable at once.
		// Index 4 gives 3 and must appear in usefulWeapon. Index 6 starts a new group at 0.
		int level = (index - 1)%5;

		//level1~3は初期に使える状態
		if(level <= 2)
		{
			return true;
		}

		if( usefulWeapon == null ){ return false; }

		//level4,5はみられていたら使用可能
		foreach(int i in usefulWeapon)
		{
			if(i == index)
			{
				return true;
			}
		}

		return false;
	}

	public void setUnLockWeapon(UnLockObjectData data)
	{
		// Replaces the whole list rather than merging, so callers pass the full updated array.
		unLockWeapon = data.index;
		SetObject<UnLockObjectData>("unLockWeapon" , data);
	}
	public void setUsefulWeapon(UnLockObjectData data)
	{
		usefulWeapon = data.index;
		SetObject<UnLockObjectData>("usefulWeapon" , data);
	}

	public bool isOwnTresure(int index)
	{
		if( unLockTreasure == null ){ return false; }

		foreach(int i in unLockTreasure)
		{
			if(i == index)
			{
				return true;
			}
		}

		return false;
	}

	public void setUnLockTresure(UnLockObjectData data)
	{
		unLockTreasure = data.index;
		SetObject<UnLockObjectData>("unLockTreasure" , data);
	}

	public void setCurrentMission(int index)
	{
			
		PlayerPrefs.SetInt("currentMission" , index);	
		currentMission = index;

	}

	public void setUnLockStage(int index)
	{
			
		PlayerPrefs.SetInt("unLockStage" , index);	
		unLockStage = index;

	}

	public void setStage(int index)
	{
			
		PlayerPrefs.SetInt("selectedStage" , index);	
		selectedStage = index;

	}

	public void setWeapon(int index)
	{
		PlayerPrefs.SetInt("selectedWeapon" , index);	
		selectedWeapon = index;
	}

	public void setWeaponLevel(int index)
	{
		PlayerPrefs.SetInt("selectedWeaponLevel" , index);	
		selectedWeaponLevel = index;
	}

	public void setKingyoLevel(int index)
	{
		PlayerPrefs.SetInt("selectedKingyoLevel" , index);	
		selectedKingyoLevel = index;
	}

	//ベストスコア設定
	public void setBestScore(int score)
	{
		// Overwrites without comparing; the caller decides whether the score is higher.
		PlayerPrefs.SetInt("bestScore"	, score);
		bestScore = score;
	}

	public int getWeaponIndex()
	{
		// Both values are one-based, with five levels per weapon: weapon 2 at level 3 gives (2 -
		// 1) * 5 + 3 - 1 = 7, and weapon 1 at level 1 gives 0.
		return (selectedWeapon - 1) * 5 + selectedWeaponLevel - 1; 
	}

	// オブジェクト保存用
	public static void SetObject<T>( string key , T obj ){
		string objJson = JsonUtility.ToJson(obj);
		PlayerPrefs.SetString( key, objJson );
	}
	
	// オブジェクト取得用
	public static T GetObject<T>( string key ){
		string json = PlayerPrefs.GetString( key );
		T obj = JsonUtility.FromJson<T>( json );
		return obj;
	}

}
