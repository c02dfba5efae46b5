using UnityEngine;

/// <summary>
/// Keeps the score, the best score and the coins in PlayerPrefs so they outlast a scene load.
/// </summary>
public class DataManager : MonoBehaviour {

	public static DataManager Instance;

	void Awake () {
		Instance = this;
	}

	public void resetUserScore () {
		setUserScore (0);
	}

	public int getUserScore () {
		return PlayerPrefs.GetInt ("UserScore", 0);
	}

	public void setUserScore (int score) {
		PlayerPrefs.SetInt ("UserScore", score);
	}

	public int getUserBestScore () {
		return PlayerPrefs.GetInt ("UserBestScore", 0);
	}

	public void setUserBestScore (int score) {
		PlayerPrefs.SetInt ("UserBestScore", score);
	}

	public int getCoinNum () {
		return PlayerPrefs.GetInt ("CoinNum", 0);
	}
}
