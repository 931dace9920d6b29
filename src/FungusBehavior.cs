/*
 * Drives a summoned monster that acts only while GameManager.onGoing is set. Update advances two
 * timers: after 16 s the monster disappears through MonsterStatus unless monsters are parading,
 * and every 3.5 s it picks an action against the first enemy: a one-time poison skill or a normal
 * attack.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class FungusBehavior : MonoBehaviour {

	private MonsterStatus monsterStatus;	//このオブジェクトのMonsterStatus
	public string targetName;				//プレイヤーの標的となった敵の名前
	public float appearanceTimer;			//出現からの経過時間
	public float attackTimer;				//攻撃からの経過時間
	private float appearanceCap = 16f;		//消える時間
	private float attackCap = 3.5f;			//攻撃間隔
	/// <summary>
	/// Cleared by Skill1, so the skill fires once until something sets this back to true.
	/// </summary>
	public bool skill1Flag = true;			//スキル使用判定用フラグ

	// Use this for initialization
	void Start () {
		monsterStatus = gameObject.GetComponent<MonsterStatus> ();
	}
	
	// Update is called once per frame
	void Update () {
		//戦闘中
		if (GameManager.onGoing) {
			//===============消滅判定==================
			//時間経過を足す
			appearanceTimer += Time.deltaTime;
			//上限を超えていたら消滅
			if (appearanceTimer >= appearanceCap) {
				//行進している場合
				if (GameManager.monsterParading) {
					//行進中は消えないでカウントをリセット
					appearanceTimer -= attackCap;
				}
				//通常判定
				else {
					// During a parade the timer is instead cut back by 3.5 s, so the 16 s check
					// fires again about 3.5 s later.
					DisappearMonster ();
					appearanceTimer = 0;
				}
			}

			//===============攻撃判定==================
			//時間経過を足す
			attackTimer += Time.deltaTime;
			//上限を超えていたら攻撃
			if (attackTimer >= attackCap) {
				//攻撃対象選択
				DecideTarget();
				attackTimer = 0;				
			}
		}
	}

	//=================標的決定処理=================
	private void DecideTarget()
	{
		if(monsterStatus.gameManager.enemyList.Count==0)
		{
			targetName = string.Empty;
			return;
		}

		//ダメージ判定へ
		DecideMove();
	}

	//=================行動決定処理=================
	private void DecideMove()
	{
		//活動を決定
		bool targetIsPoison = monsterStatus.gameManager.enemyList [0].isPoison;

		//スキルを一度も使っていなくて対象が毒にかかっていない場合
		if(skill1Flag&&!targetIsPoison)
		{
			// Only the first enemy is checked; while it is poisoned, normal attacks continue and
			// the skill waits.
			Skill1();
		}
		//標準攻撃
		else
		{	
			monsterStatus.animator.SetTrigger("AttackTrig");		//攻撃アニメーション再生
			// Damage lands 0.3 s after the trigger; Invoke uses the name, so renaming Attack
			// breaks this silently.
			Invoke("Attack",0.3f);
		}
	}

	//=================通常攻撃処理=================
	private void Attack()
	{
		//ダメージ算出
		long damage = monsterStatus.atk + monsterStatus.enchantedATK;

		monsterStatus.gameManager.PlayerAttackCalculation(damage, monsterStatus.critRate, monsterStatus.lv);
		//効果音
		MasterAudio.PlaySound("Hit_KickPad3");
	}

	//=================スキル処理=================
	private void Skill1()
	{	
		skill1Flag = false;										//スキルフラグ更新
		monsterStatus.animator.SetTrigger("Skill1Trig");		//攻撃アニメーション再生
		// Atk 200 with skill1Value 50 gives 100; enchantedATK is left out, unlike in Attack.
		float damage = (monsterStatus.atk * monsterStatus.skill1Value) / 100;		//ダメージ計算
		monsterStatus.gameManager.PlayerSkillPoison((int)damage);
		//効果音
		MasterAudio.PlaySound("Steam_Burst01");
	}

	//=================出現から一定時間で自発的に消える=================
	private void DisappearMonster()
	{
		monsterStatus.Disappear();
	}
}
