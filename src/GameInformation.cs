/*
 * Static helpers that save and load player progress in PlayerPrefs under fixed or concatenated
 * keys.
 */
using UnityEngine;
[System.Serializable]

/***************現在未使用***************/
public class GameInformation : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
		
	//================所持ゴールド================
	public static void SaveGold(long value)
	{
		// Stored as a string because PlayerPrefs has no 64-bit integer setter.
		PlayerPrefs.SetString ("Gold", value.ToString());
	}
		
	public static long LoadGold()
	{
		string gold = PlayerPrefs.GetString ("Gold");
		// A missing key yields an empty string, read as zero; other non-numeric text makes
		// Convert.ToInt64 throw.
		if (gold == string.Empty) {
			gold = 0.ToString ();
		}
		long loadedGold = System.Convert.ToInt64 (gold);
		return loadedGold;
	}

	//================所持魔晶石================
	public static void SaveGem(int value)
	{
		PlayerPrefs.SetInt ("Gem", value);
	}
	public static int LoadGem()
	{
		// GetInt returns 0 for an absent key.
		int loadedGem = PlayerPrefs.GetInt ("Gem");
		return loadedGem;
	}

	//================SummonerLV================
	public static void SaveSummonerLV(string stat, int value)
	{
		string name = "Summoner" + stat;
		PlayerPrefs.SetInt (name, value );
	}
	public static int LoadSummonerLV(string stat)
	{
		string name = "Summoner" + stat;
		int loadedSummonerLV = PlayerPrefs.GetInt (name);
		return loadedSummonerLV;
	}


	//================MonsterStatus================
	public static void SaveMonsterStatus(int id, string stat, int value)
	{
		// No separator: id 3 with stat "LV" gives "MONSTER3LV".
		string name = "MONSTER" + id.ToString()+stat;
		PlayerPrefs.SetInt (name, value );
	}
	public static int LoadMonsterStatus(int id, string stat)
	{
		string name = "MONSTER" + id.ToString()+stat;
		int loadedParam = PlayerPrefs.GetInt (name);
		return loadedParam;
	}

}
