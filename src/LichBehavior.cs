/*
 * Lich AI driving the MonsterStatus on the same object. While the game runs it leaves after 17
 * seconds unless a parade is on. Every 5 seconds it acts against the first enemy: it curses once
 * if that enemy is not already cursed. After that it alternates a delayed normal attack with an
 * enchant, because each landed attack sets skill2Flag and each enchant clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class LichBehavior : MonoBehaviour {

	private MonsterStatus monsterStatus;

	[SerializeField] private float appearanceTimer;
	[SerializeField] private float attackTimer;

	private float attackCap = 5.0f;
	private float appearanceCap = 17.0f;

	[SerializeField] private bool skill1Flag = true;
	[SerializeField] private bool skill2Flag;

	private void Start () {

		monsterStatus = this.gameObject.GetComponent<MonsterStatus>();
		// Resets the serialized flags, so values set in the inspector do not survive Start.
		skill1Flag = true;
		skill2Flag = false;
		
    }


	private void Update () {

		if(GameManager.onGoing == true) {

			appearanceTimer += Time.deltaTime;

			if(appearanceTimer >= appearanceCap) {

				if(GameManager.monsterParading == true) {

					// Rewinds by attackCap (5 s), so the 17-second check repeats every 5 seconds
					// for as long as the parade lasts.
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

			return;

		}

		DecideMove();

    }

	private void DecideMove () {

		bool curseFlag = monsterStatus.gameManager.enemyList[0].isCurse;

		if(skill1Flag == true && curseFlag == false) {

			Skill1();

		} else if(skill2Flag == true) {

			Skill2();

		} else {

			monsterStatus.animator.SetTrigger("AttackTrig");
			// The damage lands 0.3 seconds after the animation trigger; skill2Flag is only set
			// once it does.
			Invoke("Attack", 0.3f);

		}

	}

	private void Attack () {

		long lichAttack = monsterStatus.atk + monsterStatus.enchantedATK;

		monsterStatus.gameManager.PlayerAttackCalculation(lichAttack, monsterStatus.critRate, monsterStatus.lv);
		skill2Flag = true;

		MasterAudio.PlaySound("Hit_MetalRodInsert3");

	}

	private void Skill1 () {

		skill1Flag = false;
		monsterStatus.animator.SetTrigger("Skill2Trig");
		monsterStatus.gameManager.PlayerSkillCurse(monsterStatus.skill1Value);
		MasterAudio.PlaySound("Pickup_Magic10");

	}

	private void Skill2 () {

		skill2Flag = false;
		monsterStatus.animator.SetTrigger("Skill1Trig");

		// A percentage of base atk, in integer math: atk 200 with skill2Value 15 gives 30.
		long enchantATK = (monsterStatus.atk * monsterStatus.skill2Value) / 100;
		monsterStatus.gameManager.PlayerSkillEnchant((int)enchantATK);
		MasterAudio.PlaySound("Pickup_Magic03");

	}

	private void DisappearMonster () {

		monsterStatus.Disappear();

	}

}
