using UnityEngine;

/// <summary>
/// onDown fires on the press and onClick on a release over the button, each only while enable is
/// true.
/// </summary>
public class MButton : MUIComponent {
	public delegate void Func(MButton target);
	public Func onDown;
	public Func onClick;
	public bool enable = true;

	void OnMouseDown() {
		if (enable && onDown != null) {
			onDown(this);
		}
	}

	void OnMouseUpAsButton() {
		if (enable && onClick != null) {
			onClick(this);
		}
	}
}
