using UnityEngine;

/// <summary>
/// The pause popup: ResumeBtn goes on with the game, MenuBtn leaves to the menu.
/// </summary>
public class MPause : MPopup {

	void Start () {
		setButton("ResumeBtn", delegate(MButton a) {
			// As the back key does on this popup: the pause button works again and play goes on.
			GameObject.Find("PauseBtn").GetComponent<MButton>().enable = true;
			Destroy(gameObject);
		});
		setButton("MenuBtn", delegate(MButton a) {
			Application.LoadLevel("Menu");
		});
	}
}
