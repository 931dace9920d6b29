/*
 * Holds the character tables and the level-based math for stats and prices: summoner HP, summoner
 * skills, heroes, the grimoire and its thirteen monsters, and nine boosts bought with gems. Start
 * fills the tables and neutral defaults, then calls SetSummonerStatus. That call reads saved
 * levels through PlayerPrefs and GameInformation, applies saved boosts and computes every stat and
 * price. The upgrade and unlock methods charge gold or gems through GameManager, raise a level,
 * recompute it with a Set method, save it and refresh UIManager. The boost fields are shared
 * inputs to those Set formulas, so buying a boost recomputes whatever reads it. DecideEnemyID
 * builds each enemy from stage and wave, taking only a name from enemydatabase.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CharaDB : MonoBehaviour {
	
	/// <summary>
	/// Fetched in Start from this same GameObject. Used to charge gold and gems, to push hero,
	/// skill and peddler changes, and to read stageValue and chestFlag.
	/// </summary>
	private GameManager gameManager;
	/// <summary>
	/// uiManager is taken from this object's UIManager in Start, so uiObj has to be assigned in the
	/// Inspector before the scene runs.
	/// </summary>
	[SerializeField] private GameObject uiObj;
	private UIManager uiManager;
	
	/// <summary>
	/// These are recomputed from summonerLV by SetSummonerHP, so the values Start assigns are
	/// replaced when SetSummonerStatus loads the saved level.
	/// </summary>
	public int summonerLV;
	public long summonerHP;
	public long summonerHPRequiredGold;
	
	[SerializeField] private GameObject speedSpellObj;
	[SerializeField] private GameObject critBoostObj;
	[SerializeField] private GameObject monsterParadeObj;
	
	/// <summary>
	/// Counts of unlocked skills, heroes and monsters. They are only added to, except for the
	/// monster-1 case in SetSummonerStatus, so Start zeroes them before the load.
	/// </summary>
	public int skillUnlockState;
	public int heroUnlockState;
	public int grimUnlockState;
	
	// databases for display
	public List<Monster> monsterdatabase = new List<Monster>();
	/// <summary>
	/// DecideEnemyID and BossID index this list by position, not by the id passed to each Enemy.
	/// The order of the Adds in Start therefore decides which entry an id reaches.
	/// </summary>
	public List<Enemy> enemydatabase = new List<Enemy>();
	
	/// <summary>
	/// Position 0 of herodatabase, skilldatabase and monsterdatabase holds a "none" entry. This
	/// lets the 1-based ids used by the loops and upgrade methods index these lists directly.
	/// </summary>
	public List<Hero> herodatabase = new List<Hero>();
	public List<SummonerSkill> skilldatabase = new List<SummonerSkill>();

	// variables for upgrade
	public int[] summonerSkillRequiredGold = new int[6];
	/// <summary>
	/// Indexed by skill id minus one. summonerSkillRequiredGold above is filled per skill by
	/// SetSummonerSkill.
	/// </summary>
	public long[] summonerSkillUnlockGold = new long[] { 1000, 20000, 89000, 560000, 4200000, 34000000 };
	
	public int grimoireLV;
	public long grimoireATK;
	public long grimoireRequiredGold;
	
	/// <summary>
	/// heroRequiredGold is written by SetHeroStatus and already scaled by boostLevelupGold.
	/// heroUnlockGold is read at slot id - 1 by HeroUnlock.
	/// </summary>
	public long[] heroRequiredGold = new long[6];
	public long[] heroUnlockGold = new long[] { 8800, 40000, 210000, 1500000, 12000000, 96000000 };
	
	/// <summary>
	/// monsterATKRequiredGold is filled by SetMonsterATK, one slot per monster id minus one. Slot 0
	/// of monsterUnlockGold is 0 for monster 1, which SetSummonerStatus unlocks by itself.
	/// </summary>
	public long[] monsterATKRequiredGold = new long[13];
	public long[] monsterUnlockGold = new long[] { 0, 4600, 13000, 28000, 59000, 130000, 340000, 920000, 2500000, 7100000, 20000000, 57000000, 160000000 };

	/// <summary>
	/// boostUnlockGem holds the gem price of the next purchase: factor × (state + 1). For slot 3
	/// (factor 4) with state 0 the price is 4; after one purchase it is 8.
	/// </summary>
	public int[] boostUnlockGem = new int[9];
	private int[] boostUnlockGemFact = new int[] { 3, 3, 3, 4, 5, 4, 5, 3, 4};
	/// <summary>
	/// The level bought for each boost, at slot boost id - 1. It is saved under the PlayerPrefs key
	/// at the same slot of boostPrefString.
	/// </summary>
	public int[] boostUnlockState = new int[9];
	
	private string[] boostPrefString = new string[] {"BOOSTGRIMATK", "BOOSTHEROATK", "BOOSTCRITCHANCE", "BOOSTCRITDAMAGE", "BOOSTSKILLCOOLDOWN", "BOOSTSKILLDURATION", "BOOSTLEVELUPGOLD", "BOOSTCHEST", "BOOSTPEDDLERINTERVAL"};
	
	/// <summary>
	/// Multipliers start at 1 and additive values at 0. SetBoostValue and InitialSetBoostValue set
	/// them from a boost level with the same formulas.
	/// </summary>
	public float boostGrimoireATK;
	public float boostHeroATK;
	public int boostCritChance;
	public int boostCritDamage;
	public float boostSkillCooldown;
	public float boostSkillDuration;
	public float boostLevelupGold;
	public float boostChest;
	public float boostPeddlerInterval;
	
	/// <summary>
	/// The tables have to be filled before SetSummonerStatus runs, because it indexes
	/// skilldatabase, herodatabase and monsterdatabase by position.
	/// </summary>
	void Start () {
	
		// GameManager is looked up with GetComponent on this GameObject, so it has to be attached
		// to the same object.
		gameManager = gameObject.GetComponent<GameManager>();
		uiManager = uiObj.GetComponent<UIManager>();
		
		// summoner
		summonerLV = 1;
		summonerHP = 20;
		summonerHPRequiredGold = 10;
		
		// set skill database
		skilldatabase.Add(new SummonerSkill(0, "none", 1,
			10, 20f, 120f));
		// Positions 1 to 6 are the skill ids used by the save keys SKILL1 to SKILL6 and by the
		// skill upgrade and unlock methods.
		skilldatabase.Add(new SummonerSkill(1, "ATK Boost", 1,
			1, 20f, 20f));
		skilldatabase.Add(new SummonerSkill(2, "Speed Spell", 1,
			5, 3f, 30f));
		skilldatabase.Add(new SummonerSkill(3, "Gold Rush", 1,
			100, 20f,40f));
		skilldatabase.Add(new SummonerSkill(4, "Critical Boost", 1,
			10, 15f, 50f));
		skilldatabase.Add(new SummonerSkill(5, "Monster Parade", 1,
			6, 10f, 60f));
		skilldatabase.Add(new SummonerSkill(6, "Hero Boost", 1,
			10, 15f, 60f));

		// set hero or preete database
		// preete
		herodatabase.Add(new Hero(0, "none", 0,
			20, 6f, 6f));
		// Positions 1 to 6 are the hero ids that the HERO1 to HERO6 PlayerPrefs keys and the hero
		// methods use.
		herodatabase.Add(new Hero(1, "Healer", 0,
			1, 6f, 6f));
		// hero
		herodatabase.Add(new Hero(2, "Knight", 0,
			1, 6f, 6f));
		herodatabase.Add(new Hero(3, "Warrior", 0,
			70, 7f, 0.7f));
		herodatabase.Add(new Hero(4, "Hunter", 0,
			50, 5f, 0.8f));
		herodatabase.Add(new Hero(3, "Wizard", 0,
			60, 6f, 0.75f));
		herodatabase.Add(new Hero(4, "Assasin", 0,
			40, 4f, 0.5f));
		
		// set monster database
		monsterdatabase.Add(new Monster(0, "none", 0,
			0, 0f, Monster.size.Small, 0f, 0f, 0, 0, 0f));
		// 01_Skeleton_Slayer
		monsterdatabase.Add(new Monster(1, "Imp", 0,
			10, 0.7f, Monster.size.Small, 28f, 1f, 10, 10, 0f));
		// Positions 1 to 13 are the monster ids. SetMonsterATK reads nextGoldFactor1 from these
		// entries and SetGrimoireATK reads atkFactor.
		monsterdatabase.Add(new Monster(2, "Mandrake", 0,
			20,  0.1f, Monster.size.Small, 28f, 1.2f, 20, 20, 0f));
		monsterdatabase.Add(new Monster(3, "Goblin", 0,
		    30,  0.2f, Monster.size.Small, 45f, 1.4f, 40, 30, 0f));
		monsterdatabase.Add(new Monster(4, "Fungus", 0, 
			50,  0.5f, Monster.size.Small, 45f, 1.6f, 80, 50, 0f));
		monsterdatabase.Add(new Monster(5, "Skeleton", 0,
			80,  0.4f, Monster.size.Midium, 60f, 1.8f, 160, 80, 0.6f));
		// 02_Earth_Slayer
		monsterdatabase.Add(new Monster(6, "Harpy", 0,
			130,  0.55f, Monster.size.Midium, 44f, 2f, 320, 130, 0.7f));
		monsterdatabase.Add(new Monster(7, "Succubus", 0,
		   210, 0.6f, Monster.size.Midium, 28f, 2.2f, 640, 210, 0.75f));
		monsterdatabase.Add(new Monster(8, "Wight", 0,
		    340, 1.3f, Monster.size.Midium, 28f, 2.4f, 1280, 340, 0.8f));
		monsterdatabase.Add(new Monster(9, "Orc", 0,
		    550, 0.6f, Monster.size.Midium, 45f, 2.6f, 2560, 550, 0.8f));
		monsterdatabase.Add(new Monster(10, "Lizardman", 0,
		    890, 0.25f, Monster.size.Midium, 45f, 2.8f, 5120, 890, 0.85f));
		// 03_Earth_Slayer
		monsterdatabase.Add(new Monster(11, "Lich", 0, 
			1440, 1.6f, Monster.size.Midium, 60f, 3f, 10240, 1140, 0.75f));
		monsterdatabase.Add(new Monster(12, "Troll", 0, 
			2330, 0.4f, Monster.size.Midium, 44f, 3.2f, 20480, 2330, 1f));
		monsterdatabase.Add(new Monster(13, "Treant", 0,
			3770, 0.75f, Monster.size.Midium, 44f, 3.4f, 40960, 3770, 1.3f));
		
		// set enemy database - [id, name, stage, HP, ATK, seconds between attacks, gold]
		enemydatabase.Add(new Enemy(0, "none", 1,
			1, 1, 1f, 1));
		// 02_Earth_Slayer
		enemydatabase.Add(new Enemy(1, "Rat", 1,
			200, 1, 4f, 10));
		// DecideEnemyID takes only charaName from these entries. HP, ATK, attack interval and gold
		// are computed from the stage instead.
		enemydatabase.Add(new Enemy(2, "Snail", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(3, "Turtle", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(4, "Centipede", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(5, "Rabbit", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(6, "Slime", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(7, "Gnome", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(8, "Frog", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(9, "Anteater", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(10, "Lizard", 1,
			260, 1, 4f, 13));
		// 02_Earth_Slayer
		enemydatabase.Add(new Enemy(11, "Orca", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(12, "Radish", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(13, "Chicken", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(14, "Eel", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(15, "Fireball", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(16, "LargeSnail", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(17, "Tortoise", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(18, "Chameleon", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(19, "Gel", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(20, "Centaur", 1,
			260, 1, 4f, 13));
		enemydatabase.Add(new Enemy(21, "FireChicken", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(22, "Salamander", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(23, "FireFace", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(24, "FireMan", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(25, "Crocodile", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(26, "FireBird", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(27, "FireHead", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(28, "Cerberus", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(29, "DragonHead", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(30, "FireGolem", 1,
			260, 1, 4f, 13));
		enemydatabase.Add(new Enemy(31, "LizardMan", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(32, "EvelStatue", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(33, "Lion", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(34, "Stump", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(35, "Buffalo", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(36, "Elk", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(37, "Gizmo", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(38, "Hyena", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(39, "LizardWarrior", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(40, "Tiger", 1,
			260, 1, 4f, 13));
		enemydatabase.Add(new Enemy(41, "Skull", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(42, "Imp", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(43, "Pelican", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(44, "LesserDemon", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(45, "Merman", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(46, "DragonZombie", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(47, "Pan", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(48, "Mummy", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(49, "Serpent", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(50, "CrystalDragon", 1,
			260, 1, 4f, 13));
		// 05_Ice_Slayer
		enemydatabase.Add(new Enemy(51, "Rat", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(52, "Snail", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(53, "Turtle", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(54, "Centipede", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(55, "Rabbit", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(56, "Slime", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(57, "Gnome", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(58, "Frog", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(59, "Armadillo", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(60, "Lizard", 1,
			260, 1, 4f, 13));
		// 06_Ice_Slayer
		enemydatabase.Add(new Enemy(61, "Orca", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(62, "Radish", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(63, "Chicken", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(64, "Eel", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(65, "Iceball", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(66, "LargeSnail", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(67, "Tortoise", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(68, "Chameleon", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(69, "Gel", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(70, "Centaur", 1,
			260, 1, 4f, 13));
		enemydatabase.Add(new Enemy(71, "Crow", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(72, "DarkFace", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(73, "Gizmo", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(74, "Cerberus", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(75, "Alligator", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(76, "Roper", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(77, "Eye", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(78, "Alien", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(79, "DragonHead", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(80, "Golem", 1,
			260, 1, 4f, 13));
		enemydatabase.Add(new Enemy(81, "Gargoyle", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(82, "Butterfly", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(83, "Lion", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(84, "Treant", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(85, "Buffaro", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(86, "Elk", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(87, "Gizmo", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(88, "wolf", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(89, "LizardFighter", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(90, "Chimera", 1,
			260, 1, 4f, 13));
		enemydatabase.Add(new Enemy(91, "Mask", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(92, "Rock", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(93, "Gargoyle", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(94, "Stone", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(95, "Genie", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(96, "Masks", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(97, "DarkRock", 1,
			200, 1, 4f, 10));
		enemydatabase.Add(new Enemy(98, "Gargoyle", 1,
			220, 1, 4f, 11));
		enemydatabase.Add(new Enemy(99, "DarkStone", 1,
			240, 1, 4f, 12));
		enemydatabase.Add(new Enemy(100, "Mirror", 1,
			260, 1, 4f, 13));
		// miniboss 01_Skeleton_Slayer
		enemydatabase.Add(new Enemy(101, string.Empty, 1,
			80, 1, 4f, 3));
		enemydatabase.Add(new Enemy(102, string.Empty, 1,
			100, 1, 4f, 4));
		enemydatabase.Add(new Enemy(103, string.Empty, 1,
			120, 1, 4f, 5));
		enemydatabase.Add(new Enemy(104, string.Empty, 1,
			140, 1, 4f, 6));
		enemydatabase.Add(new Enemy(105, string.Empty, 1,
			160, 1, 4f, 7));
		enemydatabase.Add(new Enemy(106, string.Empty, 1,
			180, 1, 4f, 8));
		enemydatabase.Add(new Enemy(107, string.Empty, 1,
			200, 1, 4f, 9));
		enemydatabase.Add(new Enemy(108, string.Empty, 1,
			220, 1, 4f, 10));
		enemydatabase.Add(new Enemy(109, string.Empty, 1,
			240, 1, 4f, 11));
		enemydatabase.Add(new Enemy(110, string.Empty, 1,
			260, 1, 4f, 12));
		enemydatabase.Add(new Enemy(111, string.Empty, 1,
			100, 1, 4f, 3));
		enemydatabase.Add(new Enemy(112, string.Empty, 1,
			100, 1, 4f, 4));
		enemydatabase.Add(new Enemy(113, string.Empty, 1,
			100, 1, 4f, 5));
		enemydatabase.Add(new Enemy(114, string.Empty, 1,
			100, 1, 4f, 5));
		enemydatabase.Add(new Enemy(115, string.Empty, 1,
			100, 1, 4f, 6));
		enemydatabase.Add(new Enemy(116, string.Empty, 1,
			100, 1, 4f, 6));
		// miniboss 02_Earth_Slayer
		enemydatabase.Add(new Enemy(117, string.Empty, 1,
			100, 1, 4f, 5));
		enemydatabase.Add(new Enemy(118, string.Empty, 1,
			100, 1, 4f, 5));
		enemydatabase.Add(new Enemy(119, string.Empty, 1,
			100, 1, 4f, 6));
		enemydatabase.Add(new Enemy(110, string.Empty, 1,
			100, 1, 4f, 6));
		// Boss 01_Skeleton_Slayer
		enemydatabase.Add(new Enemy(121, "Griffin", 1,
			250, 1, 4f, 12));
		// BossID picks among these by stage % 100. For example, stage 110 gives 10, which maps to
		// position 122.
		enemydatabase.Add(new Enemy(122, "Dragon", 1,
			300, 1, 4f, 14));
		enemydatabase.Add(new Enemy(123, "EvelEgg", 1,
			250, 1, 4f, 12));
		enemydatabase.Add(new Enemy(124, "MiniEggA", 1,
			100, 1, 4f, 5));
		enemydatabase.Add(new Enemy(125, "MiniEggB", 1,
			100, 1, 6f, 6));
		enemydatabase.Add(new Enemy(126, "MiniEggC", 1,
			100, 1, 4f, 6));
		// Boss 02_Earth_Slayer
		enemydatabase.Add(new Enemy(127, "EpicGolem", 1,
			300, 1, 4f, 14));
		enemydatabase.Add(new Enemy(128, "LargeGolem", 1,
			100, 1, 4f, 5));
		enemydatabase.Add(new Enemy(129, "MiniGolem", 1,
			100, 1, 6f, 6));
		enemydatabase.Add(new Enemy(130, "Phoenix", 1,
			250, 1, 4f, 12));
		enemydatabase.Add(new Enemy(131, "FireDragon", 1,
			300, 1, 4f, 14));
		enemydatabase.Add(new Enemy(132, "Wyvern", 1,
			250, 1, 4f, 12));
		enemydatabase.Add(new Enemy(133, "Daemon", 1,
			300, 1, 4f, 14));
		enemydatabase.Add(new Enemy(134, "Joe", 1,
			250, 1, 4f, 12));
		enemydatabase.Add(new Enemy(135, "Lao", 1,
			300, 1, 4f, 14));
		enemydatabase.Add(new Enemy(136, "GreenGiant", 1,
			250, 1, 4f, 12));
		enemydatabase.Add(new Enemy(137, "Scream", 1,
			300, 1, 4f, 14));
		enemydatabase.Add(new Enemy(138, "GearDragon", 1,
			250, 1, 4f, 12));
		enemydatabase.Add(new Enemy(139, "HsienLoong", 1,
			300, 1, 4f, 14));
		enemydatabase.Add(new Enemy(140, "DarkDragon", 1,
			250, 1, 4f, 12));
		enemydatabase.Add(new Enemy(141, "BackBeard", 1,
			300, 1, 4f, 14));
		enemydatabase.Add(new Enemy(142, "Worm", 1,
			250, 1, 4f, 12));
		enemydatabase.Add(new Enemy(143, "SeaSerpent", 1,
			100, 1, 4f, 6));
		enemydatabase.Add(new Enemy(144, "Orochi", 1,
			300, 1, 4f, 14));
		enemydatabase.Add(new Enemy(145, "Ja", 1,
			250, 1, 4f, 6));
		
		// Positions 146 and 147 are BossID's results for stage % 100 of 95 and 0. The chest after
		// these entries sits at position 151, the position DecideEnemyID uses when chestFlag is
		// set, so inserting or removing any entry above moves it.
		enemydatabase.Add(new Enemy(146, "Monolith", 1,
			250, 1, 4f, 12));
		enemydatabase.Add(new Enemy(147, "Shadow", 1,
			300, 1, 4f, 14));
		enemydatabase.Add(new Enemy(147, "Wyvern", 1,
			250, 1, 4f, 12));
		enemydatabase.Add(new Enemy(147, "CrystalDragon", 1,
			300, 1, 4f, 14));
		enemydatabase.Add(new Enemy(147, "HsienLoong", 1,
			350, 1, 4f, 16));
			
		// Treasure Chest
		enemydatabase.Add(new Enemy(151, "TreasureChest", 1,
			100, 0, 999f, 10));
			
		// Counters and boosts are set to neutral values before the load. SetSummonerStatus only
		// adds to the counters, and InitialSetBoostValue only overwrites a boost whose saved level
		// is 1 or more.
		skillUnlockState = 0;
		heroUnlockState = 0;
		grimUnlockState = 0;
		boostGrimoireATK = 1;
		boostHeroATK = 1;
		boostCritChance = 0;
		boostCritDamage = 0;
		boostSkillCooldown = 1;
		boostSkillDuration = 1;
		boostLevelupGold = 1;
		boostChest = 0;
		boostPeddlerInterval = 0;
		
		SetSummonerStatus();
	}
	
	// Setting Status
	public void SetSummonerStatus() {
	
		// set boost gem
		for(int i = 0; i <= 8; i++) {
			// PlayerPrefs.GetInt returns 0 for a missing key, so a boost never bought keeps the
			// value Start gave it. Slot i is boost id i + 1.
			boostUnlockState[i] = PlayerPrefs.GetInt(boostPrefString[i]);
			if(boostUnlockState[i] >= 1) {
				// InitialSetBoostValue only sets the field. The stats that depend on it are
				// computed later in this method, after every boost has been read.
				InitialSetBoostValue(i + 1, boostUnlockState[i]);
			}
		}
		
		// summoner
		summonerLV = GameInformation.LoadSummonerLV("HP");
		// A stored level of 0 is treated as a fresh save. Level 1 is written back so the next load
		// finds it.
		if(summonerLV == 0) {
			summonerLV = 1;
			GameInformation.SaveSummonerLV("HP", 1);
		}
		// This runs after the boost loop, so the HP price already includes a saved
		// boostLevelupGold discount.
		SetSummonerHP();

		for(int i = 1; i <= 6; i++) {
			string key = "SKILL" + i.ToString();
			// SetSummonerSkill runs for every skill, locked ones (level 0) included, so each slot
			// of summonerSkillRequiredGold gets a value. Only levels of 1 or more count as
			// unlocked.
			skilldatabase[i].skillLV = GameInformation.LoadSummonerLV(key);
			SetSummonerSkill(i, skilldatabase[i].skillLV);
			if(skilldatabase[i].skillLV >= 1) {
				skillUnlockState++;
			}
		}
		
		for(int i = 1; i <= 6; i++) {
			string key = "HERO" + i.ToString();
			// Hero levels are read straight from PlayerPrefs, not through GameInformation. Heroes
			// still at 0 skip SetHeroStatus, so their heroRequiredGold slot keeps its previous
			// value, 0 on the first load.
			herodatabase[i].heroLV = PlayerPrefs.GetInt(key);
			if(herodatabase[i].heroLV >= 1) {
				SetHeroStatus(i, herodatabase[i].heroLV);
				heroUnlockState++;
			}
		}
		
		// monster
		grimoireLV = PlayerPrefs.GetInt("GRIMOIRE");
		if(grimoireLV == 0) {
			grimoireLV = 1;
			PlayerPrefs.SetInt("GRIMOIRE", 1);
		}

		for( int j = 1; j <= 13; j++) {
			// Locked monsters (level 0) skip SetMonsterATK and are not counted in grimUnlockState.
			monsterdatabase[j].charaLV = GameInformation.LoadMonsterStatus(j, "ATK");
			if(monsterdatabase[j].charaLV >= 1) {
				SetMonsterATK(j, monsterdatabase[j].charaLV);
				grimUnlockState++;
			}
		}
		
		// Monster 1 is always unlocked. If its saved level is 0 it is set to 1 and saved, and
		// grimUnlockState is set to 1 rather than raised.
		if(monsterdatabase[1].charaLV == 0) {
			monsterdatabase[1].charaLV = 1;
			SetMonsterATK(1, 1);
			GameInformation.SaveMonsterStatus(1, "ATK", 1);
			grimUnlockState = 1;
		}
		
		// SetGrimoireATK reads boostLevelupGold and boostGrimoireATK, so it has to run after the
		// boost loop above, and after SetMonsterATK, so the ATK shown at load is the grimoire's.
		SetGrimoireATK();
		
	}

	/// <summary>
	/// The price charged is the one computed for the current level. Only then does the level rise
	/// and SetSummonerHP compute the new HP and the next price. HPUPValue is called after that,
	/// because it measures the new HP against the previous level's HP.
	/// </summary>
	public void SummonerHPUpgrade() {
		
		gameManager.GetGold(-summonerHPRequiredGold);
		
		summonerLV++;
		
		SetSummonerHP();

		uiManager.DisplaySummonerHP(summonerLV, summonerHP, summonerHPRequiredGold);
		uiManager.CheckRequiredGoldSummonerPanel();
		
		gameManager.LVUPSummoner(summonerHP, 0,
			HPUPValue(), 0);
		
		GameInformation.SaveSummonerLV("HP", summonerLV);
		uiManager.ClickSound();
		
	}
	
	private void SetSummonerHP() {
		
		// At level 1 formula1 is 10, so HP is 20. At level 2 it is 11 + 10 = 21, so HP is 31.
		double formula1 = 10 * System.Math.Pow(1.1, (summonerLV - 1)) + (summonerLV - 1) * 10;	// Status
		summonerHP = ((long)formula1) + 10;
		
		// With no discount the price is 50 at level 1 and (12 + 10) × 5 = 110 at level 2. A
		// boostLevelupGold of 0.9 turns 110 into 99.
		double formula2 = (10 * System.Math.Pow(1.2, (summonerLV - 1)) + (summonerLV - 1) * 10) * 5;	// Required Gold
		formula2 *= boostLevelupGold;
		summonerHPRequiredGold = (long)formula2;

	}
	
	/// <summary>
	/// Rebuilds the HP of the level below with the same formula and returns the gain. Going from
	/// level 1 to 2 gives 31 - 20 = 11. Its only caller here runs it after a level-up, so
	/// summonerLV is at least 2.
	/// </summary>
	private long HPUPValue() {
	
		double formula = 10 * System.Math.Pow(1.1, (summonerLV - 2)) + (summonerLV - 2) * 10 + 10;
		return (summonerHP - (long)formula);
		
	}
	
	/// <summary>
	/// id is 1 to 6 and indexes skilldatabase. i is the matching 0-based slot in the price arrays
	/// and in the UI call. The price charged is the one set for the current level.
	/// </summary>
	public void SummonerSkillUpgrade(int id) {

		int i = id - 1;
		
		gameManager.GetGold(-summonerSkillRequiredGold[i]);
		skilldatabase[id].skillLV++;
		int newLV = skilldatabase[id].skillLV;

		SetSummonerSkill(id, newLV);
		string key = "SKILL" + id.ToString();
		GameInformation.SaveSummonerLV(key, newLV);
		uiManager.DisplaySummonerSkillLV(i, newLV, summonerSkillRequiredGold[i]);
		uiManager.CheckRequiredGoldSummonerPanel();
		uiManager.ClickSound();
		
	}
	
	/// <summary>
	/// Used for the step from level 0 to 1. UnlockManager has to be on this same GameObject, and it
	/// is told about the unlock before the level is raised and saved.
	/// </summary>
	public void SummonerSkillUnlock(int id) {

		int i = id - 1;
		
		gameManager.GetGold(-summonerSkillUnlockGold[i]);
		UnlockManager unlockManagerScript =	gameObject.GetComponent<UnlockManager>();
		unlockManagerScript.UnlockSummonerSkill(id);
		skilldatabase[id].skillLV++;
		int newLV = skilldatabase[id].skillLV;

		SetSummonerSkill(id, newLV);
		string key = "SKILL" + id.ToString();
		GameInformation.SaveSummonerLV(key, newLV);

		skillUnlockState++;

		uiManager.DisplaySummonerSkillLV(i, newLV, summonerSkillRequiredGold[i]);
		uiManager.CheckRequiredGoldSummonerPanel();
		DarkTonic.MasterAudio.MasterAudio.PlaySound("Key_InsertMetalGate");
		
	}
	
	/// <summary>
	/// id indexes skilldatabase. index is the 0-based slot of summonerSkillRequiredGold.
	/// </summary>
	private void SetSummonerSkill(int id, int lv) {
	
		int index = id - 1;
		
		int value = skilldatabase[id].skillValue;
		int gold = 99999;
		
		switch(id) {
		
			case 1:
				break;
				
			case 2:
				break;
				
			case 3:
				break;
				
			case 4:
				break;
				
			case 5:
				break;
				
		}
		
		skilldatabase[id].skillValue = value;
		summonerSkillRequiredGold[index] = gold;
		
	}
	
	/// <summary>
	/// HeroStatusSetting runs after SetHeroStatus, so the new heroValue and price are in place when
	/// it is called. The level is saved straight to PlayerPrefs, matching how SetSummonerStatus
	/// reads it.
	/// </summary>
	public void HeroUpgrade(int id) {

		int i = id - 1;
		
		gameManager.GetGold(-heroRequiredGold[i]);
		herodatabase[id].heroLV++;
		int newLV = herodatabase[id].heroLV;

		SetHeroStatus(id, newLV);
		gameManager.HeroStatusSetting(id);
		string key = "HERO" + id.ToString();
		PlayerPrefs.SetInt(key, newLV);

		uiManager.DisplayHeroStatus(i, newLV, herodatabase[id].heroValue, heroRequiredGold[i]);
		uiManager.CheckRequiredGoldSpellPanel();
		uiManager.ClickSound();
		
	}
	
	/// <summary>
	/// Takes a hero from level 0 to 1. Unlike HeroUpgrade it calls gameManager.HeroSetting, and it
	/// raises heroUnlockState.
	/// </summary>
	public void HeroUnlock(int id) {

		int i = id - 1;
		
		gameManager.GetGold(-heroUnlockGold[i]);
		UnlockManager unlockManagerScript =	gameObject.GetComponent<UnlockManager>();
		unlockManagerScript.UnlockHero(id);
		herodatabase[id].heroLV++;
		int newLV = herodatabase[id].heroLV;

		SetHeroStatus(id, newLV);
		string key = "HERO" + id.ToString();
		PlayerPrefs.SetInt(key, newLV);

		heroUnlockState++;
		gameManager.HeroSetting(id);

		uiManager.DisplayHeroStatus(i, newLV, herodatabase[id].heroValue, heroRequiredGold[i]);
		uiManager.CheckRequiredGoldSpellPanel();
		DarkTonic.MasterAudio.MasterAudio.PlaySound("Key_InsertMetalGate");
		
	}
	
	/// <summary>
	/// status and gold are computed per hero id before the boosts are applied. An id outside 1 to 6
	/// leaves both at 0 and writes slot id - 1.
	/// </summary>
	public void SetHeroStatus(int id, int lv) {

		int index = id - 1;

		long status = 0;
		long gold = 0;
		
		switch(id) {
		
			case 1:
				// Heroes 1 and 2 grow slowly: level 1 gives 1, level 2 gives 2.1, truncated to 2,
				// and level 3 gives 3.21, truncated to 3.
				double formula1_1 = 1 * System.Math.Pow(1.1, (lv - 1)) + (lv - 1) * 1;
				status = (long)formula1_1;
				double formula1_2 = (10 * System.Math.Pow(1.2, (lv - 1)) + (lv - 1) * 10) * 15;
				gold = (long)formula1_2;
				break;
				
			case 2:
				double formula2_1 = 1 * System.Math.Pow(1.1, (lv - 1)) + (lv - 1) * 1;
				status = (long)(formula2_1);
				double formula2_2 = (10 * System.Math.Pow(1.2, (lv - 1)) + (lv - 1) * 10) * 20;
				gold = (long)formula2_2;
				break;
				
			case 3:
				double formula3_1 = 10 * System.Math.Pow(1.1, (lv - 1)) + (lv - 1) * 10;
				// The base is truncated before the multiply. For hero 3, level 1 gives 10 × 7 = 70
				// and level 2 gives 21 × 7 = 147. The price is 150 at level 1 and 330 at level 2.
				status = ((long)formula3_1) * 7;
				double formula3_2 = (10 * System.Math.Pow(1.2, (lv - 1)) + (lv - 1) * 10) * 15;
				gold = (long)formula3_2;
				break;
			
			case 4:
				double formula4_1 = 10 * System.Math.Pow(1.1, (lv - 1)) + (lv - 1) * 10;
				status = ((long)formula4_1) * 5;
				double formula4_2 = (10 * System.Math.Pow(1.2, (lv - 1)) + (lv - 1) * 10) * 15;
				gold = (long)formula4_2;
				break;
				
			case 5:
				double formula5_1 = 10 * System.Math.Pow(1.1, (lv - 1)) + (lv - 1) * 10;
				status = ((long)formula5_1) * 6;
				double formula5_2 = (10 * System.Math.Pow(1.2, (lv - 1)) + (lv - 1) * 10) * 15;
				gold = (long)formula5_2;
				break;
			
			case 6:
				double formula6_1 = 10 * System.Math.Pow(1.1, (lv - 1)) + (lv - 1) * 10;
				status = ((long)formula6_1) * 4;
				double formula6_2 = (10 * System.Math.Pow(1.2, (lv - 1)) + (lv - 1) * 10) * 15;
				gold = (long)formula6_2;
				break;
		
		}

		// The boosts apply after truncation. For example, 147 × 1.2 = 176.4, which becomes 176,
		// and a price of 330 × 0.95 = 313.5 becomes 313.
		double formula = status * boostHeroATK;
		herodatabase[id].heroValue = (long)formula;
		double formula2 = gold * boostLevelupGold;
		heroRequiredGold[index] = (long)formula2;
		
	}

	/// <summary>
	/// No separate display call is needed here, because SetGrimoireATK refreshes the grimoire
	/// display itself.
	/// </summary>
	public void GrimoireATKUpgrade() {

		gameManager.GetGold(-grimoireRequiredGold);
		
		grimoireLV++;
		
		SetGrimoireATK();

		PlayerPrefs.SetInt("GRIMOIRE", grimoireLV);
		
		uiManager.CheckRequiredGoldGrimoirePanel();
		uiManager.ClickSound();
		
	}
	
	public void SetGrimoireATK() {
	
		// Level 1 gives 10 ATK and a price of 100. A boostGrimoireATK of 1.4 makes the ATK 14, and
		// a boostLevelupGold of 0.9 makes the price 90.
		double formula = 10 * System.Math.Pow(1.1, (grimoireLV - 1)) + (grimoireLV - 1) * 10;	// Status
		formula *= boostGrimoireATK;
		grimoireATK = (long)formula;
		
		double formula2 = (10 * System.Math.Pow(1.2, (grimoireLV - 1)) + (grimoireLV - 1) * 10) * 10;	// Required Gold
		formula2 *= boostLevelupGold;
		grimoireRequiredGold = (long)formula2;

		// This overwrites charaATK for all thirteen monsters, locked ones included, as grimoireATK
		// × atkFactor. It replaces whatever SetMonsterATK last wrote.
		for(int i = 1; i <= 13; i++) {
			double formula3 = grimoireATK * monsterdatabase[i].atkFactor;
			monsterdatabase[i].charaATK = (long)formula3;
		}

		uiManager.DisplayGrimoireStatus(grimoireLV, grimoireATK, grimoireRequiredGold);
		
	}
	
	/// <summary>
	/// The charaATK set here by SetMonsterATK is the value displayed, and it stays until
	/// SetGrimoireATK next runs and rewrites it for every monster.
	/// </summary>
	public void MonsterATKUpgrade(int id) {
		
		int i = id - 1;
		
		gameManager.GetGold(-monsterATKRequiredGold[i]);
		monsterdatabase[id].charaLV++;
		int newLV = monsterdatabase[id].charaLV;

		SetMonsterATK(id, newLV);
		GameInformation.SaveMonsterStatus(id, "ATK", newLV);

		uiManager.DisplayMonsterStatus(i, newLV, monsterdatabase[id].charaATK, monsterATKRequiredGold[i]);
		uiManager.CheckRequiredGoldGrimoirePanel();
		uiManager.ClickSound();
		
	}
	
	/// <summary>
	/// Unlocking raises the level, sets charaATK and the upgrade cost for it, and saves it.
	/// </summary>
	public void GrimoireUnlock(int id) {
		
		// Takes monster id from level 0 to 1 at the price in slot id - 1 of monsterUnlockGold. It
		// also refreshes the grimoire panel's gem check.
		int i = id - 1;
		
		gameManager.GetGold(-monsterUnlockGold[i]);
		UnlockManager unlockManagerScript =	gameObject.GetComponent<UnlockManager>();
		unlockManagerScript.UnlockGrimoire(id);
		monsterdatabase[id].charaLV++;
		int newLV = monsterdatabase[id].charaLV;

		SetMonsterATK(id, newLV);
		GameInformation.SaveMonsterStatus(id, "ATK", newLV);
		
		grimUnlockState++;
		uiManager.DisplayMonsterStatus(i, newLV, monsterdatabase[id].charaATK, monsterATKRequiredGold[i]);
		uiManager.CheckRequiredGoldGrimoirePanel();
		uiManager.CheckRequiredGemGrimoirePanel();
		DarkTonic.MasterAudio.MasterAudio.PlaySound("Key_InsertMetalGate");
		
	}
	
	/// <summary>
	/// With base value B, level 1 gives ATK B and a price of 5B, and level 2 gives 2.1B and 10.5B,
	/// truncated. For B = 10 that is 10 and 50, then 21 and 105. boostLevelupGold is not applied
	/// here.
	/// </summary>
	private void SetMonsterATK(int id, int lv) {
	
		int baseValue = monsterdatabase[id].nextGoldFactor1;
		int index = id - 1;
		
		double formula = baseValue * System.Math.Pow(1.1, (lv - 1)) + (lv - 1) * baseValue;
		double formula2 = (baseValue * System.Math.Pow(1.1, (lv - 1)) + (lv - 1) * baseValue) * 5;	// Required Gold
		monsterdatabase[id].charaATK = (long)formula;
		monsterATKRequiredGold[index] = (long)formula2;
	
	}
	
	/// <summary>
	/// id is 1 to 9. lv is the level being bought. For boost 4 at state 0, lv is 1 and the price is
	/// 4 × 1 = 4 gems.
	/// </summary>
	public void BoostUnlock(int id) {
		
		int i = id - 1;
		int lv = boostUnlockState[i] + 1;
		
		// The price is computed here from the current state instead of read from boostUnlockGem.
		// That keeps it correct even if SetBoostUnlockGem has not run since the last load.
		boostUnlockGem[i] = boostUnlockGemFact[i] * lv;
		gameManager.GetGem(-boostUnlockGem[i]);
		UnlockManager unlockManagerScript =	gameObject.GetComponent<UnlockManager>();
		unlockManagerScript.UnlockBoost(id, lv);

		// The boost is applied at the new level before the state is raised; the gem prices are
		// refreshed after it, so the price shown is the next purchase's.
		SetBoostValue(id, lv);
		boostUnlockState[i]++;
		PlayerPrefs.SetInt(boostPrefString[i], boostUnlockState[i]);
		SetBoostUnlockGem();

		uiManager.CheckRequiredGemBoostPanel();
		DarkTonic.MasterAudio.MasterAudio.PlaySound("Key_InsertMetalGate");
		
	}
	
	/// <summary>
	/// Unlike InitialSetBoostValue, this recomputes the dependent stats at once and notifies
	/// gameManager and the UI, because it runs during play.
	/// </summary>
	private void SetBoostValue(int id, int lv) {
		
		switch(id) {
		
			case 1:
				// Level 2 gives 1.4. SetGrimoireATK then recomputes grimoire and monster ATK and
				// refreshes the display.
				boostGrimoireATK = 1 + lv * 0.2f;
				
				SetGrimoireATK();
				
				break;
				
			case 2:
				boostHeroATK = 1 + lv * 0.2f;
				
				// Only heroes with level 1 or more are recomputed and pushed to gameManager,
				// because heroValue is multiplied by boostHeroATK.
				for(int i = 1; i <= 6; i++) {
					int index = i - 1;
					if(herodatabase[i].heroLV >= 1) {
						SetHeroStatus(i, herodatabase[i].heroLV);
						gameManager.HeroStatusSetting(i);
						uiManager.DisplayHeroStatus(index, herodatabase[i].heroLV, herodatabase[i].heroValue, heroRequiredGold[index]);
					}
				}
				
				break;
				
			case 3:
				// Level 3 gives 6.
				boostCritChance = lv * 2;

				gameManager.UpgradeHeroCritChance();
				
				break;
				
			case 4:
				boostCritDamage = lv * 20;
				
				break;
				
			case 5:
				// Level 3 gives 0.85.
				boostSkillCooldown = 1 - lv * 0.05f;
				gameManager.UpgradeSkillCooldown();
				
				break;
				
			case 6:
				boostSkillDuration = 1 + lv * 0.05f;
				
				gameManager.UpgradeSkillDuration();
				
				break;
				
			case 7:
				// Level 2 gives 0.9. The summoner HP price, the grimoire price and the hero prices
				// are recomputed; monster prices are not, since SetMonsterATK does not read this
				// field. The hero loop skips HeroStatusSetting because only the price changes.
				boostLevelupGold = 1 - lv * 0.05f;
				
				SetSummonerHP();
        		uiManager.DisplaySummonerHP(summonerLV, summonerHP, summonerHPRequiredGold);
				
				SetGrimoireATK();
			
				for(int i = 1; i <= 6; i++) {
					int index = i - 1;
					
					if(herodatabase[i].heroLV >= 1) {
						SetHeroStatus(i, herodatabase[i].heroLV);
						uiManager.DisplayHeroStatus(index, herodatabase[i].heroLV, herodatabase[i].heroValue, heroRequiredGold[index]);
					}
				}
				
				break;
				
			case 8:
				// Level 1 gives 0.2. Nothing else in this class is recomputed for this boost.
				boostChest = lv * 0.2f;
				
				break;
				
			case 9:
				// lv × 3 is an int stored in a float, so level 2 gives 6.
				boostPeddlerInterval = lv * 3;
				gameManager.UpgradePeddlerInterval();
				
				break;
		
		}
		
	}
	
	/// <summary>
	/// Sets each price to factor × (saved state + 1). It has to run after boostUnlockState changes
	/// for the displayed price to match the next purchase.
	/// </summary>
	public void SetBoostUnlockGem() {
	
		for(int i = 0; i <= 8; i++) {
			boostUnlockGem[i] = boostUnlockGemFact[i] * (boostUnlockState[i] + 1);
		}
		
	}
	
	/// <summary>
	/// Applies a saved level without touching gameManager or uiManager, for use during the load.
	/// Its formulas have to stay identical to SetBoostValue.
	/// </summary>
	private void InitialSetBoostValue(int id, int lv) {
		
		switch(id) {
		
			case 1:
				boostGrimoireATK = 1 + lv * 0.2f;
				break;
				
			case 2:
				boostHeroATK = 1 + lv * 0.2f;
				break;
				
			case 3:
				boostCritChance = lv * 2;
				break;
				
			case 4:
				boostCritDamage = lv * 20;
				break;
				
			case 5:
				boostSkillCooldown = 1 - lv * 0.05f;
				break;
				
			case 6:
				boostSkillDuration = 1 + lv * 0.05f;
				break;
				
			case 7:
				boostLevelupGold = 1 - lv * 0.05f;
				break;
				
			case 8:
				boostChest = lv * 0.2f;
				break;
				
			case 9:
				boostPeddlerInterval = lv * 3;
				break;
		
		}
	
	}
	
	/// <summary>
	/// Only saved values are reset. The level fields in memory are left as they are until
	/// SetSummonerStatus reloads them. Every hero and monster is covered, and locked ones stay
	/// locked because only levels of 1 or more are rewritten.
	/// </summary>
	public void ResetToReincarnation() {
	
		// summoner
		GameInformation.SaveSummonerLV("HP", 1);
		// Skill levels, the grimoire level and boost states are not rewritten here.
		GameInformation.SaveSummonerLV("MP", 1);
		
		// Heroes saved at 0 are left alone, so they remain locked after the reload.
		for(int i = 1; i <= 6; i++) {
			string key = "HERO" + i.ToString();
			int value  = PlayerPrefs.GetInt(key);
			if(value >= 1) {
				PlayerPrefs.SetInt(key, 1);
			}
		}
		
		for( int j = 1; j <= 13; j++) {
			if(GameInformation.LoadMonsterStatus(j, "ATK") >= 1) {
				GameInformation.SaveMonsterStatus(j, "ATK", 1);
			}
		}
		
	}
	
	public long TotalRequiredGold() {
		
		// Calculated value by stage
		double formula = 10 * System.Math.Pow(1.05, (gameManager.stageValue - 1)) + (gameManager.stageValue - 1) * 10;
		// The cast applies to formula before the multiply by 100. Stage 1 gives 10 × 100 = 1000,
		// and stage 2 gives 20.5, which becomes 20 and then 2000.
		return (long)formula * 100;
		
	}
	
	/// <summary>
	/// Returns a new Enemy with charaType set. 0 is a normal enemy, 1 a wave-10 enemy, 2 a mid boss
	/// at stage ending in 5, 3 a boss at stage ending in 0, and -1 the chest. Only the name is
	/// taken from enemydatabase.
	/// </summary>
	public Enemy DecideEnemyID (int stage, int wave) {
		
		Enemy newEnemy = null;
		
		int id = 0;
		string cName = string.Empty;
		int sValue = 0;
		long HP = 0;
		long atk = 0;
		float speed = 0;
		long gold = 0;
		
		// set enemy hp and atk value
		double formulaHP = 100 * System.Math.Pow(1.12, stage - 1) + (stage - 1) * 100;
		double formulaATK = 1 * System.Math.Pow(1.12, stage - 1) + (stage - 1) * 1;
		float baseSpeed = 4f;
		
		// Stage 1 gives HP 100, ATK 1 and gold 10. Stage 2 gives 212, 2.12 and 21.9, which
		// truncate to 212, 2 and 21.
		double formulaGold = 10 * System.Math.Pow(1.19, stage - 1) + (stage - 1) * 10;
		
		// Stage 23 gives inStage 3 and inMagnitude 2. Stage 123 gives the same, so enemy choice
		// repeats every 100 stages. Stage 100 gives 0 and 0, and the check below then sets
		// inMagnitude to 10.
		int inStage = stage % 10;
		int inMagnitude = stage / 10;
		inMagnitude %= 10;
		
		int multiHP = 1;
		int multiATK = 1;
		float multiSpeed = 1f;
		int multiGold = 1;
		
		if(inMagnitude == 0 && inStage == 0)
			inMagnitude = 10;	// 100 level - fix error
		
		int type = 0;
		
		// Wave 10 is checked before chestFlag, so a pending chest waits and its flag is not
		// cleared on a wave-10 call.
		if(wave == 10) {
		
			multiHP = 10;
			multiATK = 1;
			multiSpeed = 1f;
			multiGold = 10;
			type = 1;	// nomal boss
			
			if(inStage == 0) {	// Dragon Boss
				
				// stage % 100 is a multiple of 10 here. Stage 110 gives 10, which maps to position
				// 122, and stage 100 gives 0, which maps to 147.
				id = BossID(stage % 100);
				multiHP = 20;
				multiATK = 1;
				multiSpeed = 1f;
				multiGold = 30;
				type = 3;
			
			}else if(inStage == 5) {
			
				// Stage 5 and stage 105 both give 5, which maps to position 121.
				id = BossID(stage % 100);
				multiHP = 20;
				multiATK = 1;
				multiSpeed = 1f;
				multiGold = 30;
				type = 2;
			
			}else if(inStage == 1 || inStage == 2) {
				
				// Other wave-10 stages use positions 7 to 10 of their ten-block. Stage 12 gives
				// 17, and stage 23 falls to the next branch and gives 28.
				id = 7 + inMagnitude * 10;
			
			}else if(inStage == 3 || inStage == 4) {
			
				id = 8 + inMagnitude * 10;
			
			}else if(inStage == 6 || inStage == 7) {
			
				id = 9 + inMagnitude * 10;
			
			}else if(inStage == 8 || inStage == 9) {
			
				id = 10 + inMagnitude * 10;
			
			}
			
			sValue = stage;
			cName = enemydatabase[id].charaName;
			// Each base is truncated before the multiplier. A stage-2 wave-10 enemy gets HP 212 ×
			// 10 = 2120 and gold 21 × 10 = 210.
			HP = (long)formulaHP * multiHP;
			atk = (long)formulaATK * multiATK;
			speed = baseSpeed * multiSpeed;
			gold = (long)formulaGold * multiGold;
	
		}else if(gameManager.chestFlag == true) {
		
			id = 151;
			sValue = stage;
			cName = enemydatabase[id].charaName;
			HP = (long)formulaHP * 3;
			atk = 0;
			speed = 9999f;
			// The chest has three times the HP of a normal enemy at this stage and pays twenty
			// times its gold. Its ATK is zero and 9999 s pass between its attacks, so it never
			// strikes.
			gold = (long)formulaGold * 20;
			type = -1;	// treasur chest
			
			// The flag is cleared so that only one chest appears each time it is set.
			gameManager.chestFlag = false;
	
		}else{
		
			int low = 0;
			int high = 0;
			
			// low starts a range of three positions. Stage 23 picks 22 to 24, stage 10 picks 5 to
			// 7 (its inMagnitude is 1), and stage 100 picks 95 to 97.
			if(inStage == 1 || inStage == 2) {
			
				low = 1 + inMagnitude * 10;
				
			}else if(inStage == 3 || inStage == 4) {
			
				low = 2 + inMagnitude * 10;
				
			}else if(inStage == 5 || inStage == 6) {
			
				low = 3 + inMagnitude * 10;
			
			}else if(inStage == 7 || inStage == 8) {
			
				low = 4 + inMagnitude * 10;
				
			}else if(inStage == 9) {
			
				low = 5 + inMagnitude * 10;
				
			}else if(inStage == 0 ) {
			
				low = 5 + (inMagnitude - 1) * 10;
				
			}else {
			
				low = 1;
				
			}
			
			high = low + 3;
			
			// Random.Range with int arguments excludes its upper bound, so one of low, low + 1 or
			// low + 2 is chosen.
			int random = UnityEngine.Random.Range(low, high);	// low ~ high - 1
			id = random;
			sValue = stage;
			cName = enemydatabase[id].charaName;
			HP = (long)formulaHP;
			atk = (long)formulaATK;
			// Normal enemies also get 9999 s between attacks, the same value as the chest.
			speed = 9999f;
			gold = (long)formulaGold;
		
		}
		
		// The constructor has no type argument, so charaType is assigned afterwards.
		newEnemy = new Enemy(id, cName, sValue, HP, atk, speed, gold);
		newEnemy.charaType = type;
		return newEnemy;
		
	}
	
	/// <summary>
	/// Takes stage % 100 and maps each multiple of 5 from 0 to 95 to an enemydatabase position.
	/// DecideEnemyID calls it only for stages ending in 0 or 5.
	/// </summary>
	private int BossID(int stage) {
	
		int id = 120;
		
		if(stage == 5) {
			id = 121;	//Griffin
		}else if(stage == 10) {
			id = 122;	//Dragon
		}else if(stage == 15) {
			id = 123;	//Evil Egg
		}else if(stage == 20) {
			id = 127;	//Golem
		}else if(stage == 25) {
			id = 130;	//Phoenix
		}else if(stage == 30) {
			id = 131;	//Fire Dragon
		}else if(stage == 35) {
			id = 132;	//Wyvern
		}else if(stage == 40) {
			id = 133;	//Daemon
		}else if(stage == 45) {
			id = 134;
		}else if(stage == 50) {
			id = 135;
		}else if(stage == 55) {
			id = 136;	//Green Giant
		}else if(stage == 60) {
			id = 137;	//Scream
		}else if(stage == 65) {
			id = 138;	//Gear Dragon
		}else if(stage == 70) {
			id = 139;	//Hsien Loong
		}else if(stage == 75) {
			id = 140;	//Dark Dragon
		}else if(stage == 80) {
			id = 141;	//Back Beard
		}else if(stage == 85) {
			id = 142;	//Worm
		}else if(stage == 90) {
			id = 144;	//Orochi
		}else if(stage == 95) {
			id = 146;	//Monolith
		}else if(stage == 0) {
			id = 147;	//Shadow
		}
		
		return id;
		
	}
	
}
