/*
 * Exercises world-level behaviour of the running game through helpers inherited from Play. Each
 * fact launches the game, drives it by clicking named objects and waiting, and then asserts on
 * scene objects, GameManager state, PlayerPrefs and printed text. The merchant test walks a fixed
 * cycle of presents, so the order and length of its waits matter. The sound and auto-summon tests
 * call Launch a second time to check that values kept in PlayerPrefs are restored.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Play {

	// Calls the merchant and waits until it stands, then presses its present.
	static void Present () {
		Click("DebugMerchant");
		Wait(7.5f);
		Click("Present");
	}

	[Fact]
	public void TheMerchantWalksInGivesItsPresentsInTurnAndLeaves () {
		Launch();
		Click("Debug");
		// The first present adds about 100 gold and sets PRESENT to 1, which selects the next
		// present in the cycle.
		Present();
		Assert.InRange(Game.gold, 95, 105);
		Assert.Equal(1, PlayerPrefs.GetInt("PRESENT"));
		Assert.False(Find("Present").activeSelf);
		// The 7 second wait lets the merchant leave before it is called again. The second present
		// opens a gold panel, and its OK button leaves gold unchanged and raises a notice that is
		// gone 7 seconds later.
		Wait(7f);
		Present();
		long gold = Game.gold;
		Click("PresentGoldOK");
		Assert.Equal(gold, Game.gold);
		Assert.False(Find("PresentGoldPanel").activeSelf);
		Assert.True(Find("Notice").activeSelf);
		Wait(7f);
		Assert.False(Find("Notice").activeSelf);
		// The third present grants one gem, while cancelling the fourth one's panel keeps the
		// total at 1.
		Present();
		Assert.Equal(1, Game.gem);
		Wait(7f);
		Present();
		Click("PresentGemCancel");
		Assert.False(Find("PresentGemPanel").activeSelf);
		Assert.Equal(1, Game.gem);
		Wait(7f);
		// The fifth present turns on auto summon and sets PRESENT back to 0, so the cycle starts
		// over.
		Present();
		Assert.Contains("Auto Summon", Texts());
		Assert.True(Game.autoSummonFlag);
		Assert.Equal(0, PlayerPrefs.GetInt("PRESENT"));
		Wait(7f);
		// A later arrival still shows the Present button, which hides without a press 15.5 seconds
		// after it appears.
		Click("DebugMerchant");
		Wait(7.5f);
		Assert.True(Find("Present").activeSelf);
		Wait(15.5f);
		Assert.False(Find("Present").activeSelf);
	}

	[Fact]
	public void DayAndNightTintTheWorld () {
		Launch();
		Click("Debug");
		Click("DebugDay");
		// The 11.5 second wait lets the tint finish before colours are read, and each is compared
		// to three decimals.
		Wait(11.5f);
		Color sky = Find("Sky").GetComponent<SpriteRenderer>().color;
		Assert.Equal(0.655f, sky.r, 3);
		Assert.Equal(0.378f, sky.g, 3);
		Assert.Equal(1f, Find("Stars").GetComponent<SpriteRenderer>().color.a, 3);
		// The day tint reaches the first enemy's sprite as well as the sky.
		Assert.Equal(0.863f, Game.enemyList[0].enemyObject.GetComponent<SpriteRenderer>().color.r, 3);
		Click("DebugNight");
		Wait(11.5f);
		Assert.Equal(1f, Find("Sky").GetComponent<SpriteRenderer>().color.g, 3);
		Assert.Equal(0f, Find("Stars").GetComponent<SpriteRenderer>().color.a, 3);
	}

	[Fact]
	public void SoundButtonsToggleMusicAndEffectsAndTheChoiceIsKept () {
		Launch();
		// The BGM click still plays a sound because effects are on at this point. Once SE is off,
		// the GrimoireATK click prints no sound.
		Assert.Contains("Sound: Menu_Click24", Printed(() => Click("BGM")));
		Assert.False(Find("BGMManager").GetComponent<AudioSource>().isPlaying);
		Click("SE");
		Assert.DoesNotContain("Sound:", Printed(() => Click("GrimoireATK")));
		Launch();
		Assert.False(Find("BGMManager").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("BGMOff", Find("BGM").GetComponent<Image>().sprite.name);
		Assert.Equal("SEOff", Find("SE").GetComponent<Image>().sprite.name);
		// After relaunch, effects are still off, so this click is silent. The SE click that
		// follows turns them back on and sounds.
		Assert.DoesNotContain("Sound:", Printed(() => Click("BGM")));
		Assert.True(Find("BGMManager").GetComponent<AudioSource>().isPlaying);
		Assert.Contains("Sound: Menu_Click24", Printed(() => Click("SE")));
	}

	[Fact]
	public void AdsGoThroughTheAdStandIn () {
		Launch();
		Click("InterState");
		Assert.Equal("NO", TextOf("InterDebugText"));
		Assert.Contains("none was shown", Printed(() => Click("InterPlay")));
		Assert.Contains("none was shown", Printed(() => Click("RewardAD")));
	}

	[Fact]
	public void TheDebugPanelsButtonsDoWhatTheySay () {
		Launch();
		Click("Debug");
		Assert.True(Find("DebugPanel").activeSelf);
		Assert.Equal("Ongoing", TextOf("DebugOngoingState"));
		Click("DebugPause");
		Assert.Equal("Pausing", TextOf("DebugOngoingState"));
		Assert.False(GameManager.onGoing);
		Click("DebugPause");
		Click("DebugGold");
		Assert.Equal("10.00 K", TextOf("GoldText"));
		Click("DebugGoldZero");
		Assert.Equal(0, Game.gold);
		Click("DebugGem");
		Assert.Equal("10", TextOf("GemText"));
		Click("DebugStage");
		Assert.Equal(2, Game.stageValue);
		Click("DebugAds");
		Assert.False(Find("AdsPanel").activeSelf);
		Click("DebugTime");
		// With timeScale at 0, hideTimer holds the same value across a 2 second wait.
		Assert.Equal(0f, Time.timeScale);
		float timer = Field<float>(Find("Merchant").GetComponent<MechantBehavior>(), "hideTimer");
		Wait(2f);
		Assert.Equal(timer, Field<float>(Find("Merchant").GetComponent<MechantBehavior>(), "hideTimer"));
		// Time is switched back on before the reset, which empties the saved Gold string.
		Click("DebugTime");
		Click("DebugReset");
		Assert.Equal("", PlayerPrefs.GetString("Gold"));
	}

	[Fact]
	public void AutoSummonSummonsWithoutTheButtonForItsTimeAndResumes () {
		Launch();
		Click("Debug");
		Click("DebugAutoSummon");
		Wait(3f);
		// Three monsters after 3 seconds, while the Summon button stays active. An AUTOTIMER below
		// 297.1 shows that the saved timer counts down.
		Assert.Equal(3, Monsters().Length);
		Assert.True(Find("Summon").activeSelf);
		Assert.True(PlayerPrefs.GetFloat("AUTOTIMER") < 297.1f);
		Launch();
		Assert.True(Game.autoSummonFlag);
		Wait(2f);
		Assert.Equal(2, Monsters().Length);
		Click("Debug");
		// The second toggle turns auto summon off: the count stays the same over 2 seconds and
		// AUTOTIMER is stored as 0.
		Click("DebugAutoSummon");
		Wait(1.5f);
		int count = Monsters().Length;
		Wait(2f);
		Assert.Equal(count, Monsters().Length);
		Assert.False(Game.autoSummonFlag);
		Assert.Equal(0f, PlayerPrefs.GetFloat("AUTOTIMER"));
	}

	[Fact]
	public void RetryLoadsMainAnewAndTitleAnEmptyScene () {
		PlayerPrefs.SetInt("SummonerSKILL5", 1);
		EnterBossWave(4);
		Click("RefreshSkills");
		Click("Skill5");
		// This 1000 damage hit is sent before Retry and again on the new game.
		Game.EnemyAttackCalculation(1000, 100f, 1);
		GameManager before = Game;
		Click("Retry");
		// Retry yields a new GameManager that keeps Stage 4 Wave 9 and starts again at full 20 HP.
		Assert.NotSame(before, Game);
		Assert.False(GameManager.monsterParading);
		Assert.False(Find("GameOverPanel").activeSelf);
		Assert.Equal("Stage 4 - Wave 9", TextOf("StageText"));
		Assert.Equal("20 / 20", TextOf("HPText"));
		Game.EnemyAttackCalculation(1000, 100f, 1);
		// Title finds no such scene, and afterwards no objects remain.
		Assert.Contains("holds no scene named Title", Printed(() => Click("Title")));
		Assert.Empty(Engine.Objects());
	}

	[Fact]
	public void FormatNumberShortensLargeNumbers () {
		Launch();
		// Each value from 1000 up gets two decimals and a suffix. For example, 1500 gives 1.50 K,
		// and lower-case q stands for 10^15 while Q stands for 10^18.
		Assert.Equal("999", Game.FormatNumber(999));
		Assert.Equal("1.50 K", Game.FormatNumber(1500));
		Assert.Equal("2.00 M", Game.FormatNumber(2000000));
		Assert.Equal("3.25 B", Game.FormatNumber(3250000000));
		Assert.Equal("4.00 T", Game.FormatNumber(4000000000000));
		Assert.Equal("5.00 q", Game.FormatNumber(5000000000000000));
		Assert.Equal("6.00 Q", Game.FormatNumber(6000000000000000000));
	}

	[Fact]
	public void FloatingTextsRiseAndTakeThemselvesAway () {
		Launch();
		// A critical hit of 1234 spawns a CritDamageText clone reading 1.23 K. It is still opaque
		// and has risen above 47 at 0.5 seconds, and it is gone by 1.5 seconds.
		Game.enemyList[0].enemyBevaviour.Damaged(1234, true);
		GameObject text = Engine.Objects().First(each => each.name == "CritDamageText(Clone)");
		Assert.Equal("1.23 K", text.GetComponent<Text>().text);
		Wait(0.5f);
		Assert.True(text.GetComponent<Text>().color.a > 0.9f);
		Assert.True(text.transform.localPosition.y > 47f);
		Wait(1f);
		Assert.DoesNotContain(Engine.Objects(), each => each.name == "CritDamageText(Clone)");
	}

	[Fact]
	public void TheShadowAttacksAndDies () {
		Launch();
		// The shadow fades in within 0.6 seconds. Attack sets SummonFinishTrig, and Dead sets
		// DeadTrig and fades it back out to 0.
		GameObject shadow = UnityEngine.Object.Instantiate(Game.shadowPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		Wait(0.6f);
		Assert.Equal(1f, shadow.GetComponent<SpriteRenderer>().color.a, 3);
		ShadowBehavior behaviour = shadow.GetComponent<ShadowBehavior>();
		behaviour.Attack();
		Assert.True(shadow.GetComponent<Animator>().GetBool("SummonFinishTrig"));
		behaviour.Dead();
		Wait(0.6f);
		Assert.True(shadow.GetComponent<Animator>().GetBool("DeadTrig"));
		Assert.Equal(0f, shadow.GetComponent<SpriteRenderer>().color.a, 3);
	}

}
