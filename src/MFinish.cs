using UnityEngine;

/// <summary>
/// The popup at the end of a level: the win or lose text, the stars won and the score.
/// </summary>
public class MFinish : MPopup {
	public string text;

	/// <summary>
	/// Runs a frame after the popup is made, once Game has set currentstars.
	/// </summary>
	void Start () {
		Game game = GameObject.Find("Main Camera").GetComponent<Game>();
		transform.FindChild("Text").GetComponent<TextMesh>().text = text;
		transform.FindChild("Score").GetComponent<TextMesh>().text = game.score.ToString();
		for (int i = 1; i <= 3; i++) {
			transform.FindChild("Star" + i).GetComponent<Renderer>().enabled = i <= game.currentstars;
		}
		setButton("MenuBtn", delegate(MButton a) {
			Application.LoadLevel("Menu");
		});
	}
}
