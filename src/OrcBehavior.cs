/*
 * Orc AI using the MonsterStatus on the same object. While the game runs it leaves after 18
 * seconds unless a parade is on. Every 4 seconds, if any enemy exists, it acts: first a one-time
 * crit buff, then a repeating pattern of two delayed attacks followed by a war cry.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class OrcBehavior : MonoBehaviour {

	private MonsterStatus monsterStatus;

	public string targetName;

	public float appearanceTimer;
	public float attackTimer;
	private float appearanceCap = 18.0f;
	private float attackCap = 4.0f;

	public bool skill1Flag = true;
	public bool skill2Flag;
	private int skill2Count;

	public int boostedATK;

	private void Start () {

		monsterStatus = this.gameObject.GetComponent<MonsterStatus>();

		skill1Flag = true;
		skill2Flag = false;

		boostedATK = 0;

    }

	private void Update () {

		if(GameManager.onGoing == true) {

			appearanceTimer += Time.deltaTime;

			if(appearanceTimer >= appearanceCap) {

				if(GameManager.monsterParading == true) {

					// Rewinds by attackCap, so the 18-second check repeats every 4 seconds during
					// a parade.
					appearanceTimer -= attackCap;

				} else {

					DisappearMonster();
					appearanceTimer = 0.0f;

				}

			}

			attackTimer += Time.deltaTime;

			if (attackTimer >= attackCap) {

				DecideTarget();
				attackTimer = 0.0f;

			}

		}
		
	}

	private void DecideTarget () {

		if(monsterStatus.gameManager.enemyList.Count == 0) {

			targetName = string.Empty;
			return;

		}

		DecideMove();

    }

	private void DecideMove () {

		if(skill1Flag == true) {

			Skill1();

		} else if(skill1Flag == false && skill2Flag == true) {

			Skill2();

		} else {

			monsterStatus.animator.SetTrigger("AttackTrig");
			Invoke("Attack", 0.5f);

		}

	}

	private void Attack () {

		// boostedATK starts at 0 in Start and is added flat on top of base and enchanted attack.
		long orcAttack = monsterStatus.atk + monsterStatus.enchantedATK + boostedATK;

		monsterStatus.gameManager.PlayerAttackCalculation(orcAttack, monsterStatus.critRate, monsterStatus.lv);

		skill2Count++;

		// Counted when the delayed hit lands. Every second hit sets the war cry for the next turn
		// and resets the count.
		if(skill2Count >= 2) {

			skill2Flag = true;
			skill2Count = 0;

		}

		MasterAudio.PlaySound("Hit_SwordStabEarth_Rumble1");

	}

	private void Skill1 () {

		skill1Flag = false;
		monsterStatus.animator.SetTrigger("Skill1Trig");
		// Raises the crit rate stored on MonsterStatus itself, so the attacks MonsterStatus makes
		// on its own timer use the raised rate as well.
		monsterStatus.critRate = monsterStatus.critRate + monsterStatus.skill1Value;
		MasterAudio.PlaySound("Pickup_Misc10");

	}

	private void Skill2 () {

		skill2Flag = false;
		monsterStatus.animator.SetTrigger("Skill2Trig");
		monsterStatus.gameManager.PlayerSkillWarCry(monsterStatus.skill2Value);
		MasterAudio.PlaySound("Smash_MagicGlassBreak4");

	}

	private void DisappearMonster () {

		monsterStatus.Disappear();

	}

}
