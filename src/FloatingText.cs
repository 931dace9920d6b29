/*
 * Animates a short-lived UI text that pops in, drifts upward and removes itself. Each Display
 * method places the object relative to the given height and then builds a DOTween sequence: a 0.1
 * s fade in, a 1 s OutQuart rise with a fade out joined near its end, and a final callback that
 * destroys the object. As a result, an instance serves only one display.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FloatingText : MonoBehaviour {

	private Text thisText;

	// Use this for initialization
	void Start () {
	}

	public void DisplayText(string value, float hight)
	{
		//オブジェクトのtextコンポーネントを取得
		thisText = gameObject.GetComponent<Text> ();

		//受け取った値を設定
		thisText.text = value;
		//左右ランダムで飛ばす
		float randomNum = Random.Range (-5, 5);
		// Random.Range with int arguments excludes the maximum, so the x offset is a whole number
		// from -5 to 4; the zero-duration tween places the text instantly at height + 7.
		gameObject.transform.DOLocalMove (new Vector3 (randomNum, hight + 7), 0);

		Sequence seq = DOTween.Sequence ();
		seq.Append (thisText.DOFade (1, 0.1f));
		seq.Append (gameObject.transform.DOLocalMoveY (hight + 20, 1).SetEase (Ease.OutQuart));
		// The joined fade starts 0.8 s into the 1 s rise and lasts 0.2 s, so the text turns fully
		// transparent just as the rise ends.
		seq.Join (thisText.DOFade (0, 0.2f).SetDelay (0.8f));
		seq.AppendCallback (DestroyText);
	}

	//=========================スキル効果表示用テキスト=========================
	public void DisplayStatusEffect(float hight)
	{
		//オブジェクトのtextコンポーネントを取得
		thisText = gameObject.GetComponent<Text> ();
		//左右ランダムで飛ばす
		float randomNum = Random.Range (-5, 5);
		// Same motion as DisplayText, but the text's current content is left unchanged.
		gameObject.transform.DOLocalMove (new Vector3 (randomNum, hight + 7), 0);

		Sequence seq = DOTween.Sequence ();
		seq.Append (thisText.DOFade (1, 0.1f));
		seq.Append (gameObject.transform.DOLocalMoveY (hight + 20, 1).SetEase (Ease.OutQuart));
		seq.Join (thisText.DOFade (0, 0.2f).SetDelay (0.8f));
		seq.AppendCallback (DestroyText);
	}

	//=========================ゴールド取得表示=========================
	public void DisplayObtainedGold(string value, float hight)
	{
		//オブジェクトのtextコンポーネントを取得
		thisText = gameObject.GetComponent<Text> ();
		//"+"記号を付ける
		thisText.text = "+" + value;
		//フェード用キャンバスグループ取得
		CanvasGroup cg = gameObject.GetComponent<CanvasGroup>();

		//桁数取得
		int digit = value.Length;
		//桁数により横配置を調整
		float setPosX = 31f - 2f * digit;

		//移動
		gameObject.transform.localPosition =  new Vector3 (setPosX, hight/2, 0); 

		// The x position shifts left 2 units per character: "1234" gives 31 − 8 = 23. A
		// CanvasGroup fades here instead of the Text.
		Sequence seq = DOTween.Sequence ();
		seq.Append (cg.DOFade(1, 0.1f));
		seq.Append (gameObject.transform.DOLocalMoveY (hight/2 + 13, 1).SetEase (Ease.OutQuart));
		seq.Join (cg.DOFade(0, 0.2f).SetDelay (0.8f));
		seq.AppendCallback (DestroyText);
	}

	//=========================オートサモン回復量=========================
	public void DisplayAutoSummon(float hight)
	{
		//オブジェクトのtextコンポーネントを取得
		thisText = gameObject.GetComponent<Text> ();

		//左右ランダムで飛ばす
		float randomNum = Random.Range (-5, 5);
		gameObject.transform.DOLocalMove (new Vector3 (randomNum, hight/2), 0);

		Sequence seq = DOTween.Sequence ();
		seq.Append (thisText.DOFade (1, 0.1f));
		seq.Append (gameObject.transform.DOLocalMoveY (hight/2 + 13, 1).SetEase (Ease.OutQuart));
		seq.Join (thisText.DOFade (0, 0.2f).SetDelay (0.8f));
		seq.AppendCallback (DestroyText);
	}

	//　桁数を取得するメソッド
	private int GetDigit(int num)
	{
		// 1234 gives floor(3.09) + 1 = 4; zero is special-cased because Log10(0) is negative
		// infinity.
		return (num == 0) ? 1 : (int)Mathf.Log10 (num) + 1;
	}

	//文字を時間で消す
	private void DestroyText()
	{
		Destroy (this.gameObject);	
	}
}
