/*
 * Checks the battle loop from launch to game over. Each test may seed PlayerPrefs, then builds the
 * Main scene with Launch. It drives the scene with Click, Wait and direct GameManager calls, and
 * reads results back from scene texts, GameManager fields and the saved prefs. Play's constructor
 * clears the prefs and seeds Random with 7, so each test starts from the same state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Play {

	[Fact]
	public void AFreshStartShowsTheFreshValuesAndOneEnemy () {
		Launch();
		Assert.Equal("0", TextOf("GoldText"));
		Assert.Equal("0", TextOf("GemText"));
		Assert.Equal("Stage 1 - Wave 1", TextOf("StageText"));
		Assert.Equal("20 / 20", TextOf("HPText"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Equal("Lv.1  HP 20  50 G", TextOf("SummonerHPRow"));
		Assert.Equal("Lv.1  Imp ATK 10  50 G", TextOf("MonsterRow1"));
		// Pressable goes through Click, so this really tries the purchase; with 0 gold against the
		// 50 G on MonsterRow1 it must be refused.
		Assert.False(Pressable("MonsterATK1"));
		Assert.Equal("3 Gems", TextOf("Boost1Gem"));
		Assert.True(Find("BGMManager").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void SummoningCallsAMonsterASecondWhileTheOtherButtonsAreGuarded () {
		Launch();
		Click("Summon");
		// Click returns the refusal reason as text, so the test can tell a guarded button from a
		// hidden one.
		Assert.Equal("SummonerHP can't be pressed: guarded.", Click("SummonerHP"));
		Assert.Equal("Summon can't be pressed: hidden.", Click("Summon"));
		Wait(3f);
		// Three seconds at one summon a second gives the three monsters counted here.
		Assert.Equal(3, Monsters().Length);
		Assert.Contains(Engine.Objects(), each => each.name == "SmokeS(Clone)");
		Click("SummonStop");
		// After SummonStop, two more seconds must add no monster.
		Wait(2f);
		Assert.Equal(3, Monsters().Length);
		Assert.True(Pressable("Grimoire"));
	}

	[Fact]
	public void AMonsterWithoutASpeciesScriptLeavesAfterThreeAttacks () {
		Launch();
		// The front enemy must outlive the imp's attacks, or a wave change would disturb the
		// count.
		Sturdy();
		MonsterStatus imp = SummonUntil("Imp");
		Wait(8f);
		Assert.Equal(3, imp.attackCount);
		Assert.False(imp.isDisappearing);
		// At 8 s the imp has made its three attacks but is not yet leaving; by 9.5 s it is gone
		// from both the scene and monsterList.
		Wait(1.5f);
		Assert.Empty(Monsters());
		Assert.Empty(Game.monsterList);
	}

	[Fact]
	public void AKillPaysGoldAndBringsTheNextWaveOrAChest () {
		Launch();
		// With 1 HP the enemy dies at the imp's first hit, and the raised chestFlag makes the next
		// wave a chest.
		Game.enemyList[0].charaHP = 1;
		Game.chestFlag = true;
		SummonUntil("Imp");
		Wait(3f);
		Assert.Equal(2, Game.currentWave);
		Assert.InRange(Game.gold, 9, 11);
		Assert.Equal(Game.gold.ToString(), TextOf("GoldText"));
		Assert.Equal(Game.gold.ToString(), PlayerPrefs.GetString("Gold"));
		Assert.Equal(2, PlayerPrefs.GetInt("WAVE"));
		Assert.StartsWith("TreasureChest", Game.enemyList[0].charaName);
		Assert.Equal(3 * 100, Game.enemyList[0].charaHP);
	}

	[Fact]
	public void WaveTenHoldsABossWhoseDefeatOpensTheNextStage () {
		PlayerPrefs.SetInt("STAGE", 2);
		PlayerPrefs.SetInt("WAVE", 9);
		Launch();
		// From a saved wave 9, this kill moves on to wave 10, the boss wave.
		Game.PlayerAttackCalculation(1000000, -1, 1);
		Assert.Contains(Texts(), each => each.StartsWith("+"));
		Assert.Equal("Stage 2 - Wave 10", TextOf("StageText"));
		Assert.Equal(2120, Game.enemyList[0].charaHP);
		Wait(4.2f);
		// Within 4.2 s the boss must have hit the summoner at least once, below the full 20.
		Assert.True(Game.summonerCurrentHP < 20);
		Game.PlayerAttackCalculation(1000000, -1, 1);
		Assert.Equal("Stage 3 - Wave 1", TextOf("StageText"));
		Assert.Equal(3, PlayerPrefs.GetInt("STAGE"));
		Assert.Equal(1, PlayerPrefs.GetInt("WAVE"));
		Assert.Equal(3, PlayerPrefs.GetInt("HIGHESTSTAGE"));
	}

	[Fact]
	public void ABossHitsTheSummonerUntilTheGameOverPanelShowsAndContinuePays () {
		PlayerPrefs.SetInt("STAGE", 4);
		PlayerPrefs.SetInt("WAVE", 10);
		PlayerPrefs.SetString("Gold", "5000");
		Launch();
		// A saved wave 10 comes back as wave 9 with the Boss button, as EnterBossWave relies on.
		Assert.Equal("Stage 4 - Wave 9", TextOf("StageText"));
		Click("Boss");
		Assert.False(Find("Boss").activeSelf);
		Assert.Equal("Stage 4 - Wave 10", TextOf("StageText"));
		Wait(30f);
		Assert.True(Find("GameOverPanel").activeSelf);
		Assert.False(GameManager.onGoing);
		Assert.Equal("0 / 20", TextOf("HPText"));
		Assert.Equal("4.10 K", TextOf("ContinueGold"));
		Assert.Equal(0, PlayerPrefs.GetInt("LEVELING"));
		Assert.True(PlayerPrefs.GetFloat("MERCHANT") > 15f);
		Click("Continue");
		// Continue costs the 4.10 K shown: 5000 - 4100 = 900 gold left.
		Assert.Equal(900, Game.gold);
		Assert.Equal("20 / 20", TextOf("HPText"));
		Assert.True(GameManager.onGoing);
		Assert.False(Find("GameOverPanel").activeSelf);
		// A second launch after continuing again starts on wave 9 with the Boss button showing.
		Launch();
		Assert.Equal("Stage 4 - Wave 9", TextOf("StageText"));
		Assert.True(Find("Boss").activeSelf);
	}

	[Fact]
	public void ContinueCantBePressedWithoutItsGold () {
		PlayerPrefs.SetString("Gold", "4200");
		EnterBossWave(4);
		Wait(30f);
		// These two upgrades cost 100 and 50 at level 1, as UpgradeTests checks, so 4200 - 150 =
		// 4050 stays below the 4100 that Continue asks.
		Click("GrimoireATK");
		Click("SummonerHP");
		Assert.Equal("Continue can't be pressed: not affordable or not ready.", Click("Continue"));
		Assert.Empty(Game.summonerList);
	}

	[Fact]
	public void TheKnightsDefBlocksAndABlindedBossMisses () {
		PlayerPrefs.SetInt("HERO1", 1);
		PlayerPrefs.SetInt("HERO2", 1);
		EnterBossWave(4);
		Wait(4.2f);
		Assert.Equal(1, Game.knightDEF);
		Assert.InRange(Game.summonerCurrentHP, 17, 18);
		Assert.True(Find("Knight").GetComponent<Animator>().GetBool("AttackTrig"));
		long hp = Game.summonerCurrentHP;
		// After the blind, the boss's next hit must miss, so the summoner's HP cannot drop.
		Game.PlayerSkillBlind(200);
		Assert.Contains("Blind", Texts());
		Wait(4.2f);
		Assert.True(Game.summonerCurrentHP >= hp);
		Assert.Contains("Miss", Texts());
	}

	[Fact]
	public void CharmCurseAndStunChangeTheEnemysAttacks () {
		EnterBossWave(4);
		Game.PlayerSkillCharm(50);
		Game.PlayerSkillCurse(100);
		Game.PlayerSkillStun(5f);
		Wait(0.4f);
		Assert.Contains("Charm", Texts());
		Assert.Contains("Curse", Texts());
		Assert.Contains("Stun", Texts());
		// Charm, curse and stun keep the summoner at full HP through about 12 s; by 14 s the boss
		// lands a hit again.
		Wait(11.5f);
		Assert.Equal(20, Game.summonerCurrentHP);
		Wait(2f);
		Assert.InRange(Game.summonerCurrentHP, 18, 19);
	}

}
