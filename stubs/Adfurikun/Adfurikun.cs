// Stand-in for the Adfurikun video-ad SDK, an ad service that needs a network this machine doesn't
// have: no ad is ever prepared, and playing one says that none was shown.
using System;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour {

	public void playMovieReward () {
		Console.WriteLine("Ad: no reward video is prepared, so none was shown.");
	}

}

public class AdfurikunMovieInterstitialUtility : MonoBehaviour {

	public bool isPreparedMovieInterstitial () {
		return false;
	}

	public void playMovieInterstitial () {
		Console.WriteLine("Ad: no interstitial video is prepared, so none was shown.");
	}

}
