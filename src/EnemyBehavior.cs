using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class Enemy {

	public int charaID;
	public string charaName;
	public int charaLV;
	public long charaHP;
	public long charaATK;
	public float charaSpeed;
	public long charaGold;
	// 1 to 3 for bosses, -1 for the treasure chest, 0 otherwise; set after construction.
	public int charaType;

	public Enemy (int id, string name, int lv, long hp, long atk, float speed, long gold) {

		charaID = id;
		charaName = name;
		charaLV = lv;
		charaHP = hp;
		charaATK = atk;
		charaSpeed = speed;
		charaGold = gold;

	}

}

/// <summary>
/// An enemy on the field. It strikes the summoner every charaSpeed seconds, takes poison each
/// second, shows what hit it, and dies or leaves.
/// </summary>
public class EnemyBehavior : MonoBehaviour {

	private GameManager gameManager;
	private SpriteRenderer spriteRenderer;
	private Animator animator;

	[SerializeField] private GameObject canvasObj;

	private int charaID;
	public string charaName;
	private int charaLV;
	private long charaATK;
	private float charaSpeed;
	public long charaGold;
	private int charaType;

	private float accuracy = 100f;
	private float attackTimer;
	private float stunTimer;
	private float poisonTimer;
	private float poisonCap = 1.0f;

	public bool isDisappearing;
	public bool isBlind;
	public bool isPoison;
	public bool isCharm;
	public int poisonDamage;

	private float hight = 40f;

	private void Update () {

		if(GameManager.onGoing == true && isDisappearing == false) {

			// A stun holds the attack timer until it wears off.
			if(stunTimer > 0) {

				stunTimer -= Time.deltaTime;

			} else {

				attackTimer += Time.deltaTime;

				if(attackTimer >= charaSpeed) {

					Attack();
					attackTimer = 0.0f;

				}

			}

			if(isPoison == true) {

				poisonTimer += Time.deltaTime;

				if(poisonTimer >= poisonCap) {

					poisonTimer = 0.0f;
					ShowText(gameManager.damageTextObjPoisonValue).GetComponent<FloatingText>().DisplayText(gameManager.FormatNumber(poisonDamage), hight);
					gameManager.PoisonCalculation(poisonDamage);

				}

			}

		}

	}

	private void Attack () {

		animator.SetTrigger("AttackTrig");
		gameManager.EnemyAttackCalculation(charaATK, accuracy, charaLV);

	}

	public void CharacterBuild (Enemy enemy) {

		spriteRenderer = this.GetComponent<SpriteRenderer>();
		// Starts fully transparent and fades in, as the monsters do.
		spriteRenderer.DOFade(0, 0.0f);

		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		animator = this.GetComponent<Animator>();

		charaID = enemy.charaID;
		charaName = enemy.charaName + gameManager.DecideUniqueIDEnemy();
		this.gameObject.name = charaName;

		charaLV = enemy.charaLV;
		charaATK = enemy.charaATK;
		charaSpeed = enemy.charaSpeed;
		charaGold = enemy.charaGold;
		charaType = enemy.charaType;

		// The evil egg and the golem come with their followers.
		if(charaID == 123) {

			gameManager.SummonEvilEggMonsters();

		} else if(charaID == 127) {

			gameManager.SummonGolemMonsters();

		}

		spriteRenderer.DOFade(1.0f, 0.6f);

	}

	// Each point of blind takes one point off the hit roll's 0 to 100 range.
	public void Blinded (int value) {

		accuracy -= value;

	}

	public void Charmed (int value) {

		charaATK = charaATK * (100 - value) / 100;

	}

	public void Cursed (int value) {

		charaSpeed = charaSpeed * (100 + value) / 100;

	}

	public void Stuned (float value) {

		stunTimer = value;

	}

	public void Damaged (long damage, bool isCrit) {

		GameObject textPrefab = isCrit ? gameManager.critDamageText : gameManager.damageTextObj;
		ShowText(textPrefab).GetComponent<FloatingText>().DisplayText(gameManager.FormatNumber(damage), hight);

	}

	public void ShowObtainedGoldText (string text) {

		ShowText(gameManager.goldTextObj).GetComponent<FloatingText>().DisplayObtainedGold(text, hight);

	}

	public void ShowDamageTextBlind () {

		ShowText(gameManager.damageTextObjBlind).GetComponent<FloatingText>().DisplayStatusEffect(hight);

	}

	public void ShowDamageTextPoison () {

		ShowText(gameManager.damageTextObjPoison).GetComponent<FloatingText>().DisplayStatusEffect(hight);

	}

	public void ShowDamageTextCharm () {

		ShowText(gameManager.damageTextObjCharm).GetComponent<FloatingText>().DisplayStatusEffect(hight);

	}

	public void ShowDamageTextStun () {

		ShowText(gameManager.damageTextObjStun).GetComponent<FloatingText>().DisplayStatusEffect(hight);

	}

	public void ShowDamageTextCurse () {

		ShowText(gameManager.damageTextObjCurse).GetComponent<FloatingText>().DisplayStatusEffect(hight);

	}

	private GameObject ShowText (GameObject textPrefab) {

		GameObject textObj = Instantiate(textPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

		textObj.transform.SetParent(canvasObj.transform);
		textObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		textObj.transform.localScale = new Vector3(1f, 1f, 1f);

		return textObj;

	}

	/// <summary>
	/// Counts the kill for SaveStats, a boss's also as a boss kill, and takes a boss's followers
	/// along.
	/// </summary>
	public void Dead () {

		gameManager.totalenemieskilled++;

		if(charaType >= 1 && charaType <= 3) {

			gameManager.totalbosseskilled++;

		}

		if(charaID == 123 || charaID == 127) {

			gameManager.DestroyFollowers();

		}

		animator.SetTrigger("DeadTrig");
		Disappear();

	}

	// Sent away by the boss button: it leaves without a reward.
	public void EnterBOSS () {

		Disappear();

	}

	private void Disappear () {

		isDisappearing = true;
		spriteRenderer.DOFade(0, 1.0f);
		// Destroyed once its fade and the texts on its canvas are over.
		Destroy(this.gameObject, 1.2f);

	}

}
