using UnityEngine;

/// <summary>
/// A sprite of the user interface. MScene calls OnResize on every one after a resize.
/// </summary>
public class MUIComponent : MSprite {

	void Awake () {
		OnInit();
	}

	protected virtual void OnInit() {

	}

	public virtual void OnResize() {

	}
}
