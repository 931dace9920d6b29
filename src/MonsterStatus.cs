/*
 * Monster is a serializable record of one monster species' database stats; MonsterStatus is the
 * runtime state of one summoned monster. CharacterBuild must run first: it finds the GameManager,
 * copies stats from monsterdatabase, names the object and fades it in. While the game runs, Update
 * attacks whenever enemies exist, on a timer that slows after each of the first two hits. From the
 * third hit on, outside a parade, the monster leaves through Disappear, which the behaviour
 * scripts also call when their own appearance timers expire.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;

[System.Serializable]
public class Monster
{

	public int charaID;
	public string charaName;
	public int charaLV;
	public long charaATK;
	public float charaATKDelay;
	public enum size {Small, Midium};
	public size charaSize;
	public float charaHight;

	public float atkFactor;
	public int nextGoldFactor1;
	public int nextGoldFactor2;

	public float smokeScale;

	public Monster(int id, string name, int lv, long atk, float atkDelay, size csize, float hight, float atkfac, int goldfac1, int goldfac2, float smoke) {

		charaID = id;
		charaName = name;
		charaLV = lv;
		charaATK = atk;
		charaATKDelay = atkDelay;
		charaSize = csize;
		charaHight = hight;
		atkFactor = atkfac;
		nextGoldFactor1 = goldfac1;
		nextGoldFactor2 = goldfac2;
		smokeScale = smoke;

	}

}


public class MonsterStatus : MonoBehaviour {




    public GameManager gameManager;
	public SpriteRenderer spriteRenderer;
    public Animator animator;

    private int id;

	public string uniqueName;

	public int lv;
	public long atk;

	public int skill1LV;
	public int skill1Value;

	public int skill2LV;
	public int skill2Value;

	public int positionID;

	public int critRate;

	public bool isWarCried;
	public bool isEnchant;
	public int enchantedATK;

	public bool isDisappearing;


	public int attackCount;
    public int attackCountCap = 3;

    public float attackTimer;
    public float attackTimerCap = 1.8f;
	public float damageDelay;

	private float alfa = 1.0f;
	private float fadespeed = 0.04f;


	private void Start ()
    {
       

    }

    private void Update ()
    {
		
		if(GameManager.onGoing == true) {

			if(isDisappearing == true) {

				spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alfa);
				// Alpha drops per frame, not per second. At 0.04 per frame it empties in 25
				// frames, about 0.42 seconds at 60 fps, inside the 0.6-second Destroy delay.
				alfa -= fadespeed;

			}

			attackTimer += Time.deltaTime;

			if (attackTimer >= attackTimerCap)
			{

				DecideTarget();
				attackTimer = 0.0f;

			}

		}

	}

	private void DecideTarget ()
    {

		if(gameManager.enemyList.Count == 0) {

			return;

		}

		animator.SetTrigger("AttackTrig");
		Invoke("Attack", damageDelay);

	}

	private void Attack ()
    {

		if(gameManager.summonerCurrentHP >= 1) {

			attackCount++;

			// The first two hits each add 0.4 s, so the interval goes 1.8, then 2.2, then 2.6
			// seconds. The third hit still deals damage, and the departure follows one second
			// later.
			if(attackCount <= 2) {

				attackTimerCap += 0.4f;

			} else if(GameManager.monsterParading == false) {

				Invoke("Disappear", 1.0f);

			}

			gameManager.PlayerAttackCalculation(atk, critRate, lv);
			MasterAudio.PlaySound("Hit_KickPad1");

		}

	}

	public void CharacterBuild (int charaID, bool critMons) {

		spriteRenderer = this.GetComponent<SpriteRenderer>();
		// Starts fully transparent so the fade-in at the end of CharacterBuild is visible.
		spriteRenderer.DOFade(0, 0.0f);
		
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		animator = this.GetComponent<Animator>();

		int uniqueID = gameManager.DecideUniqueID();

		// The species name plus the manager's unique ID becomes the object's name, which is how
		// the monster is told apart from others of its species.
		uniqueName = gameManager.charaDB.monsterdatabase[charaID].charaName + uniqueID;
		this.gameObject.name = uniqueName;

		lv = gameManager.charaDB.monsterdatabase[charaID].charaLV;
		atk = gameManager.charaDB.monsterdatabase[charaID].charaATK;
		critRate = 3 + gameManager.charaDB.boostCritChance;
		damageDelay = gameManager.charaDB.monsterdatabase[charaID].charaATKDelay;

		isEnchant = false;
		isWarCried = false;
		isDisappearing = false;

		// Keeps every monster's attack at least 1, even if the database gives 0.
		if(atk == 0) {

			atk = 1;

		}

		spriteRenderer.DOFade(1.0f, 0.6f);

    }

	public void Disappear () {

		isDisappearing = true;
		MasterAudio.PlaySound("Menu_Backup02");
		// Removes this monster's own entry; species monsters stay longer than the others.
		gameManager.monsterList.RemoveAll(monster => monster.monsStatus == this);
		// positionID must already index monsterPosList; clearing isActive frees that slot for
		// another monster.
		gameManager.monsterPosList[positionID].isActive = false;
		this.gameObject.transform.DOScaleY(1.5f, 0.5f);
		Destroy(this.gameObject, 0.6f);

	}

}
