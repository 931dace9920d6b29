/*
 * Checks the summoner's six skills, each unlocked through SummonerSKILL prefs or bought with gold.
 * The checks cover when each skill can be pressed, what it changes while it lasts, and that the
 * change ends afterwards. Hit measures one player attack on the front enemy.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests : Play {

	/// <summary>
	/// Returns the HP the front enemy loses to one PlayerAttackCalculation; a crit of -1 rules out
	/// a critical hit.
	/// </summary>
	static long Hit (long atk, float crit) {
		long hp = Game.enemyList[0].charaHP;
		Game.PlayerAttackCalculation(atk, crit, 1);
		return hp - Game.enemyList[0].charaHP;
	}

	static void UnlockSkills () {
		for (int i = 1; i <= 6; i++) {
			PlayerPrefs.SetInt("SummonerSKILL" + i, 1);
		}
		// The hunter, wizard and assasin stay locked.
		for (int i = 1; i <= 3; i++) {
			PlayerPrefs.SetInt("HERO" + i, 1);
		}
	}

	[Fact]
	public void ASkillWaitsForItsCooldownAndAtkBoostEndsAfterItsDuration () {
		PlayerPrefs.SetString("Gold", "101000");
		Launch();
		Sturdy();
		Click("SkillUnlock1");
		Click("SkillUp1");
		Assert.Equal("Lv.2  ATK Boost  100.00 K G", TextOf("SkillRow1"));
		Assert.Equal("Skill1 can't be pressed: not affordable or not ready.", Click("Skill1"));
		// A skill just unlocked starts on its 20 s cooldown.
		Assert.Equal("20", TextOf("Skill1Timer"));
		Wait(20f);
		Assert.Equal("Ready", TextOf("Skill1Timer"));
		Click("Skill1");
		Assert.Equal("20", TextOf("Skill1Timer"));
		// Under ATK Boost a 100 ATK hit lands at about 120; once the boost has run 20 s, it is
		// back near 100.
		Assert.InRange(Hit(100, -1f), 114, 126);
		Wait(20.2f);
		Assert.InRange(Hit(100, -1f), 95, 105);
	}

	[Fact]
	public void SpeedSpellSummonsEveryFifthOfASecondAndGoldRushRaisesKillGold () {
		UnlockSkills();
		Launch();
		Click("RefreshSkills");
		Click("Skill3");
		Game.enemyList[0].charaHP = 1;
		Hit(10, -1f);
		// With Gold Rush on, a kill pays about 20 instead of the 9 to 11 that BattleTests expects.
		Assert.InRange(Game.gold, 19, 21);
		Click("Skill2");
		Click("Summon");
		Wait(1f);
		// At one summon every fifth of a second, one second gives five or six monsters.
		Assert.InRange(Monsters().Length, 5, 6);
		Wait(2.5f);
		int count = Monsters().Length;
		Wait(2f);
		// After the spell, two seconds add one or two monsters, the usual one a second.
		Assert.InRange(Monsters().Length - count, 1, 2);
	}

	[Fact]
	public void CriticalBoostParadeAndHeroBoostLastTheirDuration () {
		UnlockSkills();
		Launch();
		Sturdy();
		Click("RefreshSkills");
		Click("Skill4");
		// Under Critical Boost, at least 5 of 20 hits must reach 190 or more; after it ends, at
		// most 2 may.
		Assert.True(Enumerable.Range(0, 20).Count(each => Hit(100, 0f) >= 190) >= 5);
		MonsterStatus imp = SummonUntil("Imp");
		Click("Skill5");
		// Printed captures console output, so an exception the engine reports would show up here.
		Assert.DoesNotContain("Exception", Printed(() => Click("Skill6")));
		// Hero Boost halves the warrior's moveTimerCap from 7 to 3.5, and doubles the healer's
		// animation speed.
		Assert.Equal(3.5f, Find("Warrior").GetComponent<HeroBehavior>().moveTimerCap);
		Assert.Equal(2f, Find("Healer").GetComponent<Animator>().speed);
		Wait(9.5f);
		Assert.Equal(3, imp.attackCount);
		Assert.False(imp.isDisappearing);
		Assert.True(GameManager.monsterParading);
		Assert.DoesNotContain("Exception", Printed(() => Wait(6.5f)));
		Assert.False(GameManager.monsterParading);
		Assert.Equal(7f, Find("Warrior").GetComponent<HeroBehavior>().moveTimerCap);
		Assert.True(Enumerable.Range(0, 20).Count(each => Hit(100, 0f) >= 190) <= 2);
	}

	[Fact]
	public void RegenerationHealsEveryTwoSecondsTenTimes () {
		Launch();
		Game.summonerCurrentHP = 5;
		Game.SummonerSkill1RegenerationStart();
		Wait(2.1f);
		Assert.Equal(6, Game.summonerCurrentHP);
		Wait(22f);
		// Ten heals of 1 HP every 2 s take 5 HP to 15, and no higher.
		Assert.Equal(15, Game.summonerCurrentHP);
	}

}
