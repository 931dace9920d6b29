/*
 * Hero is a serializable record of one hero's database stats; HeroBehavior turns a scene object
 * into an attacker that uses them. At Start it maps the object's name to a database index and
 * copies level, attack value, speed and damage delay. On each speed interval it plays its attack
 * animation and lands the hit damageDelay seconds later through the GameManager's shared attack
 * calculation.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Hero {

	public int heroID;
	public string heroName;
	public int heroLV;
	public long heroValue;

	public float heroSpeed;
	public float heroDamageDelay;

	public Hero (int id, string name, int lv, long value, float speed, float delay) {

		heroID = id;
		heroName = name;
		heroLV = lv;
		heroValue = value;

		heroSpeed = speed;
		heroDamageDelay = delay;

	}

}

public class HeroBehavior : MonoBehaviour {

	[SerializeField] private GameObject gmObj;
	private GameManager gameManager;
	private Animator animator;

	private int heroID;

	public int lv;
	public long atkValue;
	public int critRate;

	public float damageDelay;
	public float moveTimer;
	public float moveTimerCap = 6.0f;

	private void Start () {

		gameManager = gmObj.GetComponent<GameManager>();
		animator = this.gameObject.GetComponent<Animator>();

		HeroBuild();
		
	}

	private void HeroBuild () {

		string heroName = gameObject.name;

		// The index (3 to 6) is chosen by exact object name. Any other name leaves heroID at 0, so
		// the stats come from herodatabase[0].
		if(heroName == "Warrior") {

			heroID = 3;

		} else if(heroName == "Hunter") {

			heroID = 4;

		} else if(heroName == "Wizard") {

			heroID = 5;

		} else if(heroName == "Assasin") {

			heroID = 6;

		}

		lv = gameManager.charaDB.herodatabase[heroID].heroLV;
		atkValue = gameManager.charaDB.herodatabase[heroID].heroValue;
		// Base crit of 3 plus the database crit boost.
		critRate = 3 + gameManager.charaDB.boostCritChance;

		damageDelay = gameManager.charaDB.herodatabase[heroID].heroDamageDelay;
		moveTimerCap = gameManager.charaDB.herodatabase[heroID].heroSpeed;

	}

	private void Update () {

		if(GameManager.onGoing == true) {

			moveTimer += Time.deltaTime;

			if(moveTimer >= moveTimerCap) {

				moveTimer = 0.0f;
				DecideTarget();

			}

		}
		
	}

	private void DecideTarget () {

		if(gameManager.enemyList.Count == 0) {

			return;

		}

		animator.SetTrigger("AttackTrig");
		Invoke("Attack", damageDelay);

	}

	private void Attack () {

		// The hit is scheduled by Invoke, so it is dropped if the summoner fell below 1 HP during
		// the delay.
		if(gameManager.summonerCurrentHP >= 1) {

			gameManager.PlayerAttackCalculation(atkValue, critRate, lv);

		}

	}

	/// <summary>
	/// Re-reads only level and attack value. Speed and delay keep whatever HeroBuild or a boost
	/// last set.
	/// </summary>
	public void UpgradeHero () {

		lv = gameManager.charaDB.herodatabase[heroID].heroLV;
		atkValue = gameManager.charaDB.herodatabase[heroID].heroValue;

	}

	public void BoostStart () {

		// Halved from the database values rather than the current ones, so calling BoostStart
		// twice does not compound: heroSpeed 4 gives a 2-second cycle either way.
		moveTimerCap = gameManager.charaDB.herodatabase[heroID].heroSpeed / 2.0f;
		damageDelay = gameManager.charaDB.herodatabase[heroID].heroDamageDelay / 2.0f;
		animator.speed = 2.0f;

	}

	public void BoostEnd () {

		moveTimerCap = gameManager.charaDB.herodatabase[heroID].heroSpeed;
		damageDelay = gameManager.charaDB.herodatabase[heroID].heroDamageDelay;
		animator.speed = 1.0f;

	}

}
