/*
 * Fades a shadow sprite in when it starts and out when it dies, using half-second DOTween alpha
 * tweens, and fires its Animator triggers for attacking and dying.
 */
using DG.Tweening;
using UnityEngine;

public class ShadowBehavior : MonoBehaviour {

	Animator animator;
	SpriteRenderer spriteRenderer;

	void Start()
	{
		animator = GetComponent<Animator>();
		spriteRenderer = GetComponent<SpriteRenderer>();

		spriteRenderer.DOFade(1, .5f);
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void Attack(){
		// Both triggers are set in the same call; the Animator controller's transitions decide
		// when each is consumed.
		animator.SetTrigger("SummonTrig");
		animator.SetTrigger("SummonFinishTrig");
	}

	public void Dead(){
		animator.SetTrigger("DeadTrig");

		spriteRenderer.DOFade(0, .5f);
	}
}
