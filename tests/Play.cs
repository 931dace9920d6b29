using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the Main scene that the start builds, from fresh PlayerPrefs unless it sets some,
// through the start's own commands.
public abstract class Play {

	protected Play () {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Application.internetReachability = NetworkReachability.NotReachable;
		Random.InitState(7);
	}

	protected static void Launch () {
		Commands.Load("Main");
	}

	// Starts on wave 9 of that stage with the boss button, as after a death on wave 10, and
	// presses it.
	protected static void EnterBossWave (int stage) {
		PlayerPrefs.SetInt("STAGE", stage);
		PlayerPrefs.SetInt("WAVE", 10);
		Launch();
		Click("Boss");
	}

	protected static string Click (string name) {
		return Commands.Click(name);
	}

	protected static void Wait (float seconds) {
		Commands.Wait(seconds);
	}

	// What an action writes out, such as the engine's reports of exceptions.
	protected static string Printed (System.Action action) {
		TextWriter console = System.Console.Out;
		StringWriter printed = new StringWriter();
		System.Console.SetOut(printed);
		try {
			action();
		} finally {
			System.Console.SetOut(console);
		}
		return printed.ToString();
	}

	protected static GameManager Game => GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

	protected static CharaDB DB => Game.charaDB;

	protected static GameObject Find (string name) {
		return Engine.Objects().First(each => each.name == name);
	}

	protected static string TextOf (string name) {
		return Find(name).GetComponent<Text>().text;
	}

	protected static string[] Texts () {
		return Engine.Objects().Where(each => each.activeInHierarchy && each.GetComponent<Text>() != null).Select(each => each.GetComponent<Text>().text).ToArray();
	}

	protected static bool Pressable (string name) {
		return Click(name).StartsWith("Pressed");
	}

	protected static MonsterStatus[] Monsters () {
		return GameObject.FindGameObjectsWithTag("Monster").Select(each => each.GetComponent<MonsterStatus>()).ToArray();
	}

	// Summons until a monster of that species stands, then stops summoning.
	protected static MonsterStatus SummonUntil (string species) {
		Click("Summon");
		for (int i = 0; i < 3000; i++) {
			Commands.Frame();
			MonsterStatus found = Monsters().FirstOrDefault(each => each.name.StartsWith(species));
			if (found != null) {
				Click("SummonStop");
				return found;
			}
		}
		throw new Xunit.Sdk.XunitException("no " + species + " was summoned");
	}

	protected static void UnlockMonsters (int count) {
		for (int i = 1; i <= count; i++) {
			PlayerPrefs.SetInt("MONSTER" + i + "ATK", 1);
		}
	}

	// Keeps the front enemy alive through a test.
	protected static void Sturdy () {
		Game.enemyList[0].charaHP = 1000000000L;
	}

	protected static T Field<T> (object target, string name) {
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

}
