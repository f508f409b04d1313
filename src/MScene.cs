/*
 * Runs as a scene's base controller: it keeps the background sprites and all UI components fitted
 * to the screen, draws a banner strip along the bottom when the application has one, and forwards
 * per-frame work and the Escape key to virtual hooks for subclasses. On start it fits the
 * background, lets the subclass build its GUI, then tells every MUIComponent to resize. Each GUI
 * pass compares the stored screen size with the current one and repeats that sequence, followed by
 * OnResize, whenever it differs.
 */
using UnityEngine;

public class MScene : MonoBehaviour {

	private Vector2 screenSize;
	public GameObject back, back1, back2;

	/// <summary>
	/// InitGui runs between the two resize steps, so components a subclass creates there are
	/// already present when resizeGUI sends them OnResize.
	/// </summary>
	void Start () {
		screenSize = new Vector2 ();
		resizeBase();
		InitGui();
		resizeGUI();
	}
	
	protected virtual void InitGui() {
		
	}
	
	protected virtual void OnResize() {
		
	}
	
	protected virtual void OnUpdate() {
		
	}
	
	protected virtual void OnBackClick() {

	}

	void OnGUI () {

		// screenSize starts at zero and only resizeBase updates it, so any size change seen here
		// triggers exactly one resize.
		if (screenSize.x != Screen.width || screenSize.y != Screen.height) {
			resize();
		}

		if(MApplication.instance.hasBanner) {
			GUI.DrawTexture(new Rect(0, Screen.height - MBanner.height, Screen.width, MBanner.height), MAssets.getTexture("banner/banner"));
		}
	}

	void Update() {
		OnUpdate();
		// Unity also reports the Android back key as Escape, so both route to OnBackClick.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnBackClick();
		}
	}

	private void resize() {
		resizeBase();
		resizeGUI();
		OnResize();
	}

	/// <summary>
	/// Scales the background to cover the world view area and centres it there. The larger ratio is
	/// used, so the area is filled and the excess is cropped. For example, an area of 20×10 and a
	/// 10×8 sprite give max(2, 1.25) = 2. back1 and back2 are handled only when back is set.
	/// </summary>
	private void resizeBase() {
		MApplication.instance.resize ();
		screenSize.Set (Screen.width, Screen.height);
		if (back != null) {
			MSprite mb = back.GetComponent (typeof(MSprite)) as MSprite;
			mb.scaleX = mb.scaleY = 1.0f;
			mb.scaleX = mb.scaleY = Mathf.Max (MApplication.instance.worldViewArea.width / mb.width, MApplication.instance.worldViewArea.height / mb.height);
			mb.x = MApplication.instance.worldViewArea.x + MApplication.instance.worldViewArea.width * 0.5f;
			mb.y = MApplication.instance.worldViewArea.y + MApplication.instance.worldViewArea.height * 0.5f;
            // The object named Plate is moved to the background's x.
            if(GameObject.Find("Plate") != null){
                GameObject.Find("Plate").GetComponent<MSprite>().x = back.transform.position.x;
            }
            // back1 and back2 take back's scale and are placed one and two back widths to the
            // right at the same y, forming a horizontal strip. Each plate follows the x of its
            // background.
            if (back1 != null) {
                MSprite mb1 = back1.GetComponent (typeof(MSprite)) as MSprite;
                mb1.scaleX = mb1.scaleY = mb.scaleX;
                mb1.x = mb.x + mb.width;
                mb1.y = mb.y;
                GameObject.Find("Plate1").GetComponent<MSprite>().x = back1.transform.position.x;
            }
            if (back2 != null) {
                MSprite mb2 = back2.GetComponent (typeof(MSprite)) as MSprite;
                mb2.scaleX = mb2.scaleY = mb.scaleX;
                mb2.x = mb.x + 2.0f * mb.width;
                mb2.y = mb.y;
                GameObject.Find("Plate2").GetComponent<MSprite>().x = back2.transform.position.x;
            }
		}
	}

	private void resizeGUI() {
		MUIComponent[] components = FindObjectsOfType<MUIComponent>();
		foreach(MUIComponent component in components) {
			component.OnResize();
		}
	}

	/// <summary>
	/// Layers are assigned in this order: sprites, UI components, popups, then back. An object
	/// matched by more than one query keeps the last layer assigned to it.
	/// </summary>
	public virtual void distribToLayer() {
		MSprite[] srs = FindObjectsOfType<MSprite>();
		foreach(MSprite sr in srs) {
			if (sr.GetComponent<Renderer> () != null) {
				sr.GetComponent<Renderer> ().sortingLayerName = "main";
			}
		}
		MUIComponent[] comps = FindObjectsOfType<MUIComponent>();
		foreach(MUIComponent c in comps) {
			if (c.GetComponent<Renderer> () != null) {
				c.GetComponent<Renderer> ().sortingLayerName = "ui";
			}
		}
		MPopup[] popups = FindObjectsOfType<MPopup>();
		foreach(MPopup p in popups) {
			if (p.GetComponent<Renderer> () != null) {
				p.GetComponent<Renderer> ().sortingLayerName = "popup";
			}
		}
		back.GetComponent<Renderer> ().sortingLayerName = "back";
	}

	public void DestroyChildrens(string name) {
		// GetComponentsInChildren includes the named object's own Transform, and the name check
		// keeps it alive. Any descendant with the same name is also kept. Destroy takes effect at
		// the end of the frame.
		Transform[] trans = GameObject.Find (name).GetComponentsInChildren<Transform> ();
		foreach(Transform tran in trans) {
			if(tran.name != name) {
				Destroy (tran.gameObject);
			}
		}
	}

	/// <summary>
	/// Each getter looks the object up by name through GameObject.Find and returns the component of
	/// the requested type.
	/// </summary>
	public MButton getButton(string name) {
		return GameObject.Find(name).GetComponent<MButton>();
	}

	public MLabel getLabel(string name) {
		return GameObject.Find(name).GetComponent<MLabel>();
	}

	public MSprite getSprite(string name) {
		return GameObject.Find(name).GetComponent<MSprite>();
	}

	public MSound getSound(string name) {
		return GameObject.Find(name).GetComponent<MSound>();
	}

	public MSlider getSlider(string name) {
		return GameObject.Find(name).GetComponent<MSlider>();
	}
}
