/*
 * Runs the final boss's scripted appearance as a chain of DOTween completion callbacks. Start
 * caches the GameManager, the sprite, the animator and the tagged magic circle, then fades the
 * sprite in. That fade's callback starts SummonBoss, whose circle fade calls CreateBoss to hand an
 * enemy to GameManager, start combat and fade boss and circle out. The SummonN and CreateEnemyN
 * pairs follow the same fade-then-create pattern with fixed stats. The public CheckBossState
 * either ends the fight at once or, on every hundredth stage, plays the ToTheEnd sequence and
 * calls FinalBossDefeated four seconds later.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class FinalBossBehavior : MonoBehaviour {

	private GameManager gameManager;		//GameManagerオブジェクト
	private SpriteRenderer spriteRenderer;	//自身スプライト
	private Animator animator;				//自身アニメーター
	/// <summary>
	/// One shared circle, found by tag in Start; each summon fades it to alpha 1 over 3 s before
	/// creating an enemy and back to 0 afterwards.
	/// </summary>
	private GameObject magicCircle;			//魔法陣オブジェクト
	private int bossState;					//ラスボスの行動パターン


	/// <summary>
	/// The other methods rely on these cached references. FindGameObjectWithTag returns null when
	/// no object carries the tag, so a missing GameManager tag makes the GetComponent call throw
	/// here, while a missing Circle only fails at the first summon.
	/// </summary>
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager>();	
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		animator = gameObject.GetComponent<Animator>();
		magicCircle = GameObject.FindGameObjectWithTag("Circle");
		//フェードイン開始
		spriteRenderer.DOFade (1f, 3f).OnComplete(SummonBoss);
	}
	
	void Update () {
		
	}

	//=======================自身の状態変化判定=============================
	public void CheckBossState()
	{
		//100ステージ目は続ダンジョンへ
		if (gameManager.stageValue % 100 == 0) {
			// Stage 200 leaves remainder 0 and takes this branch, fading the sprite to full
			// opacity over 3 s before ToTheEnd runs; stage 150 falls to the else and ends the
			// fight without the extra sequence.
			spriteRenderer.DOFade (1f, 3f).OnComplete(ToTheEnd);
		}
		//クリア
		else {
			gameManager.FinalBossDefeated ();
		}
	}

	//=======================取り巻きの召喚=============================
	private void Summon1()
	{
		//アニメーション切り替え
		this.animator.SetInteger ("GrimState", 1);
		//効果音
		MasterAudio.PlaySound("Magic_Spell_Summon04");
		//魔法陣フェードイン
		magicCircle.GetComponent<SpriteRenderer> ().DOFade (1f, 3f).OnComplete(CreateEnemy1);
	}
	//=========================取り巻きのキャラ作成=============================
	private void CreateEnemy1()
	{
		// Every stat except speed scales linearly with the stage number: HP = base HP × stage ×
		// 30, so base HP 10 on stage 5 gives 1500. Speed only gets the fixed ×3.
		Enemy enemy = null;	
		int charaID = 148;					//キャラ番号
		string name = string.Empty;			//キャラ名
		int lv = 0;							//レベル
		long hp = 0;						//HP
		long atk = 0;						//攻撃力
		float speed = 0;					//移動スピード
		long gold = 0;						//ドロップ料計算用
		int charaType = 2;					//キャラのタイプ
		int hp_multiplier = 30;				//HP倍率
		int atk_multiplier = 4;				//攻撃倍率
		float speed_multiplier = 3f;			//スピード倍率
		int gold_multiplier = 15;			//料計算用倍率

		//レベル設定
		lv = gameManager.stageValue;
		//=====================敵オブジェクト作成============================
		name = gameManager.charaDB.enemydatabase[charaID].charaName;		//キャラ名
		hp = gameManager.charaDB.enemydatabase [charaID].charaHP * lv * hp_multiplier;				//HP算出
		atk = gameManager.charaDB.enemydatabase[charaID].charaATK * lv * atk_multiplier;	//攻撃力算出
		speed = gameManager.charaDB.enemydatabase [charaID].charaSpeed * speed_multiplier;		//スピード
		gold = gameManager.charaDB.enemydatabase[charaID].charaGold * lv *  gold_multiplier;//料

		//仮作成
		enemy = new Enemy(charaID, name, lv , hp, atk, speed, gold);
		enemy.charaType = charaType;
		//召喚
		gameManager.SummonEnemy(enemy);
		//戦闘開始
		GameManager.onGoing = true;
		//状態変化
		bossState++;
		//自身を消す
		spriteRenderer.DOFade (0f, 1f).SetDelay (2);
		// The sprite waits 2 s and then fades over 1 s, while the circle fades over 3 s, so both
		// reach zero together about 3 s after the enemy appears.
		magicCircle.GetComponent<SpriteRenderer> ().DOFade (0f, 3f);
		//アニメーション切り替え
		this.animator.SetInteger ("GrimState", 2);
	}

	//=======================取り巻きの召喚2=============================
	private void Summon2()
	{
		//アニメーション切り替え
		this.animator.SetInteger ("GrimState", 1);
		//効果音
		MasterAudio.PlaySound("Magic_Spell_Summon04");
		//魔法陣フェードイン
		magicCircle.GetComponent<SpriteRenderer> ().DOFade (1f, 3f).OnComplete(CreateEnemy2);
	}
	//=========================取り巻きのキャラ作成2=============================
	private void CreateEnemy2()
	{
		// Same recipe as CreateEnemy1 with a different base row and heavier multipliers: base HP
		// 10 on stage 5 gives 10 × 5 × 40 = 2000.
		Enemy enemy = null;	
		int charaID = 149;					//キャラ番号
		string name = string.Empty;			//キャラ名
		int lv = 0;							//レベル
		long hp = 0;						//HP
		long atk = 0;						//攻撃力
		float speed = 0;					//移動スピード
		long gold = 0;						//ドロップ料計算用
		int charaType = 2;					//キャラのタイプ
		int hp_multiplier = 40;				//HP倍率
		int atk_multiplier = 5;				//攻撃倍率
		float speed_multiplier = 3f;			//スピード倍率
		int gold_multiplier = 20;			//料計算用倍率

		//レベル設定
		lv = gameManager.stageValue;
		//=====================敵オブジェクト作成============================
		name = gameManager.charaDB.enemydatabase[charaID].charaName;		//キャラ名
		hp = gameManager.charaDB.enemydatabase [charaID].charaHP * lv * hp_multiplier;				//HP算出
		atk = gameManager.charaDB.enemydatabase[charaID].charaATK * lv * atk_multiplier;	//攻撃力算出
		speed = gameManager.charaDB.enemydatabase [charaID].charaSpeed * speed_multiplier;		//スピード
		gold = gameManager.charaDB.enemydatabase[charaID].charaGold * lv *  gold_multiplier;//料

		//仮作成
		enemy = new Enemy(charaID, name, lv , hp, atk, speed, gold);
		enemy.charaType = charaType;
		//召喚
		gameManager.SummonEnemy(enemy);
		//戦闘開始
		GameManager.onGoing = true;
		//状態変化
		bossState++;
		//自身を消す
		spriteRenderer.DOFade (0f, 1f).SetDelay (2);
		magicCircle.GetComponent<SpriteRenderer> ().DOFade (0f, 3f);
		//アニメーション切り替え
		this.animator.SetInteger ("GrimState", 2);
	}

	//=======================取り巻きの召喚3=============================
	private void Summon3()
	{
		//アニメーション切り替え
		this.animator.SetInteger ("GrimState", 1);
		//効果音
		MasterAudio.PlaySound("Magic_Spell_Summon04");
		//魔法陣フェードイン
		magicCircle.GetComponent<SpriteRenderer> ().DOFade (1f, 3f).OnComplete(CreateEnemy3);
	}
	//=========================取り巻きのキャラ作成3=============================
	private void CreateEnemy3()
	{
		Enemy enemy = null;	
		int charaID = 150;					//キャラ番号
		string name = string.Empty;			//キャラ名
		int lv = 0;							//レベル
		long hp = 0;						//HP
		long atk = 0;						//攻撃力
		float speed = 0;					//移動スピード
		long gold = 0;						//ドロップ料計算用
		// Unlike the other two summons, this one is created with type 3, and its HP multiplier of
		// 50 turns base HP 10 on stage 5 into 2500.
		int charaType = 3;					//キャラのタイプ
		int hp_multiplier = 50;				//HP倍率
		int atk_multiplier = 6;				//攻撃倍率
		float speed_multiplier = 3f;			//スピード倍率
		int gold_multiplier = 25;			//料計算用倍率

		//レベル設定
		lv = gameManager.stageValue;
		//=====================敵オブジェクト作成============================
		name = gameManager.charaDB.enemydatabase[charaID].charaName;		//キャラ名
		hp = gameManager.charaDB.enemydatabase [charaID].charaHP * lv * hp_multiplier;				//HP算出
		atk = gameManager.charaDB.enemydatabase[charaID].charaATK * lv * atk_multiplier;	//攻撃力算出
		speed = gameManager.charaDB.enemydatabase [charaID].charaSpeed * speed_multiplier;		//スピード
		gold = gameManager.charaDB.enemydatabase[charaID].charaGold * lv *  gold_multiplier;//料

		//仮作成
		enemy = new Enemy(charaID, name, lv , hp, atk, speed, gold);
		enemy.charaType = charaType;
		//召喚
		gameManager.SummonEnemy(enemy);
		//戦闘開始
		GameManager.onGoing = true;
		//状態変化
		bossState++;
		//自身を消す
		spriteRenderer.DOFade (0f, 1f).SetDelay (2);
		magicCircle.GetComponent<SpriteRenderer> ().DOFade (0f, 3f);
		//アニメーション切り替え
		this.animator.SetInteger ("GrimState", 2);
	}

	//===========================ラストダンジョンへ===========================
	private void ToTheEnd()
	{
		//アニメーション切り替え
		this.animator.SetInteger ("GrimState", 3);
		//効果音1
		MasterAudio.PlaySound("Book_Drop_Carpet02", 1f, null, 1.4f, null, false, false);	
		//効果音2
		MasterAudio.PlaySound("Book_Drop_Carpet01", 1f, null, 1.8f, null, false, false);	
		// Invoke finds Ending by its string name, so renaming that method breaks the delayed
		// ending without a compile error.
		Invoke ("Ending", 4.0f);
	}
	//エンディング
	private void Ending()
	{
		//自身を消す
		spriteRenderer.DOFade (0f, 1f);
		//最終ボスとの戦闘を終了する
		gameManager.FinalBossDefeated ();
	}

	//中BOSS召喚
	private void SummonBoss()
	{
		//アニメーション切り替え
		this.animator.SetInteger ("GrimState", 1);
		//効果音
		MasterAudio.PlaySound("Magic_Spell_Summon04");
		//魔法陣フェードイン
		magicCircle.GetComponent<SpriteRenderer> ().DOFade (1f, 3f).OnComplete(CreateBoss);
	}

	/// <summary>
	/// Unlike the CreateEnemyN methods, this one computes no stats itself: DecideEnemyID receives
	/// the stage and 10 and returns the enemy. It also calls AllButtonGuardOff before the fades.
	/// </summary>
	private void CreateBoss()
	{
		Enemy enemy = null;
		
		//MIDDLE BOSS召喚
		enemy = gameManager.charaDB.DecideEnemyID (gameManager.stageValue, 10);
		//召喚
		gameManager.SummonEnemy(enemy);
		//戦闘開始
		GameManager.onGoing = true;
		//スキルボタン停止
		gameManager.uiManager.AllButtonGuardOff();
		//自身を消す
		spriteRenderer.DOFade (0f, 1f).SetDelay (2);
		magicCircle.GetComponent<SpriteRenderer> ().DOFade (0f, 3f);
		//アニメーション切り替え
		this.animator.SetInteger ("GrimState", 2);
	}
		
}
