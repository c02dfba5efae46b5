/*
 * Holds the score and coin displays and runs the game-over sequence. Start either clears the
 * stored score or, on a revive, resumes from it. addScore counts up during play. startTimeDown,
 * called by Flower when the game ends, saves the score, updates the best score and shows the
 * game-over panel with its buttons disabled for one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	public static UIManager Instance;

	public Transform StartUIGroup;
	public Transform StartPlayGroup;
	public Transform ShopUIGroup;
	public Transform GameUIGroup;
	public Transform GameOverUIGroup;
	public Transform FlowerBtnGroup;

	public Text userCoinNum;
	public Text userScoreNum;
	public int userScore;

	public Text text_timeDown;
	public Text text_discription;

	public Text text_defen;
	public Text text_thisScore;
	public Text text_bestScore;

	public Button btn_revive;
	public Button btn_retry;
	public Button btn_home;

	void Awake () {
		Instance = this;
	}
	
	void Start () {
		// On a revive the stored score is reloaded and the flag is cleared, so the next load
		// starts fresh.
		if (ButtonManager.isRevive == false) {
			DataManager.Instance.resetUserScore ();
		} else {
			userScore = DataManager.Instance.getUserScore ();
			ButtonManager.isRevive = false;
		}

		userScoreNum.text = "" + DataManager.Instance.getUserScore ();

		text_timeDown.text = "3000 ms";

		// The first launch grants 200 coins, and the key is then set to 0 so the grant happens
		// only once.
		if (PlayerPrefs.GetInt ("IsFirstGame_test701", 1) == 1) {
			PlayerPrefs.SetInt ("IsFirstGame_test701", 0 );
			PlayerPrefs.SetInt ("CoinNum", 200);
		}

		refreshShopCoinNum ();
	}


	public void refreshShopCoinNum() {
		userCoinNum.text = "" + DataManager.Instance.getCoinNum();
	}

	public void removeDiscription() {
		text_discription.gameObject.SetActive (false);
	}

	public void addScore() {

		userScore +=  1;
		userScoreNum.text = "" + userScore;
	}

	public void startTimeDown() {
		startTimeDownReal ();
	}

	private void startTimeDownReal() {
			Debug.Log ("*********** startTimeDownReal ***********" );
			DataManager.Instance.setUserScore (userScore);
			text_thisScore.text = "" + DataManager.Instance.getUserScore ();

			int userBestScore = DataManager.Instance.getUserBestScore ();
			// A tie with the best score also counts as a new best and is shown in red.
			if ( userScore >= userBestScore) {
				userBestScore = userScore;
				DataManager.Instance.setUserBestScore (userBestScore);

				text_defen.color = Color.red;
				text_thisScore.color = Color.red;
			} else {
				text_defen.color = Color.black;
				text_thisScore.color = Color.black;
			}

		// The running score is cleared only after it is stored, and userBestScore still holds the
		// value shown below.
		userScore = 0;
			text_bestScore.text = "" + userBestScore;

			initGameOverUI();
	}

	void initGameOverUI() {
		GameOverUIGroup.gameObject.SetActive (true);

		btn_home.gameObject.GetComponent<Button> ().enabled = false;
		btn_revive.gameObject.GetComponent<Button> ().enabled = false;
		btn_retry.gameObject.GetComponent<Button> ().enabled = false;

		Invoke ("enableGameOverBtn",1.0f);
	}

	void enableGameOverBtn() {
		btn_home.gameObject.GetComponent<Button> ().enabled = true;
		btn_revive.gameObject.GetComponent<Button> ().enabled = true;
		btn_retry.gameObject.GetComponent<Button> ().enabled = true;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
