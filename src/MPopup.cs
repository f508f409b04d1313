using UnityEngine;

/// <summary>
/// A popup at the centre of the view. While one exists, shown and the application's pause are
/// true; destroying it clears both.
/// </summary>
public class MPopup : MonoBehaviour {
	public static bool shown = false;

	void Awake () {
		shown = true;
		MApplication.instance.pause = true;
		Rect area = MApplication.instance.worldViewArea;
		transform.position = new Vector3(area.x + area.width * 0.5f, area.y + area.height * 0.5f, transform.position.z);
	}

	void OnDestroy () {
		shown = false;
		MApplication.instance.pause = false;
	}

	/// <summary>
	/// Wires the child button of that name, with the press and click sounds.
	/// </summary>
	protected void setButton(string name, MButton.Func onClick) {
		MButton btn = transform.FindChild(name).GetComponent<MButton>();
		btn.onDown = delegate(MButton a) {
			GameObject.Find("DownSnd").GetComponent<MSound>().play();
		};
		btn.onClick = delegate(MButton a) {
			GameObject.Find("UpSnd").GetComponent<MSound>().play();
			onClick(a);
		};
	}
}
