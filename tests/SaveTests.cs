/*
 * Checks that progress saved in PlayerPrefs comes back on the next Launch, that Reincarnation
 * resets levels, and that the running totals are written at game over.
 */
using UnityEngine;
using Xunit;

public class SaveTests : Play {

	[Fact]
	public void ProgressComesBackAtTheNextStartAndReincarnationResetsLevels () {
		PlayerPrefs.SetString("Gold", "300000");
		PlayerPrefs.SetInt("Gem", 10);
		for (int i = 1; i <= 5; i++) {
			PlayerPrefs.SetInt("HERO" + i, 1);
		}
		PlayerPrefs.SetInt("HERO6", 2);
		PlayerPrefs.SetInt("MONSTER13ATK", 2);
		Launch();
		Click("SummonerHP");
		Click("HeroUp1");
		Click("SkillUnlock1");
		Click("GrimoireUnlock2");
		Click("GrimoireATK");
		// Boost1 costs 3 gems at level 1, so the 10 gems become the 7 read back below.
		Click("Boost1");
		Game.enemyList[0].charaHP = 1;
		// Killing a 1 HP enemy moves on to wave 2, which is saved.
		Game.PlayerAttackCalculation(10, -1f, 1);
		long gold = Game.gold;
		string row = TextOf("MonsterRow2");
		Launch();
		Assert.Equal(row, TextOf("MonsterRow2"));
		Assert.Equal(Game.FormatNumber(gold), TextOf("GoldText"));
		Assert.Equal("7", TextOf("GemText"));
		Assert.Equal("Stage 1 - Wave 2", TextOf("StageText"));
		// SummonerHP at level 2 raises the maximum to 31, as UpgradeTests shows, and the new
		// launch starts at full HP.
		Assert.Equal("31 / 31", TextOf("HPText"));
		Assert.Equal("Lv.2  Healer 2  330 G", TextOf("HeroRow1"));
		Assert.True(Find("Healer").activeSelf);
		Assert.True(Find("Skill1").activeSelf);
		Assert.True(Find("MonsterATK2").activeSelf);
		Assert.Equal("Lv.1", TextOf("Boost1LV"));
		// GrimoireATK 21 after its upgrade, times 1.2 from Boost1 level 1, truncated: (long)25.2 =
		// 25.
		Assert.Equal((long)(21 * 1.2f), DB.grimoireATK);
		Click("Reincarnation");
		Assert.Equal("20 / 20", TextOf("HPText"));
		Assert.Equal("Lv.1  Healer 1  150 G", TextOf("HeroRow1"));
		Assert.StartsWith("Lv.1  Assasin", TextOf("HeroRow6"));
		Assert.StartsWith("Lv.1  Treant", TextOf("MonsterRow13"));
		// Reincarnation resets levels but keeps the unlocked grimoire page.
		Assert.True(Find("MonsterATK2").activeSelf);
	}

	[Fact]
	public void TheTotalsAreSavedAtGameOver () {
		PlayerPrefs.SetInt("STAGE", 4);
		PlayerPrefs.SetInt("WAVE", 9);
		PlayerPrefs.SetInt("TOTALENEMY", 5);
		Launch();
		SummonUntil("Imp");
		Game.PlayerAttackCalculation(1000000000L, -1f, 1);
		Game.PlayerAttackCalculation(1000000000L, -1f, 1);
		long gold = Game.gold;
		Wait(1f);
		Game.EnemyAttackCalculation(1000, 100f, 1);
		// Two kills on top of the saved 5 give 7.
		Assert.Equal(7, PlayerPrefs.GetInt("TOTALENEMY"));
		Assert.Equal(1, PlayerPrefs.GetInt("TOTALBOSS"));
		Assert.Equal(gold.ToString(), PlayerPrefs.GetString("TOTALGOLD"));
		Assert.True(PlayerPrefs.GetInt("TOTALSUMMON") >= 1);
		Assert.True(PlayerPrefs.GetFloat("PLAYTIME") > 1f);
	}

}
