using UnityEngine;

/// <summary>
/// A level tile with three star children, Star1 to Star3.
/// </summary>
public class MLevelButton : MButton {

	public void SetStars(int stars) {
		for (int i = 1; i <= 3; i++) {
			transform.FindChild("Star" + i).GetComponent<Renderer>().enabled = i <= stars;
		}
	}
}
