/*
 * Goblin AI that runs on top of the MonsterStatus on the same object. At Start it adds itself to
 * the manager's goblin list. While the game runs it advances two timers. The appearance timer
 * makes the goblin leave after 17 seconds unless a parade is on. The attack timer targets the
 * first enemy every 4 seconds and either blinds it or attacks with a bonus that grows with the
 * number of other goblins listed.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class GoblinBehavior : MonoBehaviour {

	public string targetName;

	private MonsterStatus monsterStatus;

	public float appearanceTimer;
	public float attackTimer;
	private float appearanceCap = 17.0f;
	private float attackCap = 4.0f;

	public float boostedATKValue;

	public bool skill1Flag = true;

	private void Start () {

		monsterStatus = this.gameObject.GetComponent<MonsterStatus>();
		monsterStatus.gameManager.goblinList.Add(monsterStatus.uniqueName);

		// Integer math on the long atk, truncated before it becomes a float: atk 50 gives 250 /
		// 100 = 2, not 2.5.
		boostedATKValue = (monsterStatus.atk * 5) / 100;

    }

	
	private void Update () {

		if(GameManager.onGoing == true) {

			appearanceTimer += Time.deltaTime;

			if(appearanceTimer >= appearanceCap) {

				if(GameManager.monsterParading == true) {

					// During a parade the timer is rewound by attackCap, so the 17-second check
					// repeats about every 4 seconds until the parade ends.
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

		targetName = monsterStatus.gameManager.enemyList[0].charaName;

		DecideMove();

    }

	private void DecideMove () {

		bool blindFlag = monsterStatus.gameManager.enemyList[0].isBlind;

		// Skill1 clears skill1Flag, so once the blind has fired, every later turn in this class is
		// a plain Attack.
		if(skill1Flag == true && blindFlag == false) {

			Skill1();

		} else {

			Attack();

		}

	}

	private void Attack () {

		monsterStatus.animator.SetTrigger("AttackTrig");

		// Counts the other goblins, capped at skill2Value. With 4 goblins listed and skill2Value
		// 2, allyCount is 2, so atk 100 with boostedATKValue 5 hits for 110.
		int allyCount = monsterStatus.gameManager.goblinList.Count - 1;

		if(allyCount > monsterStatus.skill2Value) {

			allyCount = monsterStatus.skill2Value;

		}

		float goblinBonusATK = monsterStatus.atk + monsterStatus.enchantedATK + (boostedATKValue * allyCount);

		monsterStatus.gameManager.PlayerAttackCalculation((int)goblinBonusATK, monsterStatus.critRate, monsterStatus.lv);
		MasterAudio.PlaySound("Hit_KickPad1");

	}

	private void Skill1 () {

		skill1Flag = false;
		monsterStatus.animator.SetTrigger("Skill1Trig");
		monsterStatus.gameManager.PlayerSkillBlind(monsterStatus.skill1Value);
		MasterAudio.PlaySound("Rock_Fall1");

	}

	private void DisappearMonster () {

		monsterStatus.gameManager.DisappearGoblin();
		monsterStatus.Disappear();

	}

}
