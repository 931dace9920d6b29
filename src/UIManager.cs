/*
 * Reads GameManager and CharaDB off one object in Awake and fills every text row from CharaDB's
 * levels and prices in Start. Each gold update rewrites the balance and goes through the summoner,
 * spell and grimoire panels, enabling each button just while gameManager.gold reaches its CharaDB
 * price. Each gem update does the same for the nine boosts. The remaining methods toggle panels
 * and buttons, tint the summon circle, play a click sound and check the network.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DarkTonic.MasterAudio;

/// <summary>
/// The battle screen: the header's texts, the summon and boss buttons, the game-over and present
/// panels, and the upgrade rows, whose buttons can be pressed only while the balance covers their
/// price, since CharaDB spends without checking.
/// </summary>
public class UIManager : MonoBehaviour {

	/// <summary>
	/// Must carry both a GameManager and a CharaDB; Awake fetches them, and every display and check
	/// method reads them, so none may run before this object's Awake.
	/// </summary>
	[SerializeField] private GameObject gmObj;
	private GameManager gameManager;
	private CharaDB charaDB;

	[SerializeField] private Image fadeImage;

	[SerializeField] private Text goldText;
	[SerializeField] private Text gemText;
	[SerializeField] private Text stageText;
	[SerializeField] private Text hpText;

	// allButtonGroup holds every button of the screen, buttonGroup every one but the stop button
	// and the panels.
	[SerializeField] private CanvasGroup allButtonGroup;
	[SerializeField] private CanvasGroup buttonGroup;

	[SerializeField] private GameObject summonButton;
	[SerializeField] private GameObject summonStopButton;
	[SerializeField] private Image summonCircle;
	/// <summary>
	/// AutoSummonCircleShine sets this colour, and ChangeCircleColor and AutoSummonCircleOff go
	/// back to summonCircleNormal; both colours have three arguments, so alpha returns to 1.
	/// </summary>
	public Color summonCircleAuto = new Color(1.000f, 0.600f, 0.000f);
	private Color summonCircleNormal = new Color(0.000f, 0.959f, 1.000f);

	[SerializeField] private GameObject bossButton;

	[SerializeField] private GameObject gameOverPanel;
	[SerializeField] private Text gameOverStageText;
	[SerializeField] private Text continueGoldText;
	[SerializeField] private Button continueButton;

	[SerializeField] private GameObject presentPanelGold;
	[SerializeField] private GameObject presentPanelGem;
	[SerializeField] private GameObject notice;

	[SerializeField] private Text summonerHPText;
	[SerializeField] private Button summonerHPButton;
	/// <summary>
	/// The loops below hard-code 6, 13 and 9, so these arrays need at least those lengths; slot i
	/// stands for database entry i + 1 and price index i.
	/// </summary>
	[SerializeField] private Text[] skillText = new Text[6];
	[SerializeField] private Button[] skillUnlockButton = new Button[6];
	[SerializeField] private Button[] skillUpButton = new Button[6];
	[SerializeField] private Text[] heroText = new Text[6];
	[SerializeField] private Button[] heroUnlockButton = new Button[6];
	[SerializeField] private Button[] heroUpButton = new Button[6];
	[SerializeField] private Text grimoireText;
	[SerializeField] private Button grimoireATKButton;
	// Monster 1 is always unlocked, so monsterUnlockButton[0] stays empty.
	[SerializeField] private Text[] monsterText = new Text[13];
	[SerializeField] private Button[] monsterUnlockButton = new Button[13];
	[SerializeField] private Button[] monsterATKButton = new Button[13];
	[SerializeField] private Text[] boostGemText = new Text[9];
	[SerializeField] private Button[] boostButton = new Button[9];

	private void Awake () {

		gameManager = gmObj.GetComponent<GameManager>();
		charaDB = gmObj.GetComponent<CharaDB>();

	}

	/// <summary>
	/// Runs after CharaDB's Start, so every row shows the loaded levels from the first frame.
	/// </summary>
	private void Start () {

		DisplaySummonerHP(charaDB.summonerLV, charaDB.summonerHP, charaDB.summonerHPRequiredGold);

		for(int i = 0; i < 6; i++) {

			// Row i is fed from database entry i + 1 but price index i, so row 0 shows
			// skilldatabase[1] with summonerSkillRequiredGold[0].
			DisplaySummonerSkillLV(i, charaDB.skilldatabase[i + 1].skillLV, charaDB.summonerSkillRequiredGold[i]);
			DisplayHeroStatus(i, charaDB.herodatabase[i + 1].heroLV, charaDB.herodatabase[i + 1].heroValue, charaDB.heroRequiredGold[i]);

		}

		// This also fills all 13 monster rows, which is why no monster loop follows.
		DisplayGrimoireStatus(charaDB.grimoireLV, charaDB.grimoireATK, charaDB.grimoireRequiredGold);

		// SetBoostUnlockGem must run first, since the check below prints those prices and compares
		// the gem count with them.
		charaDB.SetBoostUnlockGem();
		CheckRequiredGemBoostPanel();

	}

	public void Fadein () {

		// Shows the image fully black, fades its alpha to 0 over one second, and FadeEnd then
		// deactivates it.
		fadeImage.gameObject.SetActive(true);
		fadeImage.color = new Color(0f, 0f, 0f, 1f);
		fadeImage.DOFade(0f, 1.0f).OnComplete(FadeEnd);

	}

	private void FadeEnd () {

		fadeImage.gameObject.SetActive(false);

	}

	public void DisplayGoldText (string text) {

		goldText.text = text;
		// Recomputed on every gold update, so gold gained while the game-over panel is open
		// enables Continue as soon as the balance reaches TotalRequiredGold.
		continueButton.interactable = gameManager.gold >= charaDB.TotalRequiredGold();

		CheckRequiredGoldSummonerPanel();
		CheckRequiredGoldSpellPanel();
		CheckRequiredGoldGrimoirePanel();

	}

	public void DisplayGemText (int gem) {

		gemText.text = gem.ToString();

		CheckRequiredGemBoostPanel();

	}

	public void DisplayStageText (int stage, int wave) {

		stageText.text = "Stage " + stage + " - Wave " + wave;

	}

	public void SummonerHPChange (long max, long current, string text) {

		// The current HP arrives already as text, while max is formatted here, giving text + " / "
		// + FormatNumber(max).
		hpText.text = text + " / " + gameManager.FormatNumber(max);

	}

	public void ShowGameOverPanel (int stage) {

		long requiredGold = charaDB.TotalRequiredGold();

		gameOverPanel.SetActive(true);
		gameOverStageText.text = "Stage " + stage;
		continueGoldText.text = gameManager.FormatNumber(requiredGold);
		continueButton.interactable = gameManager.gold >= requiredGold;

	}

	public void ContinueButtonPushed () {

		// Charges TotalRequiredGold as read at the press; the panel is hidden only after Continue
		// returns.
		gameManager.Continue(charaDB.TotalRequiredGold());
		gameOverPanel.SetActive(false);

	}

	public void ShowBossButton () {

		bossButton.SetActive(true);

	}

	public void BossButtonPushed () {

		bossButton.SetActive(false);
		gameManager.EnterBoss();

	}

	public void SummonType2ON () {

		summonButton.SetActive(false);
		summonStopButton.SetActive(true);

	}

	public void SummonType2OFF () {

		summonButton.SetActive(true);
		summonStopButton.SetActive(false);

	}

	public void ButtonGuardON () {

		// The stop button sits outside buttonGroup and stays usable. A non-interactable group
		// overrides its buttons without changing their own flags, so once the guard lifts they
		// again reflect the balance checks.
		buttonGroup.interactable = false;

	}

	public void ButtonGuardOFF () {

		buttonGroup.interactable = true;

	}

	public void AllButtonGuardOn () {

		allButtonGroup.interactable = false;

	}

	public void AllButtonGuardOff () {

		allButtonGroup.interactable = true;

	}

	public void ChangeCircleColor () {

		summonCircle.color = summonCircleNormal;

	}

	public void AutoSummonCircleShine () {

		summonCircle.color = summonCircleAuto;

	}

	// Dims the circle at each summon and brings it back.
	public void AutoSummonCircleSummoned () {

		// The first fade has no duration, so alpha drops to 0.4 at the next tween update; the
		// second then raises it back to 1 over half a second, leaving the colour's RGB untouched.
		summonCircle.DOFade(0.4f, 0.0f);
		summonCircle.DOFade(1.0f, 0.5f);

	}

	public void AutoSummonCircleOff () {

		summonCircle.color = summonCircleNormal;

	}

	public void DisplaySummonerHP (int lv, long hp, long gold) {

		summonerHPText.text = "Lv." + lv + "  HP " + gameManager.FormatNumber(hp) + "  " + gameManager.FormatNumber(gold) + " G";

	}

	public void DisplaySummonerSkillLV (int index, int lv, int gold) {

		skillText[index].text = RowText(lv, charaDB.skilldatabase[index + 1].skillNamge, gold, charaDB.summonerSkillUnlockGold[index]);

	}

	public void DisplayHeroStatus (int index, int lv, long value, long gold) {

		heroText[index].text = RowText(lv, charaDB.herodatabase[index + 1].heroName + " " + gameManager.FormatNumber(value), gold, charaDB.heroUnlockGold[index]);

	}

	// The grimoire's ATK sets every monster's, so their rows are shown again too.
	public void DisplayGrimoireStatus (int lv, long atk, long gold) {

		grimoireText.text = "Lv." + lv + "  ATK " + gameManager.FormatNumber(atk) + "  " + gameManager.FormatNumber(gold) + " G";

		for(int i = 0; i < 13; i++) {

			// Each monster row is redrawn with its own level, ATK and price from CharaDB, not from
			// the atk argument.
			DisplayMonsterStatus(i, charaDB.monsterdatabase[i + 1].charaLV, charaDB.monsterdatabase[i + 1].charaATK, charaDB.monsterATKRequiredGold[i]);

		}

	}

	public void DisplayMonsterStatus (int index, int lv, long atk, long gold) {

		monsterText[index].text = RowText(lv, charaDB.monsterdatabase[index + 1].charaName + " ATK " + gameManager.FormatNumber(atk), gold, charaDB.monsterUnlockGold[index]);

	}

	// A locked row (level 0) shows its unlock price instead of its level.
	private string RowText (int lv, string value, long gold, long unlockGold) {

		// E.g. lv 0 gives "Unlock " + FormatNumber(unlockGold) + " G" and ignores value and gold;
		// lv 2 gives "Lv.2  " + value + "  " + FormatNumber(gold) + " G".
		if(lv == 0) {

			return "Unlock " + gameManager.FormatNumber(unlockGold) + " G";

		}

		return "Lv." + lv + "  " + value + "  " + gameManager.FormatNumber(gold) + " G";

	}

	public void CheckRequiredGoldSummonerPanel () {

		// Both the unlock and the upgrade button of every row are set, whichever one UnlockManager
		// shows, so a later unlock reveals a button already in the right state.
		summonerHPButton.interactable = gameManager.gold >= charaDB.summonerHPRequiredGold;

		for(int i = 0; i < 6; i++) {

			skillUnlockButton[i].interactable = gameManager.gold >= charaDB.summonerSkillUnlockGold[i];
			skillUpButton[i].interactable = gameManager.gold >= charaDB.summonerSkillRequiredGold[i];

		}

	}

	public void CheckRequiredGoldSpellPanel () {

		for(int i = 0; i < 6; i++) {

			heroUnlockButton[i].interactable = gameManager.gold >= charaDB.heroUnlockGold[i];
			heroUpButton[i].interactable = gameManager.gold >= charaDB.heroRequiredGold[i];

		}

	}

	public void CheckRequiredGoldGrimoirePanel () {

		grimoireATKButton.interactable = gameManager.gold >= charaDB.grimoireRequiredGold;

		for(int i = 0; i < 13; i++) {

			// Index 0 is skipped because its unlock slot stays empty; its ATK button below is
			// still checked.
			if(i >= 1) {

				monsterUnlockButton[i].interactable = gameManager.gold >= charaDB.monsterUnlockGold[i];

			}

			monsterATKButton[i].interactable = gameManager.gold >= charaDB.monsterATKRequiredGold[i];

		}

	}

	// Nothing on the grimoire panel is priced in gems in this code.
	public void CheckRequiredGemGrimoirePanel () {

	}

	// Also shows each boost's price, which SetBoostUnlockGem has just set.
	public void CheckRequiredGemBoostPanel () {

		for(int i = 0; i < 9; i++) {

			// The price text is rewritten on each call, so it follows any change made to
			// boostUnlockGem before the call.
			boostGemText[i].text = charaDB.boostUnlockGem[i] + " Gems";
			boostButton[i].interactable = gameManager.gem >= charaDB.boostUnlockGem[i];

		}

	}

	public void ClickSound () {

		MasterAudio.PlaySound("Menu_Click24");

	}

	public void DisplayPresentPanelGold () {

		presentPanelGold.SetActive(true);

	}

	public void PresentPanelGoldClose () {

		presentPanelGold.SetActive(false);

	}

	public void DisplayPresentPanelGem () {

		presentPanelGem.SetActive(true);

	}

	public void PresentPanelGemClose () {

		presentPanelGem.SetActive(false);

	}

	/// <summary>
	/// Offline, the notice shows and the caller grants nothing.
	/// </summary>
	public bool CheckInternet () {

		// With no reachable network the notice is shown and false returned; carrier or
		// local-network reachability returns true without touching the notice.
		if(Application.internetReachability == NetworkReachability.NotReachable) {

			notice.SetActive(true);
			return false;

		}

		return true;

	}

}
