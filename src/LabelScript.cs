/*
 * On Start it puts the text on the given sorting layer and order. When VocabuloryTextKey is not
 * empty, it replaces the text with Localization.getText for that key; otherwise the text stays as
 * authored.
 */
using UnityEngine;

public class LabelScript : MLabel {

	public int order = 3;
	public string layer = "ui";
	public string VocabuloryTextKey = string.Empty;
	void Start() {
		GetComponent<MeshRenderer>().sortingOrder = order;
		GetComponent<MeshRenderer>().sortingLayerName = layer;
		if (VocabuloryTextKey != string.Empty) {
			gameObject.GetComponent<TextMesh>().text = Localization.getText(VocabuloryTextKey);
		}
	}

	void Update() {
	
	}
}
