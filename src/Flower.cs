using UnityEngine;
using DG.Tweening;

/// <summary>
/// Rises from its spawn point and ends the round once it climbs within 150 pixels of the top;
/// removes itself 200 pixels above the screen.
/// </summary>
public class Flower : MonoBehaviour {

	/// <summary>
	/// Shared by every flower so only the first one to cross the line triggers game over.
	/// </summary>
	public static bool isOver;

	Transform m_transForm;

	float yyy1;
	float yyy2;

	// Use this for initialization
	void Start () {
		isOver = false;
		m_transForm = this.transform;
		yyy1 = Screen.height-150;
		yyy2 = Screen.height+200;

		float time = UnityEngine.Random.Range(8.0f,13.0f);
		time = 10f;

		m_transForm.DOScale( new Vector3(0.2f,0.2f,0f), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
		m_transForm.DOMove (new Vector3(0, Screen.height + 500, 0), time, false).SetRelative();
	}

	public void onSelfTouched () {
	}

	// Update is called once per frame
	void Update () {
		Vector3 xx = m_transForm.position;
		// On a 1920-pixel screen the game-over line is y 1770, and the flower is destroyed at
		// 2120.
		if ( xx.y >= yyy1 && !isOver) {
			isOver = true;
			UIManager.Instance.startTimeDown();
		}

		if ( m_transForm.position.y >= yyy2) {
			Destroy(this.gameObject);
		}
	}
}
