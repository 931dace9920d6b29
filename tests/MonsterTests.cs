/*
 * Checks each monster species' script. A test unlocks the species through MONSTERnATK prefs and
 * summons until one stands. It then waits until the first attack by subtracting the attackTimer
 * already counted. Private fields and methods are read or called by reflection, through Play.Field
 * or GetMethod.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MonsterTests : Play {

	[Fact]
	public void AGoblinBlindsOnceThenGainsFromTheGoblinsAround () {
		// UnlockMonsters(3) sets MONSTER1ATK to MONSTER3ATK to 1, so the first three species can
		// be summoned.
		UnlockMonsters(3);
		PlayerPrefs.SetInt("GRIMOIRE", 30);
		Launch();
		Sturdy();
		Click("Summon");
		// Frames are stepped one at a time until four goblins are listed; the cap of 1000 ends the
		// loop if they never come.
		for (int i = 0; i < 1000 && Game.goblinList.Count < 4; i++) {
			Commands.Frame();
		}
		Click("SummonStop");
		Assert.Equal(4, Game.goblinList.Count);
		GoblinBehavior goblin = Monsters().Select(each => each.GetComponent<GoblinBehavior>()).First(each => each != null);
		MonsterStatus status = goblin.GetComponent<MonsterStatus>();
		// Waiting 4.3 s less what attackTimer has already counted lands just after this goblin's
		// first attack.
		Wait(4.3f - goblin.attackTimer);
		Assert.False(goblin.skill1Flag);
		Assert.True(Game.enemyList[0].isBlind);
		// While blinded, the enemy's accuracy field reads 80.
		Assert.Equal(80f, Field<float>(Game.enemyList[0].enemyBevaviour, "accuracy"));
		// A critRate of -1 rules out a critical hit, so a hit above 1.05 times ATK can only come
		// from the goblins around; Attack is private and is called by reflection.
		status.critRate = -1;
		long hp = Game.enemyList[0].charaHP;
		typeof(GoblinBehavior).GetMethod("Attack", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(goblin, null);
		long hit = hp - Game.enemyList[0].charaHP;
		Assert.True(hit > status.atk * 1.05f, hit + " for ATK " + status.atk);
		Wait(20f);
		// After 20 s, goblinList must still match the goblins left in the scene, so leavers are
		// removed from the list.
		Assert.Equal(GameObject.FindGameObjectsWithTag("Monster").Count(each => each.GetComponent<GoblinBehavior>() != null), Game.goblinList.Count);
	}

	[Fact]
	public void AFungusPoisonsOnceAndThePoisonTicksThenItStrikes () {
		UnlockMonsters(4);
		Launch();
		Sturdy();
		FungusBehavior fungus = SummonUntil("Fungus").GetComponent<FungusBehavior>();
		Wait(3.8f - fungus.attackTimer);
		Assert.True(Game.enemyList[0].isPoison);
		Assert.Equal(8, Game.enemyList[0].enemyBevaviour.poisonDamage);
		Assert.Contains("Poison", Texts());
		Wait(0.1f);
		long hp = Game.enemyList[0].charaHP;
		Wait(3f);
		// Three seconds of ticks at 8 damage each must take at least 3 * 8 = 24 HP.
		Assert.True(hp - Game.enemyList[0].charaHP >= 3 * 8);
		Assert.Contains("8", Texts());
		Assert.False(fungus.skill1Flag);
		Wait(13f);
		Assert.True(fungus.GetComponent<MonsterStatus>().isDisappearing);
	}

	[Fact]
	public void ALichCursesAttacksThenEnchantsAnAlly () {
		UnlockMonsters(11);
		Launch();
		Sturdy();
		MonsterStatus lich = SummonUntil("Lich");
		LichBehavior behaviour = lich.GetComponent<LichBehavior>();
		Wait(5.3f - Field<float>(behaviour, "attackTimer"));
		Assert.True(Game.enemyList[0].isCurse);
		// The last argument is the number of decimal places compared: 9999 * 1.2 = 11998.8.
		Assert.Equal(9999f * 1.2f, Field<float>(Game.enemyList[0].enemyBevaviour, "charaSpeed"), 1);
		Wait(5.6f);
		Assert.True(Field<bool>(behaviour, "skill2Flag"));
		Wait(5f);
		MonsterStatus enchanted = Game.monsterList.Select(each => each.monsStatus).Single(each => each.isEnchant);
		// atk is a long, so the division truncates: an ATK of 50 would give 50 * 20 / 100 = 10.
		Assert.Equal(lich.atk * 20 / 100, enchanted.enchantedATK);
		Wait(2f);
		Assert.True(lich.isDisappearing);
	}

	[Fact]
	public void AnOrcRaisesItsCritAndWarCriesEveryTwoAttacks () {
		UnlockMonsters(9);
		Launch();
		Sturdy();
		MonsterStatus orc = SummonUntil("Orc");
		OrcBehavior behaviour = orc.GetComponent<OrcBehavior>();
		Wait(4.3f - behaviour.attackTimer);
		// The orc's first attack adds 10 to its base critRate of 3.
		Assert.Equal(3 + 10, orc.critRate);
		Wait(9f);
		Assert.True(behaviour.skill2Flag);
		Wait(3.6f);
		MonsterStatus cried = Game.monsterList.Select(each => each.monsStatus).Single(each => each.isWarCried);
		// The war-cried monster is matched to its database entry by name prefix; its ATK must be
		// that entry's ATK plus 20.
		Assert.Equal(DB.monsterdatabase.First(each => cried.name.StartsWith(each.charaName)).charaATK + 20, cried.atk);
	}

	[Fact]
	public void HarpiesAndLizardmenFightByTheBasicLoop () {
		UnlockMonsters(10);
		Launch();
		Sturdy();
		MonsterStatus lizardman = SummonUntil("Lizardman");
		// The lizardman runs on MonsterStatus alone, so the basic loop must stay enabled.
		Assert.True(lizardman.enabled);
		Wait(9f);
		Assert.Equal(3, lizardman.attackCount);
		Assert.True(lizardman.isDisappearing);
	}

	[Fact]
	public void EnchantAndWarCryMarkTheNewestUnmarkedMonsterAndNobodyOnceAllAre () {
		Launch();
		Sturdy();
		Click("Summon");
		Wait(2f);
		Click("SummonStop");
		// Two seconds of summoning give two monsters, listed in summon order.
		MonsterStatus first = Game.monsterList[0].monsStatus;
		MonsterStatus second = Game.monsterList[1].monsStatus;
		long atk = first.atk;
		// Enchant marks the newest unmarked monster, here the second.
		Game.PlayerSkillEnchant(60);
		Assert.True(second.isEnchant);
		Assert.Equal(60, second.enchantedATK);
		Assert.False(first.isEnchant);
		Game.PlayerSkillEnchant(70);
		// The third Enchant finds every monster marked, so it changes neither value.
		Game.PlayerSkillEnchant(80);
		Assert.Equal(70, first.enchantedATK);
		Assert.Equal(60, second.enchantedATK);
		Game.PlayerSkillWarCry(20);
		Game.PlayerSkillWarCry(20);
		Game.PlayerSkillWarCry(20);
		// Three war cries raise each monster only once: atk + 20, not + 40.
		Assert.Equal(atk + 20, first.atk);
		Assert.Equal(atk + 20, second.atk);
	}

	[Fact]
	public void AMonsterThatLeavesTakesOnlyItsOwnEntry () {
		UnlockMonsters(3);
		Launch();
		Sturdy();
		MonsterStatus goblin = SummonUntil("Goblin");
		Click("Summon");
		// Summoning goes on until the newest monster is not a goblin, so a second monster stands
		// beside the first goblin.
		for (int i = 0; i < 1000 && Game.monsterList.Last().monsStatus.GetComponent<GoblinBehavior>() != null; i++) {
			Commands.Frame();
		}
		Click("SummonStop");
		Wait(10f);
		// After 10 s, whichever monster left took only its own entry: the goblin is still listed
		// and no listed monster is leaving.
		Assert.Contains(Game.monsterList, each => each.monsStatus == goblin);
		Assert.All(Game.monsterList, each => Assert.False(each.monsStatus.isDisappearing));
	}

}
