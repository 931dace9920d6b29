/*
 * Checks the upgrade buttons against gold and gems. The checks cover which buttons can be pressed,
 * the prices shown, the values bought, and the order in which heroes and grimoire pages unlock.
 * Most prices and values are read back from the scene's row texts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UpgradeTests : Play {

	[Fact]
	public void UpgradeButtonsFollowTheBalance () {
		PlayerPrefs.SetString("Gold", "49");
		PlayerPrefs.SetInt("Gem", 2);
		Launch();
		// 49 gold is one below the 50 G price, and 2 gems one below Boost1's 3.
		Assert.Equal("SummonerHP can't be pressed: not affordable or not ready.", Click("SummonerHP"));
		Assert.Equal("Boost1 can't be pressed: not affordable or not ready.", Click("Boost1"));
		Game.GetGold(1);
		Game.GetGem(1);
		Assert.True(Pressable("SummonerHP"));
		// One more gold makes 50, and the purchase spends all of it, so GrimoireATK cannot follow.
		Assert.Equal(0, Game.gold);
		Assert.False(Pressable("GrimoireATK"));
		Assert.True(Pressable("Boost1"));
		Assert.Equal(0, Game.gem);
	}

	[Fact]
	public void UpgradesRaiseTheirValuesAtTheFormulasPrices () {
		PlayerPrefs.SetString("Gold", "100000");
		Launch();
		Game.summonerCurrentHP = 15;
		Click("SummonerHP");
		// The maximum goes from 20 to 31 and current HP rises by the same 11: 15 + 11 = 26.
		Assert.Equal("26 / 31", TextOf("HPText"));
		Assert.Equal("Lv.2  HP 31  110 G", TextOf("SummonerHPRow"));
		Click("GrimoireATK");
		Assert.Equal(21, DB.grimoireATK);
		// The fourteenth monster's ATK is 21 * 3.4 = 71.4, truncated to 71.
		Assert.Equal((long)(21 * 3.4f), DB.monsterdatabase[13].charaATK);
		Assert.Equal("Lv.1  Imp ATK 21  50 G", TextOf("MonsterRow1"));
		Click("MonsterATK1");
		Assert.Equal("Lv.2  Imp ATK 21  105 G", TextOf("MonsterRow1"));
		// SummonerHP 50, GrimoireATK 100 and MonsterATK1 50 leave 100000 - 200 = 99800.
		Assert.Equal(100000 - 50 - 100 - 50, Game.gold);
		Game.GetGem(5);
		Click("Boost7");
		// Boost7 lowers the shown SummonerHP price from 110 to 104.
		Assert.Equal("Lv.2  HP 31  104 G", TextOf("SummonerHPRow"));
	}

	[Fact]
	public void HeroesAndMonstersUnlockInOrder () {
		PlayerPrefs.SetString("Gold", "300000");
		Launch();
		Assert.Equal("HeroUnlock2 can't be pressed: hidden.", Click("HeroUnlock2"));
		Assert.Equal("GrimoireUnlock3 can't be pressed: hidden.", Click("GrimoireUnlock3"));
		Click("GrimoireUnlock2");
		Assert.True(Find("MonsterATK2").activeSelf);
		Assert.False(Find("GrimoireUnlock2").activeSelf);
		Assert.True(Pressable("GrimoireUnlock3"));
		Assert.Equal(3, DB.grimUnlockState);
		Click("HeroUnlock1");
		Assert.True(Find("HeroUp1").activeSelf);
		Assert.True(Find("HeroUnlock2").activeSelf);
		Assert.Equal("Lv.1  Healer 1  150 G", TextOf("HeroRow1"));
	}

	[Fact]
	public void ABoostsShownPriceIsTheOneCharged () {
		PlayerPrefs.SetInt("Gem", 20);
		Launch();
		Assert.Equal("3 Gems", TextOf("Boost1Gem"));
		Click("Boost1");
		Assert.Equal(17, Game.gem);
		Assert.Equal("6 Gems", TextOf("Boost1Gem"));
		Assert.Equal("Lv.1", TextOf("Boost1LV"));
		// One Boost1 raises GrimoireATK from 10 to 10 * 1.2 = 12, while its price rises by 3 each
		// level.
		Assert.Equal(12, DB.grimoireATK);
		Click("Boost1");
		Assert.Equal(11, Game.gem);
		Assert.Equal("9 Gems", TextOf("Boost1Gem"));
	}

	[Fact]
	public void HeroesHealBlockAndAttackAtTheirSpeed () {
		for (int i = 1; i <= 3; i++) {
			PlayerPrefs.SetInt("HERO" + i, 1);
		}
		PlayerPrefs.SetString("Gold", "1000");
		PlayerPrefs.SetInt("Gem", 3);
		Launch();
		Assert.True(Find("Warrior").activeSelf);
		Assert.False(Find("Hunter").activeSelf);
		Sturdy();
		Game.summonerCurrentHP = 10;
		long hp = Game.enemyList[0].charaHP;
		Wait(7.2f);
		Assert.Equal(10, Game.summonerCurrentHP);
		// By 7.2 s neither the heal nor the warrior's attack has landed.
		Assert.Equal(hp, Game.enemyList[0].charaHP);
		Wait(1f);
		// Within one more second, the healer heals 1 HP and the warrior hits for 66 to 147.
		Assert.Equal(11, Game.summonerCurrentHP);
		Assert.Contains("+1", Texts());
		Assert.InRange(hp - Game.enemyList[0].charaHP, 66, 147);
		Click("HeroUp3");
		Assert.Equal(2, Find("Warrior").GetComponent<HeroBehavior>().lv);
		Assert.Equal(147, Find("Warrior").GetComponent<HeroBehavior>().atkValue);
		Click("Boost2");
		// Boost2 raises the warrior's 147 by 1.2 times, truncated: (long)176.4 = 176.
		Assert.Equal(176, Find("Warrior").GetComponent<HeroBehavior>().atkValue);
	}

}
