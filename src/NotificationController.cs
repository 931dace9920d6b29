/*
 * Toast-style notification. Every time the object is enabled, it snaps to transparent at Y 135 and
 * fades in while rising to Y 145 over 0.2 seconds. After 2 seconds it fades out and deactivates
 * itself, so enabling it again replays the whole sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NotificationController : MonoBehaviour {

	private CanvasGroup canvasGroup;

	private float tweenspeed = 0.20f;
	private float posY = 145.0f;
	private float startPosY = 135.0f;

	private void Awake () {

		canvasGroup = this.gameObject.GetComponent<CanvasGroup>();

	}

	private void OnEnable () {

		canvasGroup.DOFade(0, 0.0f);

		canvasGroup.DOFade(1.0f, tweenspeed);

		this.gameObject.transform.DOLocalMoveY(startPosY, 0.0f);

		this.gameObject.transform.DOLocalMoveY(posY, tweenspeed);

		canvasGroup.DOFade(0, tweenspeed).SetDelay(2.0f).OnComplete(Hide);

	}

	private void Hide (){

		this.gameObject.SetActive(false);

	}

}
