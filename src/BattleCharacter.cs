using UnityEngine;

/// <summary>
/// GameManager's entry for the summoner; it is removed on death and added again by Continue.
/// </summary>
public class BattleSummoner {

	public string charaName;
	public long charaHP;
	public GameObject charaObject;

	public BattleSummoner (string name, long hp, GameObject obj) {

		charaName = name;
		charaHP = hp;
		charaObject = obj;

	}

}

/// <summary>
/// GameManager's entry for a summoned monster on the field.
/// </summary>
public class BattleMonster {

	public string uniqueName;
	public GameObject monsterObject;
	public MonsterStatus monsStatus;

	public BattleMonster (string name, GameObject obj, MonsterStatus status) {

		uniqueName = name;
		monsterObject = obj;
		monsStatus = status;

	}

}

/// <summary>
/// GameManager's entry for an enemy on the field: its HP, which the attacks lower, and the status
/// effects already used on it.
/// </summary>
public class BattleEnemy {

	public string charaName;
	public long charaHP;
	public GameObject enemyObject;
	public EnemyBehavior enemyBevaviour;

	public bool isBlind;
	public bool isCharm;
	public bool isCurse;
	public bool isPoison;
	public bool isStun;

	public BattleEnemy (string name, long hp, GameObject obj, EnemyBehavior behav) {

		charaName = name;
		charaHP = hp;
		enemyObject = obj;
		enemyBevaviour = behav;

	}

}

/// <summary>
/// One battle slot: its number, where it stands and whether it is taken.
/// </summary>
public class CharacterPosition {

	public int positionID;
	public Vector3 position;
	public bool isActive;

	public CharacterPosition (int id, Vector3 pos) {

		positionID = id;
		position = pos;

	}

}
