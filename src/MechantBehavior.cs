/*
 * Wandering merchant that gives the player one gift per visit. While the game runs it waits off
 * screen until hideTimer reaches hideCap. Then it walks in over 5.5 seconds and shows a gift
 * button and balloon for up to 15 seconds. Pressing the button hands out the next gift in a
 * five-step rotation. Every gift path and the timeout call Leave, which walks the merchant back
 * and, when the walk completes, restarts the hidden wait. The rotation index, the wait progress
 * and a gold bonus percentage are read from PlayerPrefs at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class MechantBehavior : MonoBehaviour {

	private GameManager gameManager;
	private Animator animator;

	[SerializeField] private GameObject canvasObj;
	[SerializeField] private Image balloon;
	[SerializeField] private GameObject presentButton;

	private Vector3 startPos = new Vector3(-1.24f, -0.7f, 0);
	private Vector3 endPos = new Vector3(-0.8f, -0.7f, 0);

	private bool stayFlag;
	private float stayTimer;
	private float stayCap = 15.0f;

	private bool hideFlag;
	public float hideTimer;
	public float hideCap = 60.0f;

	private int presentType;

	private int bonusGold;

	private float hight = 50f;

	private void Start () {

		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		animator = this.gameObject.GetComponent<Animator>();

		// The peddler boost shortens the wait: a boost of 10 makes the merchant set out every 50
		// seconds.
		hideCap = 60.0f - gameManager.charaDB.boostPeddlerInterval;

		this.gameObject.transform.position = startPos;
		// Hide only sets hideFlag and the waiting pose. hideTimer is loaded afterwards, so the
		// wait continues from the saved progress.
		Hide();

		presentType = PlayerPrefs.GetInt("PRESENT");

		hideTimer = PlayerPrefs.GetFloat("MERCHANT");

		bonusGold = PlayerPrefs.GetInt("BONUSGOLD");

	}

	private void Update () {

		if(GameManager.onGoing == true) {

			// stayFlag is raised by Arrival. If the player has not pressed the button within
			// stayCap seconds, the merchant leaves on its own.
			if(stayFlag == true) {

				stayTimer += Time.deltaTime;

				if(stayTimer >= stayCap) {

					Leave();
					stayFlag = false;
					stayTimer = 0.0f;

				}

			}

			if(hideFlag == true) {

				hideTimer += Time.deltaTime;

				if(hideTimer >= hideCap) {

					Depart();
					hideFlag = false;
					hideTimer = 0.0f;

				}

			}

		}

	}

	private void Arrival () {

		// アニメーション
		animator.SetBool("Leave", false);
		animator.SetBool("Arrival", true);

		stayFlag = true;

		// ツールチップとボタンを表示
		presentButton.SetActive(true);
		balloon.DOFade(1.0f, 0.2f);

		MasterAudio.PlaySound("Menu_Click06");

	}

	/// <summary>
	/// The walk-off waits 1.2 seconds, flips the sprite through TurnBack as the 5.5-second move
	/// starts, and calls Hide only when the move completes. So the next countdown begins after the
	/// merchant is back at startPos.
	/// </summary>
	private void Leave () {

		// ツールチップとボタンを非表示
		presentButton.SetActive(false);
		balloon.DOFade(0, 0.2f);

		// アニメーション
		animator.SetBool("Leave", true);
		animator.SetBool("Arrival", false);

		// 画面左へ消えるアニメーション
		this.gameObject.transform.DOMove(startPos, 5.5f).SetEase(Ease.Linear).SetDelay(1.2f).OnStart(TurnBack).OnComplete(Hide);

	}

	private void TurnBack () {

		this.transform.localScale = new Vector3(-1, 1, 1);

	}

	private void Hide () {

		hideFlag = true;

		// アニメーション
		animator.SetBool("Waiting", true);

	}

	/// <summary>
	/// Restores the facing flipped by TurnBack before walking right to endPos. The button and
	/// balloon appear only after the move completes, in Arrival.
	/// </summary>
	private void Depart () {

		// アニメーション
		animator.SetBool("Waiting", false);
		this.transform.localScale = new Vector3(1, 1, 1);

		// 画面左から進むアニメーション
		this.gameObject.transform.DOMove(endPos, 5.5f).SetEase(Ease.Linear).OnComplete(Arrival);

	}

	public void PresentButtonPushed () {

		// ツールチップとボタンを非表示
		presentButton.SetActive(false);
		balloon.DOFade(0, 0.2f);

		PresentSelect();

	}

	private void PresentSelect () {

		// The gift cycles over five slots: gold, video gold, gem, video gem, auto-summon. Values
		// outside 0–4 give nothing but still advance.
		switch(presentType) {

			case 0:
			PresentGold();
			break;

			case 1:
			PresentVideoGold();
			break;

			case 2:
			PresentGem();
			break;

			case 3:
			PresentVideoGem();
			break;

			case 4:
			PresentAutoSummon();
			break;

		}

		MasterAudio.PlaySound("Menu_Click24");

		// Advances even when the gift is a video offer the player later cancels. It is saved at
		// once, so the next session continues the rotation.
		presentType++;

		if(presentType >= 5) {

			presentType = 0;

		}

		PlayerPrefs.SetInt("PRESENT", presentType);

	}

	private void PresentGold () {

		int stageValue = gameManager.stageValue;
		float rate = UnityEngine.Random.Range(0.95f, 1.05f);

		double monsterGold;

		// Base gold for the stage: stage 1 gives 10, stage 3 gives 10 × 1.19² + 20 ≈ 34.16.
		monsterGold = 10 * (System.Math.Pow(1.19, stageValue - 1)) + (stageValue - 1) * 10;

		double obtainedGold;
		// Ten times the base, with a random rate between 0.95 and 1.05 and the bonus percentage.
		// Stage 3 with rate 1.0 and bonus 20 gives 409.93, truncated to 409.
		obtainedGold = monsterGold * 10 * rate * (100 + bonusGold) / 100;

		ShowObtainedGoldText((long)obtainedGold);
		gameManager.GetGold((long)obtainedGold);
		MasterAudio.PlaySound("Pickup_Coins01");
		Leave();

		stayFlag = false;
		stayTimer = 0.0f;

	}

	/// <summary>
	/// Only opens the offer panel. The reward and the departure come from PresentGoldAccepted or
	/// PresentGoldCanseled, and stayFlag stays set until one of them runs.
	/// </summary>
	private void PresentVideoGold () {

		gameManager.uiManager.DisplayPresentPanelGold();

	}

	public void PresentGoldCanseled () {

		gameManager.uiManager.PresentPanelGoldClose();
		Leave();

		stayFlag = false;
		stayTimer = 0.0f;

	}

	public void PresentGoldAccepted () {

		// Without a connection nothing is granted, but the panel still closes and the merchant
		// still leaves.
		if(gameManager.uiManager.CheckInternet() == true) {

			gameManager.PlayRewardAD();

			// The gold is granted in the same call, right after PlayRewardAD, and sized by the
			// database's TotalRequiredGold.
			long minuteGoldTotal = gameManager.charaDB.TotalRequiredGold();

			ShowObtainedGoldText(minuteGoldTotal);
			gameManager.GetGold(minuteGoldTotal);
			MasterAudio.PlaySound("Pickup_Coins01");

		}

		gameManager.uiManager.PresentPanelGoldClose();
		Leave();

		stayFlag = false;
		stayTimer = 0.0f;

	}

	private void PresentGem () {

		int obtainedGem = 1;

		ShowObtainedGemText(obtainedGem);
		gameManager.GetGem(obtainedGem);
		MasterAudio.PlaySound("Pickup_Coins03");
		Leave();

		stayFlag = false;
		stayTimer = 0.0f;

	}

	private void PresentVideoGem () {

		gameManager.uiManager.DisplayPresentPanelGem();

	}

	public void PresentGemCanseled () {

		gameManager.uiManager.PresentPanelGemClose();
		Leave();

		stayFlag = false;
		stayTimer = 0.0f;

	}

	public void PresentGemAccepted () {

		if(gameManager.uiManager.CheckInternet() == true) {

			gameManager.PlayRewardAD();

			int gemValue = 5;

			ShowObtainedGemText(gemValue);
			gameManager.GetGem(gemValue);
			MasterAudio.PlaySound("Pickup_Coins03");

		}

		gameManager.uiManager.PresentPanelGemClose();
		Leave();

		stayFlag = false;
		stayTimer = 0.0f;

	}

	private void ShowObtainedGoldText (long goldValue) {

		// The popup is parented to the canvas and its local position and scale are reset, so it
		// appears at the canvas centre at normal size.
		GameObject effectGold = Instantiate(gameManager.goldTextObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

		effectGold.transform.SetParent(canvasObj.transform);
		effectGold.transform.localPosition = new Vector3(0f, 0f, 0f);
		effectGold.transform.localScale = new Vector3(1f, 1f, 1f);

		effectGold.GetComponent<FloatingText>().DisplayObtainedGold(gameManager.FormatNumber(goldValue), hight);

	}

	private void ShowObtainedGemText (int gemValue) {

		GameObject effectGem = Instantiate(gameManager.gemTextObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

		effectGem.transform.SetParent(canvasObj.transform);
		effectGem.transform.localPosition = new Vector3(0f, 0f, 0f);
		effectGem.transform.localScale = new Vector3(1f, 1f, 1f);

		// Gems reuse the gold display method, passing the count as text.
		effectGem.GetComponent<FloatingText>().DisplayObtainedGold(gemValue.ToString(), hight);

	}

	private void ShowAutoSummonText () {

		GameObject autoObj = Instantiate(gameManager.autoSummonTextObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

		autoObj.transform.SetParent(canvasObj.transform);
		autoObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		autoObj.transform.localScale = new Vector3(1f, 1f, 1f);

		autoObj.GetComponent<FloatingText>().DisplayAutoSummon(hight);

	}

	private void PresentAutoSummon () {

		gameManager.StartAutoSummon(60f);
		ShowAutoSummonText();

		Leave();

		stayFlag = false;
		stayTimer = 0.0f;

	}

	public void DebugMerchant () {

		// While the merchant is hidden, this brings it within about a second of setting out. With
		// a peddler boost above 1, hideCap is below 59 and it sets out on the next frame.
		hideTimer = 59.0f;

	}

}
