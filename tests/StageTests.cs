/*
 * Checks the special boss waves, which EnterBossWave opens for the chosen stage: the final boss's
 * mid boss, the egg and its followers, and the ending on stage 100.
 */
using UnityEngine;
using Xunit;

public class StageTests : Play {

	[Fact]
	public void TheFinalBossSummonsTheMidBossWhoseDefeatOpensTheNextStage () {
		EnterBossWave(5);
		// While the final boss is on stage, Summon is guarded; once the griffin has come, it can
		// be pressed again.
		Assert.Equal("Summon can't be pressed: guarded.", Click("Summon"));
		Assert.Contains(Engine.Objects(), each => each.name == "FinalBoss(Clone)");
		Wait(6.5f);
		Assert.StartsWith("Griffin", Game.enemyList[0].charaName);
		Assert.True(Pressable("Summon"));
		Game.PlayerAttackCalculation(1000000000L, -1f, 1);
		Assert.Equal("Stage 6 - Wave 1", TextOf("StageText"));
		// Killing the griffin counts as one boss killed and opens stage 6.
		Assert.Equal(1, Game.totalbosseskilled);
		Wait(1.5f);
		Assert.DoesNotContain(Engine.Objects(), each => each.name == "FinalBoss(Clone)");
	}

	[Fact]
	public void TheEvilEggComesWithItsFollowersAndTakesThemAlong () {
		EnterBossWave(15);
		Wait(6.5f);
		Assert.StartsWith("EvelEgg", Game.enemyList[0].charaName);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Followers").Length);
		Game.PlayerAttackCalculation(1000000000L, -1f, 1);
		Wait(0.1f);
		// Killing the egg removes every object tagged Followers within 0.1 s.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Followers"));
		Assert.Equal("Stage 16 - Wave 1", TextOf("StageText"));
	}

	[Fact]
	public void TheHundredthStagePlaysTheEndingFirst () {
		EnterBossWave(100);
		Wait(6.5f);
		Assert.StartsWith("Shadow", Game.enemyList[0].charaName);
		Game.enemyList[0].charaHP = 1;
		Game.PlayerAttackCalculation(1, -1f, 1);
		Wait(6f);
		// The ending stops the game; the next hit still leaves stage 100, and stage 101 comes 2 s
		// later.
		Assert.False(GameManager.onGoing);
		Game.PlayerAttackCalculation(1, -1f, 1);
		Assert.Equal("Stage 100 - Wave 10", TextOf("StageText"));
		Wait(2f);
		Assert.Equal("Stage 101 - Wave 1", TextOf("StageText"));
		Assert.True(GameManager.onGoing);
	}

}
