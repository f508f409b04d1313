/*
 * A UI component whose text property reads and writes its own TextMesh's text.
 */
using UnityEngine;

public class MLabel : MUIComponent {

	public string text {
		get { return GetComponent<TextMesh>().text; }
		set { GetComponent<TextMesh>().text = value; }
	}
}
