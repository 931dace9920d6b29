using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts each unlocked item's upgrade button in place of its unlock button. Heroes and monsters
/// are unlocked in order, since GameManager counts them from 1, so each unlock also shows the next
/// one's unlock button.
/// </summary>
public class UnlockManager : MonoBehaviour {

	private CharaDB charaDB;

	[SerializeField] private Button[] skillUnlockButton = new Button[6];
	[SerializeField] private Button[] skillUpButton = new Button[6];
	[SerializeField] private GameObject[] skillButton = new GameObject[6];
	[SerializeField] private Button[] heroUnlockButton = new Button[6];
	[SerializeField] private Button[] heroUpButton = new Button[6];
	// Monster 1 is always unlocked, so grimoireUnlockButton[0] stays empty.
	[SerializeField] private Button[] grimoireUnlockButton = new Button[13];
	[SerializeField] private Button[] monsterATKButton = new Button[13];
	[SerializeField] private Text[] boostLVText = new Text[9];

	/// <summary>
	/// Runs after CharaDB's Start and shows what the saved levels have unlocked.
	/// </summary>
	private void Start () {

		charaDB = this.gameObject.GetComponent<CharaDB>();

		for(int i = 1; i <= 6; i++) {

			if(charaDB.skilldatabase[i].skillLV >= 1) {

				UnlockSummonerSkill(i);

			}

		}

		for(int i = 1; i <= charaDB.heroUnlockState; i++) {

			UnlockHero(i);

		}

		for(int i = 2; i <= charaDB.grimUnlockState; i++) {

			UnlockGrimoire(i);

		}

		for(int i = 1; i <= 9; i++) {

			UnlockBoost(i, charaDB.boostUnlockState[i - 1]);

		}

	}

	public void UnlockSummonerSkill (int id) {

		skillUnlockButton[id - 1].gameObject.SetActive(false);
		skillUpButton[id - 1].gameObject.SetActive(true);
		skillButton[id - 1].SetActive(true);

	}

	public void UnlockHero (int id) {

		Unlock(heroUnlockButton, heroUpButton, id);

	}

	public void UnlockGrimoire (int id) {

		Unlock(grimoireUnlockButton, monsterATKButton, id);

	}

	public void UnlockBoost (int id, int lv) {

		boostLVText[id - 1].text = "Lv." + lv;

	}

	private void Unlock (Button[] unlockButton, Button[] upButton, int id) {

		unlockButton[id - 1].gameObject.SetActive(false);
		upButton[id - 1].gameObject.SetActive(true);

		if(id < unlockButton.Length) {

			unlockButton[id].gameObject.SetActive(true);

		}

	}

}
