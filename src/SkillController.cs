using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One summoner skill's button. skillTimer counts the battle seconds since the skill was last used,
/// and the skill is ready once it reaches skillCap, its cooldown.
/// </summary>
public class SkillController : MonoBehaviour {

	[SerializeField] private GameObject gmObj;
	private GameManager gameManager;

	[SerializeField] private int skillID;
	[SerializeField] private Button skillButton;
	[SerializeField] private Text timerText;

	public float skillTimer;
	public float skillCap;
	public float skillDurationTCap;

	private void Start () {

		gameManager = gmObj.GetComponent<GameManager>();
		skillTimer = PlayerPrefs.GetFloat("SKILLTIMER" + skillID.ToString());

	}

	private void Update () {

		if(GameManager.onGoing == true) {

			skillTimer += Time.deltaTime;

		}

		// Until it is ready the button shows the whole seconds left to wait.
		skillButton.interactable = skillTimer >= skillCap;
		timerText.text = skillButton.interactable ? "Ready" : ((int)(skillCap - skillTimer) + 1).ToString();

	}

	public void SkillButtonPushed () {

		if(skillTimer < skillCap) {

			return;

		}

		skillTimer = 0.0f;

		switch(skillID) {

			case 1:
			gameManager.SummonerSkill1ATKBoost();
			break;

			case 2:
			gameManager.SummonerSkill2SpeedSpellStart();
			break;

			case 3:
			gameManager.SummonerSkill3GoldRushStart();
			break;

			case 4:
			gameManager.SummonerSkill4CriticalBoostStart();
			break;

			case 5:
			gameManager.SummonerSkill5MonsterParadeStart();
			break;

			case 6:
			gameManager.SummonerSkill6HeroBoostStart();
			break;

		}

	}

}
