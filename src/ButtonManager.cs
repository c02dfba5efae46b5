using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles the start, shop and game-over buttons, and counts a lane tap that popped a flower.
/// </summary>
public class ButtonManager : MonoBehaviour {

	public static ButtonManager Instance;

	public static bool isRevive;

	// Set by retry so the reloaded scene plays at once.
	static bool isRetry;

	void Awake () {
		Instance = this;
	}

	void Start () {
		if (isRetry) {
			isRetry = false;
			onPlayBtnTouched ();
		}
	}

	public void onLayerTouched () {
		UIManager.Instance.addScore ();
		UIManager.Instance.removeDiscription ();
	}

	public void onPlayBtnTouched () {
		UIManager ui = UIManager.Instance;
		ui.StartUIGroup.gameObject.SetActive (false);
		ui.GameUIGroup.gameObject.SetActive (true);
		ui.FlowerBtnGroup.gameObject.SetActive (true);
		FlowerManager.Instance.createFlowerFirstTime ();
	}

	public void onShopBtnTouched () {
		UIManager ui = UIManager.Instance;
		ui.StartPlayGroup.gameObject.SetActive (false);
		ui.ShopUIGroup.gameObject.SetActive (true);
		ui.refreshShopCoinNum ();
	}

	public void onBackBtnTouched () {
		UIManager.Instance.ShopUIGroup.gameObject.SetActive (false);
		UIManager.Instance.StartPlayGroup.gameObject.SetActive (true);
	}

	public void onReviveBtnTouched () {
		isRevive = true;
		onRetryBtnTouched ();
	}

	public void onRetryBtnTouched () {
		isRetry = true;
		SceneManager.LoadScene ("Main");
	}

	public void onHomeBtnTouched () {
		SceneManager.LoadScene ("Main");
	}
}
