/*
 * Runs one battle scene: a summoner fills 32 ground slots with random monsters, either while
 * manual summoning is switched on or during timed auto-summon, and hits reported through
 * PlayerAttackCalculation damage the first entry of enemyList. Killing that enemy pays gold, and
 * CheckWaveClear with WaveProgression then spawns the next enemy, or a final boss on wave 10 of
 * every fifth stage; the boss pauses play until FinalBossDefeated. Update drives frame timers for
 * summoning, six timed summoner skills, regeneration and a day/night cycle, all gated on the
 * static onGoing flag. Cloud spawning and play time keep running outside that gate. Stage, wave,
 * gold, gem, sound choices and session statistics go to PlayerPrefs or GameInformation, so a
 * restart resumes where play stopped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    public GameObject uiObject;
    public UIManager uiManager;
    public CharaDB charaDB;

    /// <summary>
    /// Reset to 0 in Start and then loaded through GameInformation; every change made through
    /// GetGold is saved at once.
    /// </summary>
    public long gold;
    public int gem;

    public int selectedGrimoireID = 1;

    public GameObject summonerObject;
    private Animator summonerAnimator;
    [SerializeField] private GameObject summonerCanvas;
    private SpriteRenderer summonerRenderer;
    /// <summary>
    /// Resting spot of the summoner sprite; the punch tween on each enemy hit ends by snapping back
    /// here in SummonerPositionReset.
    /// </summary>
    private Vector3 summonerPos = new Vector3(-0.53f, -0.5f, 1f);
    public GameObject magicCircle;
    private SpriteRenderer magicCircleRenderer;

    [SerializeField]
    private GameObject[] characterPrefabs = new GameObject[14];
    public GameObject smokeSPrefab;
    public GameObject smokeMPrefab;
    [SerializeField] private GameObject enemyPrefab;
    /// <summary>
    /// Set by SetSummonerStatus and LVUPSummoner; heals cap current HP against it by healing at
    /// most the missing amount.
    /// </summary>
    private long summonerMaxHP;
    public long summonerCurrentHP;

    private float circleAppearSpeed = 0.5f;
    private Color summonCircleColorinStage = new Color(0.000f, 0.959f, 1.000f);
    private Color[] magicCircleColorinStage = new Color[]{
        new Color(1.000f, 1.000f, 1.000f),
        new Color(1.000f, 0.346f, 0.346f),
       new Color(0.103f, 0.406f, 1.000f),
       new Color(0.000f, 1.000f, 0.462f),
       new Color(1.000f, 0.885f, 0.404f)
       };

    /// <summary>
    /// Counts up each frame while summoning and fires a summon when it reaches requiredCastTime, or
    /// 0.2 seconds during the speed spell.
    /// </summary>
    private float summonTimer;
    private float requiredCastTime;
    /// <summary>
    /// Rolling counters handed out by DecideUniqueID and DecideUniqueIDEnemy; InitializeGM zeroes
    /// both, so the first value issued is 1.
    /// </summary>
    private int uniqueID;
    private int uniqueIDEnemy;

    [SerializeField] private GameObject fireObject;
    [SerializeField] private GameObject waterObject;
    [SerializeField] private GameObject windObject;
    [SerializeField] private GameObject earthObject;

    /// <summary>
    /// Regeneration heals once every regenerationCap seconds until regenerationCount reaches
    /// regenerationMax. With 2 and 10 that is ten heals over 20 seconds.
    /// </summary>
    private bool regenerationFlag;
    private float regenerationTimer;
    private float regenerationCap = 2f;
    private int regenerationCount;
    private int regenerationMax = 10;
    private int regenerationValue;

    /// <summary>
    /// Each timed skill uses a flag, timer and cap trio. Its Start method zeroes the timer and
    /// raises the flag, and Update adds deltaTime while onGoing, clearing the flag once the timer
    /// reaches the cap. Start and UpgradeSkillDuration overwrite every cap from the skill database,
    /// so these serialized defaults only stand until then.
    /// </summary>
    [SerializeField] private bool atkBoostFlag;
    [SerializeField] private float atkBoostTimer;
   [SerializeField] private float atkBoostCap = 20f;

    [SerializeField] private bool speedSpellFlag;
    [SerializeField] private float speedSpellTimer;
    [SerializeField] private float speedSpellCap = 30f;

    [SerializeField] private bool goldRushFlag;
    [SerializeField] private float goldRushTimer;
    [SerializeField] private float goldRushCap = 40f;
    [SerializeField] private float goldRushValue;

    [SerializeField] private bool critBoostFlag;
    [SerializeField] private float critBoostTimer;
    [SerializeField] private float critBoostCap = 40f;

    [SerializeField] private bool monsParadeFlag;
    [SerializeField] private float monsParadeTimer;
    [SerializeField] private float monsParadeCap = 30f;
    /// <summary>
    /// Static copy of the parade state, true from SummonerSkill5MonsterParadeStart until
    /// monsParadeTimer reaches its cap; Start clears it because static values outlive a scene
    /// reload.
    /// </summary>
    public static bool monsterParading;

    [SerializeField] private bool heroBoostFlag;
    [SerializeField] private float heroBoostTimer;
    [SerializeField] private float heroBoostCap = 20f;

    /// <summary>
    /// Holds one "Summoner" entry while the summoner lives. Start and Continue add it and death
    /// removes it, and EnemyAttackCalculation only deals damage when entry 0 carries that name.
    /// </summary>
    public List<BattleSummoner> summonerList = new List<BattleSummoner>();

    public List<BattleMonster> monsterList = new List<BattleMonster>();
    private Vector3 initialPos = new Vector3(-0.15f, -0.44f, 1.5f);
    /// <summary>
    /// Filled once by ListSummonPosition with 32 slots; SummonMonster picks among them at random
    /// without checking whether a slot is occupied.
    /// </summary>
    public List<CharacterPosition> monsterPosList = new List<CharacterPosition>();
    private float xinterval = 0.25f;
    private float yinterval = 0.05f;
    private float zinterval = 0.3f;
    private int linesizex = 4;
    private int linesizey = 4;

    public List<string> goblinList = new List<string>();

    /// <summary>
    /// Entry 0 is the only target: every hit, poison tick and status skill reads or removes index
    /// 0.
    /// </summary>
    public List<BattleEnemy> enemyList = new List<BattleEnemy>();
    private Vector3 enemyInitialPos = new Vector3(0.45f, -0.465f, 1.35f);
    public List<CharacterPosition> enemyPosList = new List<CharacterPosition>();

    [SerializeField] private GameObject initialCloudFar;
    [SerializeField] private GameObject[] cloudPrefabsFar = new GameObject[3];
    private float cloudTimerFar;
    private float cloudTimerCapFar = 120f;
    private Vector3 cloudInitialPosFar = new Vector3(2.24f, 0.35f, 9.5f);
    private float cloudposYmaxFar = 0.4f;
    private float cloudposYminFar = 0.3f;

    [SerializeField] private GameObject initialCloudNear;
    [SerializeField] private GameObject[] cloudPrefabsNear = new GameObject[3];
    private float cloudTimerNear;
    private float cloudTimerCapNear = 40f;
    private Vector3 cloudInitialPosNear = new Vector3(2.24f, 0.65f, 9.5f);
    private float cloudposYmaxNear = 0.7f;
    private float cloudposYminNear = 0.6f;

    public GameObject damageTextObj;
    public GameObject critDamageText;
    public GameObject poisonTextObj;
    public GameObject goldTextObj;
    public GameObject gemTextObj;
    public GameObject healHPTextObj;
    public GameObject healMPTextObj;
    public GameObject damageTextObjPoison;
    public GameObject damageTextObjPoisonValue;
    public GameObject damageTextObjBlind;
    public GameObject damageTextObjCharm;
    public GameObject damageTextObjStun;
    public GameObject damageTextObjCurse;

    /// <summary>
    /// After Start exactly one of dayFlag and nightFlag is true; Update swaps them each time a
    /// 70-second timer runs out.
    /// </summary>
    [SerializeField] private bool nightFlag;
    [SerializeField] private float nightTimer;
    private float nightCap = 70f;
    [SerializeField] private bool dayFlag = true;
    [SerializeField] private float dayTimer;
    private float dayCap = 70f;
    private Color defaultColor = new Color(1.000f, 1.000f, 1.000f);
    private Color skyNightColor = new Color(0.655f, 0.378f, 1.000f);
    private float nightChangeSpeed = 10f;
    private Color stageNightColor = new Color(0.378f, 0.460f, 1.000f);
    private Color cloudNightColor = new Color(0.491f, 0.562f, 1.000f);
    private Color characterNightColor = new Color(0.863f, 0.882f, 1.000f);

    [SerializeField] private GameObject stageSkyObj;
    private SpriteRenderer skyRenderer;
    [SerializeField] private GameObject stageStarObj;
    private SpriteRenderer starRenderer;
    [SerializeField] private GameObject stageMainObj;
    private SpriteRenderer stageRenderer;

    [SerializeField] private GameObject[] evilEggMons = new GameObject[3];
    private Vector3[] evilEggMonsPos = new Vector3[] { new Vector3(0.9f, -0.39f, 2f), new Vector3(0.51f, -0.7f, 0.5f), new Vector3(0.36f, -0.37f, 1.35f) };
    [SerializeField] private GameObject[] golemMons = new GameObject[3];
    private Vector3[] golemMonsPos = new Vector3[] { new Vector3(0.24f, -0.66f, 0f), new Vector3(0.62f, -0.65f, 0f), new Vector3(0.93f, -0.59f, 0f) };

    [SerializeField] private GameObject merchantObject;

    /// <summary>
    /// Both are saved to the STAGE and WAVE keys on each wave change and read back in Start, where
    /// 0 (key missing) becomes 1.
    /// </summary>
    public int stageValue = 1;
    public int currentWave = 1;
    private int maxWave = 10;
    public int selectedSpellBookID = 1;

    /// <summary>
    /// Static so it survives between scripts and reloads; Start sets it true, summoner death and
    /// the final boss set it false, and Update skips all battle timers while it is false.
    /// </summary>
    public static bool onGoing = true;
    public int chestCount;
    public int chestLimit;

    public bool chestFlag;
    public bool autoSummonFlag;
    public float autoSummonTimer;
    public GameObject autoSummonTextObj;

    private float testTimer;
    private float speedTestTimer;

    [SerializeField] private GameObject finalBossPrefab;
    private GameObject finalBossObj;
    private FinalBossBehavior finalBossBehav;
    /// <summary>
    /// Chooses what a kill does: false checks for a wave clear, true hands control to the boss
    /// behaviour through FinalBossProgression.
    /// </summary>
    private bool finalBossBattle;

    [SerializeField] private GameObject bgmManager;
    private AudioSource bgmSource;
    [SerializeField] private Sprite[] soundSettingsImage = new Sprite[4];
    [SerializeField] private Image bgButton;
    [SerializeField] private Image seButton;

    [SerializeField] private GameObject[] skillObj = new GameObject[7];
    [SerializeField] private GameObject[] heroObj = new GameObject[7];
    /// <summary>
    /// True while manual summoning (SummonType2ON) is active; Update summons when either this or
    /// autoSummonFlag is set.
    /// </summary>
    private bool summoning;

    [SerializeField] private Image testcircle;
    public GameObject shadowPrefab;

    /// <summary>
    /// Percentage added to every enemy's gold reward, read from the BONUSGOLD key in Start.
    /// </summary>
    public int bonusGoldValue;

    [SerializeField] private GameObject adfuriRewardObj;
    [SerializeField] private GameObject adfuriInterObj;
    public AdfurikunMovieRewardUtility adfuriRewardScript;
    private AdfurikunMovieInterstitialUtility adfuriInterScript;

    [SerializeField] private Text interDebugText;

    private int interstitialCount;
    public bool showInter;

    [SerializeField]
    private GameObject debugPanel;
    [SerializeField]
    private Text debugOngoingState;

    [SerializeField]
    private GameObject debugInterButtons;

    /// <summary>
    /// While true, WaveProgression keeps currentWave fixed so the player repeats wave 9; EnterBoss
    /// clears it.
    /// </summary>
    private bool leveling;

 private void Start () {

        // Component lookups come first because the later setup steps call into them.
        adfuriInterScript = adfuriInterObj.GetComponent<AdfurikunMovieInterstitialUtility>();
        adfuriRewardScript = adfuriRewardObj.GetComponent<AdfurikunMovieRewardUtility>();

        Screen.orientation = ScreenOrientation.Portrait;

        uiManager = uiObject.GetComponent<UIManager>();
        uiManager.Fadein();
        charaDB = gameObject.GetComponent<CharaDB>();
        gold = 0;
        gem = 0;

        bgmSource = bgmManager.GetComponent<AudioSource>();

        // A missing key reads as 0, so background music plays on first launch; PlayBG and MuteBG
        // also store the new state back.
        int bgState = PlayerPrefs.GetInt("BGSTATE");
        if (bgState == 0)
        {
            PlayBG();
        }
        else
        {
            MuteBG();
        }

        int seState = PlayerPrefs.GetInt("SESTATE");
        if (seState == 0)
        {
            PlaySE();
        }
        else
        {
            MuteSE();
        }

        // Must run before StartWave below, because SummonEnemy picks its spawn point from
        // enemyPosList, which this fills.
        ListSummonPosition();

        chestCount = PlayerPrefs.GetInt("CHESTCOUNT");
        chestLimit = PlayerPrefs.GetInt("CHESTLIMIT");
        chestFlag = false;

        skyRenderer = stageSkyObj.GetComponent<SpriteRenderer>();
        starRenderer = stageStarObj.GetComponent<SpriteRenderer>();
        stageRenderer = stageMainObj.GetComponent<SpriteRenderer>();

        summonerAnimator = summonerObject.GetComponent<Animator>();
        summonerRenderer = summonerObject.GetComponent<SpriteRenderer>();
        magicCircleRenderer = magicCircle.GetComponent<SpriteRenderer>();
        // A zero-length fade hides the magic circle at once; it only appears when summoning
        // starts.
        magicCircleRenderer.DOFade(0f, 0f);

        // Gives EnemyAttackCalculation a living target before the first enemy spawns.
        summonerList.Add(new BattleSummoner("Summoner", 0, null));
        long displayHP = charaDB.summonerHP;

        SetSummonerStatus(displayHP, 0);

        // Activates hero slots 1 up to heroUnlockState; with 0 unlocked no hero appears.
        for (int i = 1; i <= charaDB.heroUnlockState; i++) {
            HeroSetting(i);
        }

        // Runs after the renderers are fetched because it fades magicCircleRenderer.
        InitializeGM();
        onGoing = true;
        monsterParading = false;

        currentWave = 1;
        stageValue = PlayerPrefs.GetInt("STAGE");
        if (stageValue == 0)
        {
            stageValue = 1;
        }
        currentWave = PlayerPrefs.GetInt("WAVE");
        if (currentWave == 0)
        {
            currentWave = 1;
        }

        // A saved wave of 10 or a saved LEVELING flag never resumes at the boss wave. For example,
        // saved wave 10 becomes wave 9 in leveling mode, and the boss button lets the player enter
        // the boss through EnterBoss.
        if (currentWave == 10 || PlayerPrefs.GetInt("LEVELING") == 1) {
            leveling = true;
            currentWave = 9;
            uiManager.ShowBossButton();
        }
        StartWave(stageValue, currentWave);

        // Gold and gem are loaded only after StartWave, overwriting the zeroes set earlier in
        // Start.
        gold = GameInformation.LoadGold();
        uiManager.DisplayGoldText(FormatNumber(gold));

        gem = GameInformation.LoadGem();
        uiManager.DisplayGemText(gem);
        uiManager.DisplayStageText(stageValue, currentWave);
        // The two starting clouds drift to x = -2.24 over 120 and 40 seconds and are destroyed
        // when their tween completes; new clouds are spawned right after and again on the Update
        // timers.
        initialCloudFar.transform.DOMoveX(-2.24f, 120f).OnComplete(DestroyInitialCloudFar).SetEase(Ease.Linear); //Original 2.24 and 120
        initialCloudNear.transform.DOMoveX(-2.24f, 40f).OnComplete(DestroyInitialCloudNear).SetEase(Ease.Linear); //Original 2.24 and 40
        CreateNewCloudFar();
        CreateNewCloudNear();

        // Each skill's active time is its database duration times the duration boost; for example
        // 20 seconds with a boost of 1.5 gives a 30-second cap.
        atkBoostCap = charaDB.skilldatabase[1].duration * charaDB.boostSkillDuration;
        speedSpellCap = charaDB.skilldatabase[2].duration * charaDB.boostSkillDuration;
        goldRushCap = charaDB.skilldatabase[3].duration * charaDB.boostSkillDuration;
        critBoostCap = charaDB.skilldatabase[4].duration * charaDB.boostSkillDuration;
        monsParadeCap = charaDB.skilldatabase[5].duration * charaDB.boostSkillDuration;
        heroBoostCap = charaDB.skilldatabase[6].duration * charaDB.boostSkillDuration;
        bonusGoldValue = PlayerPrefs.GetInt("BONUSGOLD");

        // Session counters start at zero; SaveStats adds them to the stored totals and zeroes them
        // again.
        playTimer = 0f;
        totalGoldearnd = 0;
        totalsummoned = 0;
        totalenemieskilled = 0;
        totalbosseskilled = 0;
        InitialBoostSetUp();
        // Runs last so an auto-summon time left from the previous session resumes with the circle
        // and animation restored.
        CheckAutoSummonTimer();
    }

    //Formulas Not used currently

    private double Clickerhero(double level) {
        return 10 * System.Math.Pow(1.05f, level - 1) + (level - 1) * 10;
    }

    private Int64 LVTest1(double lv) {
        double b = ((10 * System.Math.Pow(1.2f, (lv - 1)) + (lv - 1) * 10) * 5);
        return (Int64)b;
    }

    private Int64 LVTest2(double lv) {
        double b = (((lv * 20) + ((lv * lv) * 10)));
        return (Int64)b;
    }

    private Int64 LVTest3(double lv) {
        double b = (((10 * System.Math.Pow(1.2f, (lv - 1)) + (lv - 1) * 10) * 1));
        return (Int64)b;
    }

    private Int64 LVTest4(double lv) {
        double b = (((10 * System.Math.Pow(1.19f, (lv - 1)) + (lv - 1) * 10) * 1));
        return (Int64)b;
    }

    //Formulas Not used currently

    public string FormatNumber(Int64 value) {
        // Picks the largest suffix the value reaches and shows two decimals. For example 1,234,567
        // falls to the million branch as "1.23 M", and 999 is printed as "999". Negative values
        // skip every branch and print plainly.
        if (value >= 1000000000000000000)
            return (value / 1e18D).ToString("0.00") + " Q"; // Quintillion
        else if (value >= 1000000000000000)
            return (value / 1e15D).ToString("0.00") + " q"; // Quadrillion
        else if (value >= 1000000000000)
            return (value / 1e12D).ToString("0.00") + " T"; // trillion
        else if (value >= 1000000000)
            return (value / 1e9D).ToString("0.00") + " B"; // billions
        else if (value >= 1000000)
            return (value / 1e6D).ToString("0.00") + " M"; // millions
        else if (value >= 1000)
            return (value / 1e3D).ToString("0.00") + " K"; // thousands
        else
            return value.ToString();
    }

    public string FormatNumberOld(Int64 value) {
        return value.ToString("#,0");
    }

    /// <summary>
    /// Resets cast time to 1 second, the grimoire to 1 and both ID counters; the circle stays
    /// hidden until summoning starts.
    /// </summary>
    private void InitializeGM() {
        magicCircleRenderer.DOFade(0f, 0f);
        summonTimer = 0;
        selectedGrimoireID = 1;
        requiredCastTime = 1;
        uniqueID = 0;
        uniqueIDEnemy = 0;
    }

    private void Update () {
		
        // While onGoing is false (death, final boss, debug pause) no summoning, skill timer or
        // day/night timer advances.
        if (onGoing) {
            if (summoning || autoSummonFlag) {
                // Normal casting waits requiredCastTime; during the speed spell a fixed 0.2-second
                // interval is used instead.
                if (speedSpellFlag == false) {
                    summonTimer += Time.deltaTime;
                    if (summonTimer >= requiredCastTime) {
                        summonTimer = 0;
                        SummonMonster();
                        uiManager.AutoSummonCircleSummoned();
                        MasterAudio.PlaySound("Mystical_EnergyGlow3");
                    }
                }
                else {
                    summonTimer += Time.deltaTime;
                    if (summonTimer >= 0.2f) {
                        summonTimer = 0;
                        SummonMonster();
                        uiManager.AutoSummonCircleSummoned();
                        MasterAudio.PlaySound("Mystical_EnergyGlow3");
                    }
                }
            }

            // Auto-summon time runs down while it summons, and is kept so a restart resumes it.
            if (autoSummonFlag) {
                autoSummonTimer -= Time.deltaTime;
                SaveAutoSummonTimer();
                if (autoSummonTimer <= 0) {
                    autoSummonFlag = false;
                    EndAutoSummon();
                }
            }

            // Regeneration ticks do not depend on onGoing beyond this block: a pause freezes the
            // count, and it resumes afterwards.
            if (regenerationFlag == true) {
                regenerationTimer += Time.deltaTime;
                if (regenerationTimer >= regenerationCap) {
                    SummonerSkill1Regeneration();
                    regenerationTimer = 0;
                    regenerationCount++;

                    if (regenerationCount >= regenerationMax) {
                        regenerationFlag = false;
                    }
                }
            }

            // Expiry of each boost only lowers its flag; the boosted effect itself is read from
            // the flag at use time, for example in PlayerAttackCalculation.
            if (atkBoostFlag) {
                atkBoostTimer += Time.deltaTime;
                if (atkBoostTimer >= atkBoostCap) {
                    atkBoostFlag = false;
                    atkBoostTimer = 0;
                }
            }

            // The End method runs before the flag drops; for the speed spell it restores the
            // 1-second cast time.
            if (speedSpellFlag) {
                speedSpellTimer += Time.deltaTime;
                if (speedSpellTimer >= speedSpellCap) {
                    SummonerSkill2SpeedSpellEnd();
                    speedSpellTimer = 0;
                    speedSpellFlag = false;
                }
            }

            if (goldRushFlag) {
                goldRushTimer += Time.deltaTime;
                if (goldRushTimer >= goldRushCap) {
                    SummonerSkill3GoldRushEnd();
                    goldRushTimer = 0;
                    goldRushFlag = false;
                }
            }

            if (critBoostFlag) {
                critBoostTimer += Time.deltaTime;
                if (critBoostTimer >= critBoostCap) {
                    SummonerSkill4CriticalBoostEnd();
                    critBoostTimer = 0;
                    critBoostFlag = false;
                }
            }

            if (monsParadeFlag) {
                monsParadeTimer += Time.deltaTime;
                if (monsParadeTimer >= monsParadeCap) {
                    monsParadeFlag = false;
                    monsParadeTimer = 0;
                    monsterParading = false;
                }
            }

            if (heroBoostFlag) {
                heroBoostTimer += Time.deltaTime;
                if (heroBoostTimer >= heroBoostCap) {
                    heroBoostFlag = false;
                    heroBoostTimer = 0;
                    SummonerSkill6HeroBoostEnd();
                }
            }

            // Day and night each last 70 seconds; the swap starts a 10-second colour tween rather
            // than changing colours at once.
            if (dayFlag == true)
            {
                dayTimer += Time.deltaTime;
                if (dayTimer >= dayCap)
                {
                    dayFlag = false;
                    dayTimer = 0;
                    NightComesOn();
                    nightFlag = true;
                }
            }

            if (nightFlag == true)
            {
                nightTimer += Time.deltaTime;
                if (nightTimer >= nightCap)
                {
                    nightFlag = false;
                    nightTimer = 0;
                    DayComesOn();
                    dayFlag = true;
                }
            }


        }

        // Clouds and play time sit outside the onGoing block, so they keep advancing during the
        // final boss and after death.
        cloudTimerFar += Time.deltaTime;
        if (cloudTimerFar >= cloudTimerCapFar) {
            CreateNewCloudFar();
            cloudTimerFar = 0;
        }

        cloudTimerNear += Time.deltaTime;
        if (cloudTimerNear >= cloudTimerCapNear) {
            CreateNewCloudNear();
            cloudTimerNear = 0;
        }

        playTimer += Time.deltaTime;

    } //End of Update

    private void NightCloud() {
        GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");
        foreach(GameObject cloud in clouds)
        {
            cloud.GetComponent<SpriteRenderer>().DOColor(cloudNightColor, nightChangeSpeed);
        }
    }

    /// <summary>
    /// Manual summoning: summons then repeat in Update until SummonType2OFF. The circle is given
    /// the auto-summon colour at alpha 0 and faded in over circleAppearSpeed.
    /// </summary>
    public void SummonType2ON()
    {
        uiManager.ButtonGuardON();
        summoning = true;
        summonerAnimator.SetBool("AutoSummon", true);
        uiManager.SummonType2ON();
        Color color = uiManager.summonCircleAuto;
        magicCircleRenderer.color = new Color(color.r, color.g, color.b, 0f);
        magicCircleRenderer.DOFade(1f, circleAppearSpeed);
    }

    /// <summary>
    /// Stops manual summoning and fades the circle out; autoSummonTimer is zeroed as well.
    /// </summary>
    public void SummonType2OFF()
    {
        uiManager.ButtonGuardOFF();
        uiManager.SummonType2OFF();
        summoning = false;
        autoSummonTimer = 0;
        summonerAnimator.SetBool("AutoSummon", false);
        magicCircleRenderer.DOFade(0f, circleAppearSpeed);
    }

    /// <summary>
    /// Spawns one random unlocked monster at one of the 32 slots built by ListSummonPosition. A
    /// small random X offset keeps stacked monsters from overlapping exactly.
    /// </summary>
    private void SummonMonster()
    {
        int positionID = 0;
        // Int Range excludes the upper bound, so any index 0 to 31 is possible, and two monsters
        // can share a slot.
        positionID = UnityEngine.Random.Range(0, monsterPosList.Count);
        float randX = UnityEngine.Random.Range(-0.02f, 0.02f);
        Vector3 position = new Vector3(monsterPosList[positionID].position.x + randX, monsterPosList[positionID].position.y, monsterPosList[positionID].position.z);

        GameObject monsterObject = null;
        MonsterStatus monsStat = null;

        // grimUnlockState + 1 is the exclusive upper bound: with 3 grimoires unlocked the roll
        // gives monster 1, 2 or 3. Prefab index 0 is never chosen here.
        int unlockID = charaDB.grimUnlockState + 1;
        int monsterID = UnityEngine.Random.Range(1, unlockID);

        monsterObject = Instantiate(characterPrefabs[monsterID], position, Quaternion.identity) as GameObject;
        monsStat = monsterObject.GetComponent<MonsterStatus>();

        monsStat.CharacterBuild(monsterID, false);
        monsStat.positionID = positionID;
        string uniqueName = monsStat.uniqueName;

        monsterList.Add(new BattleMonster(uniqueName, monsterObject, monsStat));

        // Summons during the night take the night tint with zero duration, so they match monsters
        // already tinted by NightComesOn.
        if (nightFlag == true)
        {
            monsterObject.GetComponent<SpriteRenderer>().DOColor(characterNightColor, 0);
        }

        GameObject smokeObject = null;
        // Small and medium monsters get their own smoke and sound; any other size spawns none. The
        // medium smoke is rescaled only when the database gives a positive smokeScale.
        if (charaDB.monsterdatabase[monsterID].charaSize == Monster.size.Small) {
            smokeObject = Instantiate(smokeSPrefab, new Vector3(position.x, position.y, position.z - 0.01f), Quaternion.identity) as GameObject;
            MasterAudio.PlaySound("Explo_Grenade_Smoke_Edit");
        }
        else if (charaDB.monsterdatabase[monsterID].charaSize == Monster.size.Midium) {
            smokeObject = Instantiate(smokeMPrefab, new Vector3(position.x, position.y, position.z - 0.01f), Quaternion.identity) as GameObject;
            MasterAudio.PlaySound("Explo_Grenade_Incendiary");
            if (charaDB.monsterdatabase[monsterID].smokeScale > 0) {
                smokeObject.transform.localScale = new Vector3(charaDB.monsterdatabase[monsterID].smokeScale, charaDB.monsterdatabase[monsterID].smokeScale, 1f);
            }
        }

        totalsummoned++;
    }

    /// <summary>
    /// Returns 1 to 999 and then wraps: from 999 the counter reaches 1000 and is reset to 1.
    /// </summary>
    public int DecideUniqueID()
    {
        uniqueID++;
        if (uniqueID >= 1000)
        {
            uniqueID = 1;
        }
        return uniqueID;
    }

    public int DecideUniqueIDEnemy()
    {
        uniqueIDEnemy++;
        if(uniqueIDEnemy >= 1000)
        {
            uniqueIDEnemy = 1;
        }
        return uniqueIDEnemy;
    }

    /// <summary>
    /// Spawns at one of the nine enemy slots, jittered by up to 0.02 on x and y, and appends the
    /// enemy to the end of enemyList so it waits its turn behind the current target.
    /// </summary>
    public void SummonEnemy(Enemy enemy)
    {
        int positionID = 0;
        positionID = UnityEngine.Random.Range(0, enemyPosList.Count);
        float randX = UnityEngine.Random.Range(-0.02f, 0.02f);
        float randY = UnityEngine.Random.Range(-0.02f, 0.02f);
        Vector3 position = new Vector3(enemyPosList[positionID].position.x + randX, enemyPosList[positionID].position.y + randY, enemyPosList[positionID].position.z);

        GameObject enemyObject = null;
        EnemyBehavior behav = null;

        enemyObject = Instantiate(enemyPrefab, position, Quaternion.identity) as GameObject;
        behav = enemyObject.GetComponent<EnemyBehavior>();
        behav.CharacterBuild(enemy);
        string charaName = behav.charaName;
        long charaHP = enemy.charaHP;

        enemyList.Add(new BattleEnemy(charaName, charaHP, enemyObject, behav));

        // For enemy ID 151 all five status flags are set on enemyList[0], the entry status skills
        // and attacks work on.
        if(enemy.charaID == 151)
        {
            enemyList[0].isBlind = true;
            enemyList[0].isCharm = true;
            enemyList[0].isCurse = true;
            enemyList[0].isPoison = true;
            enemyList[0].isStun = true;
        }

        if (nightFlag == true)
        {
            enemyObject.GetComponent<SpriteRenderer>().DOColor(characterNightColor, 0);
        }
        // The int Range gives 0 to 99. With chestChance 2 the values 0, 1 and 2 pass, so 3 in 100
        // spawns raise chestFlag; nothing here lowers it again.
        float random = UnityEngine.Random.Range(0, 100);
        float chestChance = 2f + charaDB.boostChest;
        if (random <= chestChance)
        {
            chestFlag = true;
        }
    }

    /// <summary>
    /// Takes negative values too (Continue, DebugGold); only gains of 1 or more count towards the
    /// lifetime gold statistic.
    /// </summary>
    public void GetGold(long value)
    {
        gold += value;
        GameInformation.SaveGold(gold);
        uiManager.DisplayGoldText(FormatNumber(gold));
        if(value >= 1)
        {
            totalGoldearnd += value;
        }
    }

    public void GetGem(int value)
    {
        gem += value;
        GameInformation.SaveGem(gem);
        uiManager.DisplayGemText(gem);
    }

    public void PlayerAttackCalculation(long atk, float crit, int lv)
    {
        // A hit that lands after its enemy has gone does nothing.
        if (enemyList.Count == 0)
        {
            return;
        }
        // Attack boost uses long arithmetic before the float conversion: atk 7 gives 7 * 120 / 100
        // = 8, dropping the fraction.
        float attackValue = atk;

        if (atkBoostFlag)
        {
            attackValue = atk * 120 / 100;
        }

        // The roll is an int from 0 to 99, so crit 5 hits on 6 of 100 values; the critical boost
        // adds 50 points to the chance for this hit only.
        float random = UnityEngine.Random.Range(0, 100);
        if(critBoostFlag)
        {
            crit += 50f;
        }
        bool isCrit = false;
        // A critical hit doubles the damage plus boostCritDamage percent: 120 with boostCritDamage
        // 40 gives 120 * 240 / 100 = 288.
        if (random <= crit)
        {
            attackValue = (attackValue * (200 + charaDB.boostCritDamage)) / 100;
            isCrit = true;
        }
        
        // The ±5% roll is truncated to a whole number: 120 * 1.03 = 123.6 deals 123. The same roll
        // later scales the gold reward.
        double randomLv = UnityEngine.Random.Range(0.95f, 1.05f);
        double randomAttackValue = attackValue * randomLv;
        randomAttackValue = (long)randomAttackValue;
        if (randomAttackValue <= 0){
            randomAttackValue = 0;
        }
        // HP on the list entry decides death; the behaviour's Damaged call only receives the
        // amount for its own display.
        enemyList[0].charaHP -= (long)randomAttackValue;
        enemyList[0].enemyBevaviour.Damaged((long)randomAttackValue, isCrit);
        dpsValue += (int)randomAttackValue;
        if (enemyList[0].charaHP <= 0)
        {
            // Reward = charaGold raised by bonusGoldValue percent, plus goldRushValue percent,
            // times the hit's roll. For example 50 gold with a 20% bonus is 60, with a 10% gold
            // rush 66, and with a roll of 1.02 it becomes 67.32 and 67 is paid.
            double gold = enemyList[0].enemyBevaviour.charaGold * (100 + bonusGoldValue) / 100;
            double goldRushBonus = (gold / 100) * goldRushValue;
            gold = (gold + goldRushBonus) * randomLv;
            GetGold((long)gold);
            enemyList[0].enemyBevaviour.ShowObtainedGoldText(FormatNumber((long)gold));
            enemyList[0].enemyBevaviour.Dead();
            // The dead enemy is removed before the wave check, so CheckWaveClear sees an empty
            // list when it was the last.
            enemyList.RemoveAt(0);
            if (!finalBossBattle)
            {
                CheckWaveClear();
            }
            else
            {
                FinalBossProgression();
            }
        }
    }

    public void EnemyAttackCalculation(long atk, float accuracy, int lv)
    {
        // Accuracy is compared with an int roll 0 to 99 in the same way as crit; a failed roll
        // shows "Miss".
        float random = UnityEngine.Random.Range(0, 100);
        if (random <= accuracy)
        {
            float randomLv = UnityEngine.Random.Range(0.95f, 1.05f);
            double attackValue = atk * randomLv;
            // Damage is floored at 1 before the knight's defence, and the defence may then reduce
            // it to 0. For example atk 50 with a roll of 1.02 is 51, and with knightDEF 20 the
            // summoner loses 31.
            if (attackValue <= 1)
            {
                attackValue = 1;
            }
            attackValue = (long)attackValue;
            if (summonerList[0].charaName == "Summoner")
            {
                // knightAnimator is only fetched in HeroSetting when knightDEF is 1 or more, which
                // matches this guard.
                if (knightDEF >= 1)
                {
                    knightAnimator.SetTrigger("AttackTrig");
                    attackValue = attackValue - knightDEF;
                    if (attackValue <= 0)
                    {
                        attackValue = 0;
                    }
                }
                summonerCurrentHP -= (long)attackValue;
                MasterAudio.PlaySound("Punch_Boxing_BodyHit01");
                uiManager.SummonerHPChange(summonerMaxHP, summonerCurrentHP, FormatNumber(summonerCurrentHP));
                ShowSummonerDamageText(FormatNumber((long)attackValue));
                summonerObject.transform.DOPunchPosition(new Vector3(0.01f, 0f), 0.3f, 10).OnComplete(SummonerPositionReset);
                // On death HP is clamped to 0, the summoner entry is removed and onGoing stops all
                // battle timers before the game-over panel shows.
                if (summonerCurrentHP <= 0)
                {
                    summonerCurrentHP = 0;
                    uiManager.SummonerHPChange(summonerMaxHP, summonerCurrentHP, FormatNumber(summonerCurrentHP));
                    summonerList.RemoveAt(0);
                    summonerAnimator.SetTrigger("DeadTrig");
                    onGoing = false;
                    uiManager.ShowGameOverPanel(stageValue);
                    MasterAudio.PlaySound("Book_Drop_Carpet01", 1, null, 0.4f);
                    MasterAudio.PlaySound("Hit_DeepHugeChestThump2", 1, null, 0.9f);
                    MasterAudio.PlaySound("Hit_Wood_DeepImpact2", 1, null, 1.2f);

                    // Storing the leveling state lets Start put a restarted game back at wave 9 in
                    // leveling mode.
                    if (leveling)
                    {
                        PlayerPrefs.SetInt("LEVELING", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("LEVELING", 0);
                    }

                    // Skill slots 1 to 6 of skillObj are saved; index 0 is not used by this loop
                    // or by the other skill loops.
                    for (int i = 1; i <= 6; i++)
                    {
                        string timerPref = "SKILLTIMER" + i.ToString();
                        float timerValue = skillObj[i].GetComponent<SkillController>().skillTimer;
                        PlayerPrefs.SetFloat(timerPref, timerValue);
                    }

                    float merchantTimerValue = merchantObject.GetComponent<MechantBehavior>().hideTimer;
                    PlayerPrefs.SetFloat("MERCHANT", merchantTimerValue);
                    SaveStats();
                }
            }
            else
            {

            }
        }
        else
        {
            if (summonerList[0].charaName == "Summoner")
            {
                //Miss Effect
                ShowSummonerDamageText("Miss");
            }
            else
            {

            }
            MasterAudio.PlaySound("Swish_Swing_Baseball_Bat3");
        }
    }

    public void PlayerSkillBlind(int value)
    {
        enemyList[0].isBlind = true;
        enemyList[0].enemyBevaviour.isBlind = true;
        enemyList[0].enemyBevaviour.Blinded(value);
        enemyList[0].enemyBevaviour.ShowDamageTextBlind();
    }

    /// <summary>
    /// Poison only marks the target and sets the damage per tick; ticks come back through
    /// PoisonCalculation.
    /// </summary>
    public void PlayerSkillPoison(int value)
    {
        enemyList[0].isPoison = true;
        enemyList[0].enemyBevaviour.isPoison = true;
        enemyList[0].enemyBevaviour.poisonDamage = value;
        enemyList[0].enemyBevaviour.ShowDamageTextPoison();
    }

    /// <summary>
    /// A poison kill pays the bonus and gold-rush percentages like a hit but applies no random
    /// factor, and it goes through the same wave or boss check.
    /// </summary>
    public void PoisonCalculation(int atk)
    {
        enemyList[0].charaHP -= atk;
        if (enemyList[0].charaHP <= 0)
        {
            float gold = enemyList[0].enemyBevaviour.charaGold * (100 + bonusGoldValue) / 100L;
            float goldRushBonus = (gold / 100) * goldRushValue;
            gold = gold + goldRushBonus;
            GetGold((long)gold);
            enemyList[0].enemyBevaviour.ShowObtainedGoldText(FormatNumber((long)gold));
            enemyList[0].enemyBevaviour.Dead();
            enemyList.RemoveAt(0);
            if (!finalBossBattle)
            {
                CheckWaveClear();
            }
            else
            {
                FinalBossProgression();
            }
            
        }
    }

    public void PlayerSkillCharm(int value)
    {
        enemyList[0].isCharm = true;
        enemyList[0].enemyBevaviour.isCharm = true;
        enemyList[0].enemyBevaviour.Charmed(value);
        enemyList[0].enemyBevaviour.ShowDamageTextCharm();
    }

    public void PlayerSkillStun(float value)
    {
        enemyList[0].isStun = true;
        enemyList[0].enemyBevaviour.Stuned(value);
        // The stun text appears 0.3 seconds later and is shown on whichever enemy is first in the
        // list at that moment.
        Invoke("ShowStunText", 0.3f);
    }

    private void ShowStunText()
    {
        enemyList[0].enemyBevaviour.ShowDamageTextStun();
    }

    /// <summary>
    /// Walks the monster list from newest to oldest and enchants the first monster not yet
    /// enchanted. It stops at index -1, enchanting nobody, if every monster is enchanted or none
    /// is on the field.
    /// </summary>
    public void PlayerSkillEnchant(int value)
    {
        bool targetSolid = false;
        int count = monsterList.Count - 1;
        while (!targetSolid && count >= 0)
        {
            if (!monsterList[count].monsStatus.isEnchant)
            {
                monsterList[count].monsStatus.isEnchant = true;
                monsterList[count].monsStatus.enchantedATK = value;
                break;
            }
            else
            {
                count--;
                if (count <0)
                {
                    break;
                }
                else
                {
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Same newest-first scan as PlayerSkillEnchant, using isWarCried instead; the value is added to
    /// the monster's atk.
    /// </summary>
    public void PlayerSkillWarCry(int value)
    {
        bool targetSolid = false;
        int count = monsterList.Count - 1;
        while (!targetSolid && count >= 0)
        {
            if (!monsterList[count].monsStatus.isWarCried)
            {
                monsterList[count].monsStatus.isWarCried = true;
                monsterList[count].monsStatus.atk += value;
                break;
            }
            else
            {
                count--;
                if (count <0)
                {
                    break;
                }
                else
                {
                    continue;
                }
            }
        }
    }

    public void PlayerSkillCurse(int value)
    {
        enemyList[0].isCurse = true;
        enemyList[0].enemyBevaviour.Cursed(value);
        enemyList[0].enemyBevaviour.ShowDamageTextCurse();
    }

    public void SummonerSkill1ATKBoost()
    {
        atkBoostTimer = 0;
        atkBoostFlag = true;
    }

    /// <summary>
    /// The heal amount is taken from skill 1 of the database at start; the ticks themselves come
    /// from Update.
    /// </summary>
    public void SummonerSkill1RegenerationStart()
    {
        regenerationTimer = 0;
        regenerationCount = 0;
        regenerationFlag = true;
        regenerationValue = charaDB.skilldatabase[1].skillValue;
    }

    /// <summary>
    /// Each tick heals at most the missing HP: at 95 of 100 with a skill value of 10, only 5 is
    /// restored and "+5" shown.
    /// </summary>
    private void SummonerSkill1Regeneration()
    {
        long missing = summonerMaxHP - summonerCurrentHP;
        long bonus = regenerationValue;
        if(missing < bonus)
        {
            bonus = missing;
        }
        summonerCurrentHP = summonerCurrentHP + bonus;
        Vector3 position = new Vector3(-0.53f, -0.5f, 0.99f);
        Instantiate(waterObject, position, Quaternion.identity);
        MasterAudio.PlaySound("Magic_Spell_Heal8");
        uiManager.SummonerHPChange(summonerMaxHP, summonerCurrentHP, FormatNumber(summonerCurrentHP));
        ShowSummonerHealHPText(bonus.ToString());
    }

    /// <summary>
    /// Also sets requiredCastTime to 0.01, but Update uses the fixed 0.2-second interval while
    /// speedSpellFlag is set; the End method puts the cast time back to 1.
    /// </summary>
    public void SummonerSkill2SpeedSpellStart()
    {
        speedSpellTimer = 0;
        requiredCastTime = 0.01f;
        speedSpellFlag = true;
    }

    private void SummonerSkill2SpeedSpellEnd()
    {
        requiredCastTime = 1;
    }

    /// <summary>
    /// goldRushValue stays at the database value until the End method zeroes it, so kills in
    /// between pay that extra percentage.
    /// </summary>
    public void SummonerSkill3GoldRushStart()
    {
        goldRushTimer = 0;
        goldRushFlag = true;
        goldRushValue = charaDB.skilldatabase[3].skillValue;
    }

    private void SummonerSkill3GoldRushEnd()
    {
        goldRushValue = 0;
    }

    public void SummonerSkill4CriticalBoostStart()
    {
        critBoostTimer = 0;
        critBoostFlag = true;
    }

    private void SummonerSkill4CriticalBoostEnd()
    {

    }

    /// <summary>
    /// Sets the static monsterParading together with the timed flag; Update clears both when
    /// monsParadeCap is reached.
    /// </summary>
    public void SummonerSkill5MonsterParadeStart()
    {
        monsterParading = true;
        monsParadeFlag = true;
    }

    /// <summary>
    /// Hero slot 1 is the healer and uses HealerBehavior. Slot 2 (the knight) gets no boost. Slots
    /// 3–6 use HeroBehavior. Only the heroes on the field are boosted, since a locked hero's Start
    /// has not run.
    /// </summary>
    public void SummonerSkill6HeroBoostStart() {
        heroBoostTimer = 0;
        heroBoostFlag = true;
        if (heroObj[1].activeSelf)
        {
            heroObj[1].GetComponent<HealerBehavior>().BoostStart();
        }
        for (int i = 3; i <= 6; i++)
        {
            if (heroObj[i].activeSelf)
            {
                heroObj[i].GetComponent<HeroBehavior>().BoostStart();
            }
        }
    }

    private void SummonerSkill6HeroBoostEnd() {
        if (heroObj[1].activeSelf)
        {
            heroObj[1].GetComponent<HealerBehavior>().BoostEnd();
        }
        for (int i = 3; i <= 6; i++)
        {
            if (heroObj[i].activeSelf)
            {
                heroObj[i].GetComponent<HeroBehavior>().BoostEnd();
            }
        }
    }

    private void SummonerPositionReset()
    {
        summonerObject.transform.position = summonerPos;
    }

    /// <summary>
    /// Builds two 4x4 monster grids in index order 0 to 15 and then 16 to 31. Columns i step x by
    /// -0.25 and rows j step x by -0.05, y by -0.05 and z by -0.3. In the first grid, slot 0 is
    /// (-0.05, -0.44, 1.5) and slot 1 is (-0.1, -0.49, 1.2).
    /// </summary>
    private void ListSummonPosition()
    {
        int count = 0;
        for (int i = 0; i < linesizex; i++)
        {
            for (int j =0; j < linesizey; j++)
            {
                float x = initialPos.x + ((xinterval * i) * -1f) + ((0.05f * j) * -1f) +0.1f;
                float y = initialPos.y + ((yinterval * j) * -1f);
                float z = initialPos.z + ((zinterval * j) * -1f);

                Vector3 position = new Vector3(x, y, z);
                monsterPosList.Add(new CharacterPosition(count, position));
                count++;
            }
        }

        // The second grid repeats the first without the +0.1 x shift, so slot 16 sits at x =
        // -0.15, just left of slot 0.
        for (int i = 0; i < linesizex; i++)
        {
            for (int j = 0; j < linesizey; j++)
            {
                float x = initialPos.x + ((xinterval * i) * -1f) + ((0.05f * j) * -1f);
                float y = initialPos.y + ((yinterval * j) * -1f);
                float z = initialPos.z + ((zinterval * j) * -1f);

                Vector3 position = new Vector3(x, y, z);
                monsterPosList.Add(new CharacterPosition(count, position));
                count++;
            }
        }

        //Enemy

        int enemycount = 0;
        float enemyxinterval = 0.07f;
        float enemyyinterval = 0.05f;
        float enemyzinterval = 0.3f;

        // Nine enemy slots: columns step x by +0.07 and rows step y by -0.05 and z by -0.3. For
        // example i = 2, j = 2 gives (0.59, -0.565, 0.75).
        for (int i =0; i<3; i++)
        {
            for(int j=0; j<3;j++)
            {
                float x = enemyInitialPos.x + ((enemyxinterval * i ));
                float y = enemyInitialPos.y +((enemyyinterval * j) * -1f);
                float z = enemyInitialPos.z +((enemyzinterval * j) * -1f);

                Vector3 position = new Vector3(x, y, z);
                enemyPosList.Add(new CharacterPosition(enemycount, position));
                enemycount++;
            }
        }

    }

    private Vector3 DecideMonsterPosition()
    {
        Vector3 position = new Vector3(0f, 0f, 0f);
        foreach (CharacterPosition Pos in monsterPosList)
        {
            if (!Pos.isActive)
            {
                position = Pos.position;
                break;
            }
        }

        return position;
    }

    /// <summary>
    /// Starts the summoner at full HP; the mp argument is not stored.
    /// </summary>
    private void SetSummonerStatus(long hp, int mp)
    {
        summonerMaxHP = hp;
        summonerCurrentHP = summonerMaxHP;
        uiManager.SummonerHPChange(summonerMaxHP, summonerCurrentHP, FormatNumber(summonerCurrentHP));
    }

    /// <summary>
    /// Current HP rises by the gain instead of being refilled, so missing HP carries over a
    /// level-up.
    /// </summary>
    public void LVUPSummoner(long newhp, int newmp, long hpplus, int mpplus)
    {
        summonerMaxHP = newhp;
        summonerCurrentHP = summonerCurrentHP + hpplus;
        uiManager.SummonerHPChange(summonerMaxHP, summonerCurrentHP, FormatNumber(summonerCurrentHP));
    }

    /// <summary>
    /// Changing grimoire resets the cast time to 1 second, or to the speed-spell value while that
    /// skill runs. The circle colour is left alone during auto-summon so its colour stays.
    /// </summary>
    public void SetGrimoire(int value)
    {
        selectedGrimoireID = value;
        requiredCastTime = 1f;
        if (speedSpellFlag == true)
        {
            requiredCastTime = 0.01f;
        }
        if (!autoSummonFlag)
        {
            uiManager.ChangeCircleColor();
            magicCircleRenderer.color = summonCircleColorinStage;
            magicCircleRenderer.DOFade(0f, 0f);
        }
    }

    public void InStageCircleColorSetSummon()
    {
        if (!autoSummonFlag) {
            magicCircleRenderer.color = summonCircleColorinStage;
            magicCircleRenderer.DOFade(0f, 0f);
        }
    }

    /// <summary>
    /// Uses selectedSpellBookID as an index into the five in-stage colours, so it must stay within
    /// 0 to 4.
    /// </summary>
    public void InStageCircleColorSetMagic()
    {
        if (!autoSummonFlag)
        {
            magicCircleRenderer.color = magicCircleColorinStage[selectedSpellBookID];
            magicCircleRenderer.DOFade(0f, 0f);
        }
    }

    private void StartWave(int stage, int wave)
    {
        // The enemy for a stage and wave comes from the database; this method only spawns it.
        Enemy enemy = charaDB.DecideEnemyID(stage, wave);
        SummonEnemy(enemy);
    }

    private void WaveProgression()
    {
        // In leveling mode the wave number is held, so the same wave is fought again after each
        // kill.
        if (!leveling)
        {
            currentWave++;
        }
       
        // Wave 10 is still played; only the increment past it rolls over. For example wave 10
        // cleared becomes wave 11, which becomes wave 1 of the next stage, and HIGHESTSTAGE is
        // raised if the new stage beats it.
        if (currentWave > maxWave)
        {
            currentWave = 1;
            PlayerPrefs.SetInt("STAGE", stageValue + 1);
            stageValue++;
            int highestStage = PlayerPrefs.GetInt("HIGHESTSTAGE");
            if (highestStage < stageValue)
            {
                PlayerPrefs.SetInt("HIGHESTSTAGE", stageValue);
            }
        }
        PlayerPrefs.SetInt("WAVE", currentWave);
        uiManager.DisplayStageText(stageValue, currentWave);
        // On stages 5, 10, 15 and so on, wave 10 is the final boss instead of a normal spawn;
        // every other wave spawns one enemy.
        if (stageValue % 5 == 0 && currentWave == 10)
        {
            StartFinalBoss();
        }
        else
        {
            StartWave(stageValue, currentWave);
        }


    }

    /// <summary>
    /// Called after each kill and after the boss; the wave only advances once every enemy in the
    /// list is gone.
    /// </summary>
    public void CheckWaveClear()
    {
        if (enemyList.Count == 0)
        {
            WaveProgression();
        }
    }

    /// <summary>
    /// Stops all timers and locks every button while the boss prefab runs its sequence; nothing is
    /// added to enemyList here.
    /// </summary>
    private void StartFinalBoss()
    {
        onGoing = false;
        uiManager.AllButtonGuardOn();
        finalBossBattle = true;
        finalBossObj = Instantiate(finalBossPrefab, new Vector3(0.45f, -0.5f, 1f), Quaternion.identity) as GameObject;
        finalBossBehav = finalBossObj.GetComponent<FinalBossBehavior>();
    }

    /// <summary>
    /// Each kill during the boss battle re-pauses play and lets the boss behaviour decide what
    /// happens next.
    /// </summary>
    private void FinalBossProgression()
    {
        onGoing = false;
        uiManager.AllButtonGuardOn();
        finalBossBehav.CheckBossState();
    }

    /// <summary>
    /// Play resumes only if the summoner is still alive. The wave check then advances from wave 10
    /// to the next stage, and the boss object is destroyed one second later.
    /// </summary>
    public void FinalBossDefeated()
    {
        finalBossBattle = false;
        if(summonerCurrentHP >= 1)
        {
            onGoing = true;
        }
        uiManager.AllButtonGuardOff();
        CheckWaveClear();
        Destroy(finalBossObj, 1f);
    }

    /// <summary>
    /// Int Range picks prefab 0, 1 or 2 and the float Range picks a height between the limits. New
    /// clouds start at x = 2.24, where the initial ones began.
    /// </summary>
    private void CreateNewCloudFar()
    {
        int cloudID = UnityEngine.Random.Range(0, 3);
        float posY = UnityEngine.Random.Range(cloudposYminFar, cloudposYmaxFar);
        Vector3 position = new Vector3(cloudInitialPosFar.x, posY, cloudInitialPosFar.z);

        GameObject cloudObject = null;
        cloudObject = Instantiate(cloudPrefabsFar[cloudID], position, Quaternion.identity) as GameObject;

        if (nightFlag == true)
        {
            cloudObject.GetComponent<SpriteRenderer>().DOColor(cloudNightColor, 0);
        }
    }

        private void CreateNewCloudNear()
    {
        int cloudID = UnityEngine.Random.Range(0, 3);
        float posY = UnityEngine.Random.Range(cloudposYminNear, cloudposYmaxNear);
        Vector3 position = new Vector3(cloudInitialPosNear.x, posY, cloudInitialPosNear.z);

        GameObject cloudObject = null;
        cloudObject = Instantiate(cloudPrefabsNear[cloudID], position, Quaternion.identity) as GameObject;

        if (nightFlag == true)
        {
            cloudObject.GetComponent<SpriteRenderer>().DOColor(cloudNightColor, 0);
        }
    }

    private void DestroyInitialCloudFar()
    {
        Destroy(initialCloudFar);
    }

    private void DestroyInitialCloudNear()
    {
        Destroy(initialCloudNear);
    }

    /// <summary>
    /// Each floating text is parented to the summoner's canvas and reset to its local origin so it
    /// appears over the summoner at unit scale.
    /// </summary>
    private void ShowSummonerDamageText(string damageValue)
    {
        GameObject floatingText = Instantiate(damageTextObj, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        floatingText.transform.SetParent(summonerCanvas.transform);
        floatingText.transform.localPosition = new Vector3(0f, 0f, 0f);
        floatingText.transform.localScale = new Vector3(1f, 1f, 1f);
        floatingText.GetComponent<FloatingText>().DisplayText(damageValue, 40f);
    }

    private void ShowSummonerHealHPText(string healValue)
    {
        GameObject floatingText = Instantiate(healHPTextObj, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        floatingText.transform.SetParent(summonerCanvas.transform);
        floatingText.transform.localPosition = new Vector3(0f, 0f, 0f);
        floatingText.transform.localScale = new Vector3(1f, 1f, 1f);
        floatingText.GetComponent<FloatingText>().DisplayText("+" + healValue, 40f);
    }

    private void ShowSummonerHealMPText(string healValue)
    {
        GameObject floatingText = Instantiate(healMPTextObj, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        floatingText.transform.SetParent(summonerCanvas.transform);
        floatingText.transform.localPosition = new Vector3(0f, 0f, 0f);
        floatingText.transform.localScale = new Vector3(1f, 1f, 1f);
        floatingText.GetComponent<FloatingText>().DisplayText("+" + healValue, 40f);
    }

    public void DisappearGoblin()
    {
        goblinList.RemoveAt(0);
    }

    /// <summary>
    /// Tweens the sky, stars, stage, summoner, merchant and every tagged object to night colours
    /// over nightChangeSpeed seconds. Objects created later pick up the tint in their own spawn
    /// code.
    /// </summary>
    private void NightComesOn()
    {
        skyRenderer.DOColor(skyNightColor, nightChangeSpeed);
        starRenderer.DOFade(1f, nightChangeSpeed);
        stageRenderer.DOColor(stageNightColor, nightChangeSpeed);
        summonerRenderer.DOColor(characterNightColor, nightChangeSpeed);
        merchantObject.GetComponent<SpriteRenderer>().DOColor(characterNightColor, nightChangeSpeed);

        GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");
        foreach (GameObject cloud in clouds)
        {
            cloud.GetComponent<SpriteRenderer>().DOColor(cloudNightColor, nightChangeSpeed);
        }

        // Monsters, enemies and walls flagged isDisappearing are skipped; followers and heroes
        // have no such check.
        GameObject[] monsterObjs = GameObject.FindGameObjectsWithTag("Monster");
        foreach (GameObject monsterObj in monsterObjs)
        {
            bool isdis = monsterObj.GetComponent<MonsterStatus>().isDisappearing;
            if (isdis == false)
            {
                monsterObj.GetComponent<SpriteRenderer>().DOColor(characterNightColor, nightChangeSpeed);
            }
        }

        GameObject[] enemyObjs = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemyObj in enemyObjs)
        {
            bool isdis = enemyObj.GetComponent<EnemyBehavior>().isDisappearing;
            if (isdis == false)
            {
                enemyObj.GetComponent<SpriteRenderer>().DOColor(characterNightColor, nightChangeSpeed);
            }
        }

        GameObject[] wallObjs = GameObject.FindGameObjectsWithTag("Wall");
        foreach (GameObject wallObj in wallObjs)
        {
            bool isdis = wallObj.GetComponent<Earth>().isDisappearing;
            if (isdis == false)
            {
                wallObj.GetComponent<SpriteRenderer>().DOColor(characterNightColor, nightChangeSpeed);
            }
        }

        GameObject[] followers = GameObject.FindGameObjectsWithTag("Followers");
        foreach (GameObject follower in followers)
        {
            follower.GetComponent<SpriteRenderer>().DOColor(characterNightColor, nightChangeSpeed);
        }

        GameObject[] heroes = GameObject.FindGameObjectsWithTag("Heroes");
        foreach (GameObject hero in heroes) {
            hero.GetComponent<SpriteRenderer>().DOColor(characterNightColor, nightChangeSpeed);
        }

    }

    /// <summary>
    /// Mirror of NightComesOn: the same objects tween back to white while the stars fade out.
    /// </summary>
    private void DayComesOn()
    {
        skyRenderer.DOColor(defaultColor, nightChangeSpeed);
        starRenderer.DOFade(0f, nightChangeSpeed);
        stageRenderer.DOColor(defaultColor, nightChangeSpeed);
        summonerRenderer.DOColor(defaultColor, nightChangeSpeed);
        merchantObject.GetComponent<SpriteRenderer>().DOColor(defaultColor, nightChangeSpeed);

        GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");
        foreach (GameObject cloud in clouds)
        {
            cloud.GetComponent<SpriteRenderer>().DOColor(defaultColor, nightChangeSpeed);
        }

        GameObject[] monsterObjs = GameObject.FindGameObjectsWithTag("Monster");
        foreach (GameObject monsterObj in monsterObjs)
        {
            bool isdis = monsterObj.GetComponent<MonsterStatus>().isDisappearing;
            if (isdis == false)
            {
                monsterObj.GetComponent<SpriteRenderer>().DOColor(defaultColor, nightChangeSpeed);
            }
        }

        GameObject[] enemyObjs = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemyObj in enemyObjs)
        {
            bool isdis = enemyObj.GetComponent<EnemyBehavior>().isDisappearing;
            if (isdis == false)
            {
                enemyObj.GetComponent<SpriteRenderer>().DOColor(defaultColor, nightChangeSpeed);
            }
        }

        GameObject[] wallObjs = GameObject.FindGameObjectsWithTag("Wall");
        foreach (GameObject wallObj in wallObjs)
        {
            bool isdis = wallObj.GetComponent<Earth>().isDisappearing;
            if (isdis == false)
            {
                wallObj.GetComponent<SpriteRenderer>().DOColor(defaultColor, nightChangeSpeed);
            }
        }

        GameObject[] followers = GameObject.FindGameObjectsWithTag("Followers");
        foreach (GameObject follower in followers)
        {
            follower.GetComponent<SpriteRenderer>().DOColor(defaultColor, nightChangeSpeed);
        }

        GameObject[] heroes = GameObject.FindGameObjectsWithTag("Heroes");
        foreach (GameObject hero in heroes) {
            hero.GetComponent<SpriteRenderer>().DOColor(defaultColor, nightChangeSpeed);
        }
    }

    public void SceneLoadTitle()
    {
        SceneManager.LoadScene("Title");
    }

    public void SceneLoadBattle()
    {
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Pays the continue cost through GetGold and restores full HP. It re-adds the summoner entry
    /// so enemy attacks can land again, then resumes timers. The six zero-length fades blink the
    /// sprite at 0.2-second steps and leave it visible at 1.4 seconds.
    /// </summary>
    public void Continue(long goldValue)
    {
        GetGold(-goldValue);
        summonerCurrentHP = summonerMaxHP;
        uiManager.SummonerHPChange(summonerMaxHP, summonerCurrentHP, FormatNumber(summonerCurrentHP));
        summonerList.Add(new BattleSummoner("Summoner", 0, null));
        summonerAnimator.SetTrigger("ContinueTrig");
        onGoing = true;
        MasterAudio.PlaySound("Smash_MagicGlassBreak2_Edit");
        summonerRenderer.DOFade(0f, 0f).SetDelay(0.4f);
        summonerRenderer.DOFade(1f, 0f).SetDelay(0.6f);
        summonerRenderer.DOFade(0f, 0f).SetDelay(0.8f);
        summonerRenderer.DOFade(1f, 0f).SetDelay(1f);
        summonerRenderer.DOFade(0f, 0f).SetDelay(1.2f);
        summonerRenderer.DOFade(1f, 0f).SetDelay(1.4f);

    }

    /// <summary>
    /// Spawns the three prefabs at their fixed positions, each with an endless yoyo stretch to 1.02
    /// on Y over 1.5 seconds, and tints them at once if it is night.
    /// </summary>
    public void SummonEvilEggMonsters()
    {
        for (int i = 0; i <= 2; i++)
        {
            GameObject obj = Instantiate(evilEggMons[i], evilEggMonsPos[i], Quaternion.identity) as GameObject;
            obj.transform.DOScaleY(1.02f, 1.5f).SetLoops(-1, LoopType.Yoyo);
            if (nightFlag == true)
            {
                obj.GetComponent<SpriteRenderer>().DOColor(characterNightColor, 0);
            }
        }
    }

    public void SummonGolemMonsters()
    {
        for (int i = 0; i <= 2; i++)
        {
            GameObject obj = Instantiate(golemMons[i], golemMonsPos[i], Quaternion.identity) as GameObject;
            obj.transform.DOScaleY(1.02f, 1.5f).SetLoops(-1, LoopType.Yoyo);
            if (nightFlag == true)
            {
                obj.GetComponent<SpriteRenderer>().DOColor(characterNightColor, 0);
            }
        }
    }

    public void DestroyFollowers()
    {
        GameObject[] followers = GameObject.FindGameObjectsWithTag("Followers");
        foreach (GameObject follower in followers)
        {
            Destroy(follower);
        }
    }

    /// <summary>
    /// Same save as on death, for callers that leave the battle another way.
    /// </summary>
    public void SaveSkillTimer()
    {
        for (int i = 1; i <= 6; i++)
        {
            string timerPref = "SKILLTIMER" + i.ToString();
            float timerValue = skillObj[i].GetComponent<SkillController>().skillTimer;
            PlayerPrefs.SetFloat(timerPref, timerValue);
        }
    }


    /// <summary>
    /// Flips the stored BGSTATE: 0 means playing (sprite 0), 1 means muted (sprite 1).
    /// </summary>
    public void BGButton()
    {
        int bgState = PlayerPrefs.GetInt("BGSTATE");
        if(bgState == 0)
        {
            MuteBG();
        }
        else
        {
            PlayBG();
        }

        MasterAudio.PlaySound("Menu_Click24");
    }

    private void PlayBG()
    {
        bgmSource.Play();
        bgButton.sprite = soundSettingsImage[0];
        PlayerPrefs.SetInt("BGSTATE", 0);
    }

    private void MuteBG()
    {
        bgmSource.Stop();
        bgButton.sprite = soundSettingsImage[1];
        PlayerPrefs.SetInt("BGSTATE", 1);
    }

    public void SEButton()
    {
        MasterAudio.MuteBus("SE");
        int seState = PlayerPrefs.GetInt("SESTATE");
        if (seState == 0)
        {
            MuteSE();
        }
        else
        {
            PlaySE();
        }

        MasterAudio.PlaySound("Menu_Click24");
    }

    /// <summary>
    /// SESTATE uses the same 0 = on, 1 = muted rule, with sprites 2 and 3.
    /// </summary>
    private void PlaySE()
    {
        MasterAudio.UnmuteBus("SE");
        seButton.sprite = soundSettingsImage[2];
        PlayerPrefs.SetInt("SESTATE", 0);
    }

    private void MuteSE()
    {
        MasterAudio.MuteBus("SE");
        seButton.sprite = soundSettingsImage[3];
        PlayerPrefs.SetInt("SESTATE", 1);
    }

    public void FadeoutBGM()
    {
        bgmSource.DOFade(0f, 0.6f);
    }

    /// <summary>
    /// Adds to any remaining time instead of replacing it, so two grants stack;
    /// CheckAutoSummonTimer calls this with 0 to resume saved time.
    /// </summary>
    public void StartAutoSummon(float timeVaule)
    {
        autoSummonTimer += timeVaule;
        autoSummonFlag = true;
        summonerAnimator.SetBool("AutoSummon", true);
        uiManager.AutoSummonCircleShine();

        Color color = uiManager.summonCircleAuto;
        magicCircleRenderer.color = new Color(color.r, color.g, color.b, 0f);
        magicCircleRenderer.DOFade(1f, circleAppearSpeed);
        MasterAudio.PlaySound("Magic_AirShieldOn");
    }

    /// <summary>
    /// Zeroes and saves the timer so a restart does not resume, and resets the circle colour to the
    /// summon colour at alpha 0 only after the fade ends.
    /// </summary>
    private void EndAutoSummon()
    {
        summonerAnimator.SetBool("AutoSummon", false);
        uiManager.AutoSummonCircleOff();
        autoSummonTimer = 0;
        SaveAutoSummonTimer();

        magicCircleRenderer.DOFade(0f, circleAppearSpeed).OnComplete(ResetStageCircleColor);
    }

    private void ResetStageCircleColor()
    {
        magicCircleRenderer.color = new Color(summonCircleColorinStage.r, summonCircleColorinStage.g, summonCircleColorinStage.b, 0f);
    }

    public void RefreshSkillTimer()
    {
        for (int i = 1; i <= 6; i++)
        {
            string timerPref = "SKILLTIMER" + i.ToString();
            skillObj[i].GetComponent<SkillController>().skillTimer = 300f;
            PlayerPrefs.SetFloat(timerPref, 300f);
        }
    }

    public void SaveAutoSummonTimer()
    {
        PlayerPrefs.SetFloat("AUTOTIMER", autoSummonTimer);
    }

    /// <summary>
    /// AUTOTIMER is written every frame during auto-summon, so the value read here is what was left
    /// when the last session ended.
    /// </summary>
    private void CheckAutoSummonTimer()
    {
        autoSummonTimer = PlayerPrefs.GetFloat("AUTOTIMER");
        if(autoSummonTimer > 0)
        {
            StartAutoSummon(0);
        }
    }

    /// <summary>
    /// Plays an interstitial and then sets portrait orientation again for the game.
    /// </summary>
    public void InterPlayButton()
    {
        adfuriInterScript.playMovieInterstitial();
        Screen.orientation = ScreenOrientation.Portrait;
    }
    /// <summary>
    /// Shows "OK" or "NO" in the debug text depending on whether an interstitial is ready to play.
    /// </summary>
    public void InterStateButton()
    {
        if (adfuriInterScript.isPreparedMovieInterstitial())
        {
            interDebugText.text = "OK";
        }
        else
        {
            interDebugText.text = "NO";
        }
    }

    public void PlayRewardAD()
    {
        adfuriRewardScript.playMovieReward();
        Screen.orientation = ScreenOrientation.Portrait; 
    }

    public void DebugButton()
    {
        debugPanel.SetActive(!debugPanel.activeSelf);
        if (onGoing)
        {
            debugOngoingState.text = "Ongoing";
        }
        else
        {
            debugOngoingState.text = "Pausing";
        }

    }

    /// <summary>
    /// Value 0 empties the purse by adding minus the current gold; any other value is added as
    /// given.
    /// </summary>
    public void DebugGold(int value)
    {
        if(value == 0)
        {
            GetGold(-gold);
        }
        else
        {
            GetGold(value);
        }
        

    }

    public void DebugGem(int value)
    {
        GetGem(value);
    }

    public void DebugStage(int value)
    {
        stageValue += value;
    }

    public void DebugPause()
    {
        if (onGoing)
        {
            onGoing = false;
            debugOngoingState.text = "Pausing";
        }
        else
        {
            onGoing = true;
            debugOngoingState.text = "Ongoing";
        }
    }

    /// <summary>
    /// Sets the day timer one second before dayCap of 70, so night begins about a second later if
    /// onGoing is true.
    /// </summary>
    public void DebugDay()
    {
        dayTimer = 69;
    }

    public void DebugNight()
    {
        nightTimer = 69;
    }

    public void DebugReset()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// With 1 second or more left, the timer is cut to 1 so auto-summon ends about a second later;
    /// otherwise 300 seconds are granted.
    /// </summary>
    public void DebugAutoSummonOFF()
    {
        if(autoSummonTimer >=1)
        {
            autoSummonTimer = 1;
        }
        else
        {
            StartAutoSummon(300f);
        }
        
    }

    public void DebugInterButtonHide()
    {
        debugInterButtons.SetActive(!debugInterButtons.activeSelf);
    }

    /// <summary>
    /// Toggles between a full freeze and normal speed; any other timeScale value is set to 0.
    /// </summary>
    public void DebugTimeStop()
    {
        if(Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
        }
        else
        {
            Time.timeScale = 0f;
        }
    }

    /// <summary>
    /// Leaves leveling mode and removes the current wave-9 enemy without a reward. The wave check
    /// then finds the list empty and advances to wave 10, the boss wave.
    /// </summary>
    public void EnterBoss()
    {
        leveling = false;
        enemyList[0].enemyBevaviour.EnterBOSS();
        enemyList.RemoveAt(0);
        CheckWaveClear();
    }

    /// <summary>
    /// Heals the healer's value times a ±5% roll, at least 1 but never more than the missing HP. At
    /// full HP the heal is 0 and "+0" is shown.
    /// </summary>
    public void HealSpell()
    {
        Vector3 position = new Vector3(-0.53f, -0.5f, 0.99f);
        Instantiate(waterObject, position, Quaternion.identity);
        long missing = summonerMaxHP - summonerCurrentHP;

        double randomLv = UnityEngine.Random.Range(0.95f, 1.05f);
        double bonus = charaDB.herodatabase[1].heroValue * randomLv;
        if (bonus < 1)
        {
            bonus = 1;
        }
        if (missing < bonus)
        {
            bonus = missing;
        }
        summonerCurrentHP = summonerCurrentHP + (long)bonus;
        uiManager.SummonerHPChange(summonerMaxHP, summonerCurrentHP, FormatNumber(summonerCurrentHP));
        ShowSummonerHealHPText(FormatNumber((long)bonus));
        MasterAudio.PlaySound("Magic_Spell_Heal8");
    }

    /// <summary>
    /// Activates the hero's object; the knight's defence value is read here and used to reduce
    /// every enemy hit on the summoner.
    /// </summary>
    public void HeroSetting(int heroid)
    {
        heroObj[heroid].SetActive(true);

        if (heroid == 2)
        {
            knightDEF = charaDB.herodatabase[2].heroValue;
            if (knightDEF >= 1)
            {
                knightAnimator = heroObj[2].GetComponent<Animator>();
            }
        }

        if (nightFlag == true)
        {
            heroObj[heroid].GetComponent<SpriteRenderer>().DOColor(characterNightColor, 0);
        }

        
    }

    /// <summary>
    /// Applies an upgraded hero value: the knight re-reads its defence, slots 3 and up upgrade
    /// through HeroBehavior, and the healer needs nothing here.
    /// </summary>
    public void HeroStatusSetting(int heroid)
    {
        if(heroid == 1)
        {
            //sHeal
        }
        else if(heroid == 2)
        {
            knightDEF = charaDB.herodatabase[2].heroValue;
            //Knight
        }
        else if(heroid >=3)
        {
            heroObj[heroid].GetComponent<HeroBehavior>().UpgradeHero();
        }
    }

    /// <summary>
    /// Adds the session counters to the stored totals and zeroes them, so calling it twice does not
    /// count anything twice.
    /// </summary>
    public void SaveStats()
    {
        float playTime = PlayerPrefs.GetFloat("PLAYTIME");
        PlayerPrefs.SetFloat("PLAYTIME", playTime + playTimer);
        playTimer = 0;

        // Total gold is stored as a string because PlayerPrefs has no long type; a missing key
        // reads as an empty string and is treated as 0.
        string totalGoldString = PlayerPrefs.GetString("TOTALGOLD");
        if(totalGoldString == string.Empty)
        {
            totalGoldString = 0.ToString();
        }
        long totalGold = Convert.ToInt64(totalGoldString);
        totalGold = totalGold + totalGoldearnd;
        PlayerPrefs.SetString("TOTALGOLD", totalGold.ToString());
        totalGoldearnd = 0;

        int totalSummon = PlayerPrefs.GetInt("TOTALSUMMON");
        totalSummon = totalSummon + totalsummoned;
        PlayerPrefs.SetInt("TOTALSUMMON" , totalSummon);
        totalsummoned = 0;

        int totalEnemy = PlayerPrefs.GetInt("TOTALENEMY");
        totalEnemy = totalEnemy + totalenemieskilled;
        PlayerPrefs.SetInt("TOTALENEMY", totalEnemy);
        totalenemieskilled = 0;

        int totalBoss = PlayerPrefs.GetInt("TOTALBOSS");
        totalBoss = totalBoss + totalbosseskilled;
        PlayerPrefs.SetInt("TOTALBOSS", totalBoss);
        totalbosseskilled = 0;
    }

    /// <summary>
    /// Defence subtracted from each enemy hit on the summoner; set from the hero database in
    /// HeroSetting and HeroStatusSetting.
    /// </summary>
    public long knightDEF;
    private Animator knightAnimator;

    /// <summary>
    /// Applies the purchased boosts once at start; each Upgrade method can also be called again on
    /// its own when a boost changes.
    /// </summary>
    void InitialBoostSetUp()
    {
        UpgradeHeroCritChance();
        UpgradeSkillCooldown();
        UpgradeSkillDuration();
        UpgradePeddlerInterval();
    }

    /// <summary>
    /// Heroes 3 to 6 get a base 3 plus the crit boost, for example 3 + 2 = 5. Their components are
    /// read even while the hero is inactive.
    /// </summary>
    public void UpgradeHeroCritChance()
    {
        heroObj[3].GetComponent<HeroBehavior>().critRate = 3 + charaDB.boostCritChance;
        heroObj[4].GetComponent<HeroBehavior>().critRate = 3 + charaDB.boostCritChance;
        heroObj[5].GetComponent<HeroBehavior>().critRate = 3 + charaDB.boostCritChance;
        heroObj[6].GetComponent<HeroBehavior>().critRate = 3 + charaDB.boostCritChance;
    }

    /// <summary>
    /// Skill cooldown = database cooldown times the cooldown boost, for example 300 * 0.9 = 270
    /// seconds.
    /// </summary>
    public void UpgradeSkillCooldown()
    {
        for (int i = 1; i <= 6; i++)
        {
            skillObj[i].GetComponent<SkillController>().skillCap = charaDB.skilldatabase[i].coolDown * charaDB.boostSkillCooldown;
        }
    }

    /// <summary>
    /// Recomputes the six skill caps used by Update and passes the same values to each skill's
    /// controller so both agree on the active time.
    /// </summary>
    public void UpgradeSkillDuration()
    {
        atkBoostCap = charaDB.skilldatabase[1].duration * charaDB.boostSkillDuration;
        speedSpellCap = charaDB.skilldatabase[2].duration * charaDB.boostSkillDuration;
        goldRushCap = charaDB.skilldatabase[3].duration * charaDB.boostSkillDuration;
        critBoostCap = charaDB.skilldatabase[4].duration * charaDB.boostSkillDuration;
        monsParadeCap = charaDB.skilldatabase[5].duration * charaDB.boostSkillDuration;
        heroBoostCap = charaDB.skilldatabase[6].duration * charaDB.boostSkillDuration;

        for (int i = 1; i <= 6; i++) {
            skillObj[i].GetComponent<SkillController>().skillDurationTCap = charaDB.skilldatabase[i].duration * charaDB.boostSkillDuration;
        }
    }

    /// <summary>
    /// The merchant's hide interval is 60 seconds minus the boost: a boost of 15 gives 45 seconds.
    /// </summary>
    public void UpgradePeddlerInterval()
    {
        merchantObject.GetComponent<MechantBehavior>().hideCap = 60f - charaDB.boostPeddlerInterval;
    }

    /// <summary>
    /// Session counters added to the saved totals by SaveStats; totalGoldearnd grows in GetGold and
    /// totalsummoned in SummonMonster.
    /// </summary>
    public long totalGoldearnd;
    public int totalsummoned;
    public int totalenemieskilled;
    public int totalbosseskilled;
    private int dpsValue;
    public int finalDPS;
    private float dpsTimer;
    public float playTimer;

}
