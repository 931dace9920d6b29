/*
 * Periodic healer. While the game runs it plays its cast animation every moveTimerCap seconds.
 * Then, moveDelay seconds later, it asks the GameManager to heal, but only if the summoner still
 * has at least 1 HP at that moment. BoostStart halves both intervals and doubles the animation
 * speed; BoostEnd restores 6 and 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealerBehavior : MonoBehaviour {

	[SerializeField] private GameObject gmObj;
	private GameManager gameManager;
	private Animator animator;

	private float moveTimer;
	private float moveTimerCap = 6.0f;
	private float moveDelay = 1.5f;

	private bool moveFlag;

	private void Start () {

		gameManager = gmObj.GetComponent<GameManager>();
		animator = this.gameObject.GetComponent<Animator>();

	}


	private void Update () {

		if(GameManager.onGoing == true) {

			moveTimer += Time.deltaTime;

			if(moveTimer >= moveTimerCap) {

				moveTimer = 0.0f;
				Heal();

			}

		}
		
	}

	private void Heal () {

		animator.SetTrigger("AttackTrig");
		Invoke("Healing", moveDelay);

	}

	private void Healing () {

		if(gameManager.summonerCurrentHP >= 1) {

			gameManager.HealSpell();

		}

	}

	public void BoostStart () {

		moveTimerCap = 3.0f;
		moveDelay = 0.75f;
		animator.speed = 2.0f;

	}

	public void BoostEnd () {

		moveTimerCap = 6.0f;
		moveDelay = 1.5f;
		animator.speed = 1.0f;

	}

}
