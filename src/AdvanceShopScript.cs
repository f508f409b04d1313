using UnityEngine;

/// <summary>
/// The shop button: a tap opens ShopPlate and pauses the game.
/// </summary>
public class AdvanceShopScript : MonoBehaviour {

	public GameObject ShopPlate;
	public bool isOpened = false;

	void OnMouseDown() {
		// As with the gun buttons, taps are ignored while paused.
		if (MApplication.instance.pause)
			return;
		GameObject.Find("UpSnd").GetComponent<MSound>().play();
		ShopPlate.SetActive(true);
		isOpened = true;
		MApplication.instance.pause = true;
	}
}
