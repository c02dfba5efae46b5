/*
 * Makes a flower rise upward while pulsing in size; the first flower to near the top ends the
 * game, and each is destroyed once far above the screen.
 */
using UnityEngine;
using DG.Tweening;

public class Flower : MonoBehaviour {

	public static bool isOver;

	Transform m_transForm;

	float gameOverY;
	float destroyY;

	// Use this for initialization
	void Start () {
		isOver = false;
		m_transForm = this.transform;
		gameOverY = Screen.height-150;
		destroyY = Screen.height+200;

		float time = UnityEngine.Random.Range(8.0f,13.0f);
		time = 10f;

		m_transForm.DOScale( new Vector3(0.2f,0.2f,0f), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
		m_transForm.DOMove (new Vector3(0, Screen.height + 500, 0), time, false).SetRelative();
	}

	public void onSelfTouched () {
	}

	// Update is called once per frame
	void Update () {
		// isOver is static and shared by every flower, so only the first flower to cross gameOverY
		// starts the game-over screen.
		if ( m_transForm.position.y >= gameOverY && !isOver) {
			isOver = true;
			UIManager.Instance.startTimeDown();
		}

		if ( m_transForm.position.y >= destroyY) {
			Destroy(this.gameObject);
		}
	}
}
