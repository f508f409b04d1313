/*
 * The elk starts one sprite width left of the view and walks right for 100 seconds to one width
 * past the right edge, then destroys itself; its call plays 3 seconds after Start. A click plays
 * the shout only the first time, sets Animator State to 1 and restarts the move toward the right
 * edge.
 */
using UnityEngine;

public class ElkScript : MonoBehaviour {

	private bool isFirstShotted;
	void Start () {
		init();
		GoElk();
	}
 
	void init() {
        Invoke("DeerSnd", 3f);
		this.transform.position = new Vector3 (MApplication.instance.worldViewArea.xMin - this.GetComponent<MSprite>().width, 
		                                       MApplication.instance.worldViewArea.yMin + this.GetComponent<MSprite>().height);
	}

    private void DeerSnd()
    {
        GameObject.Find("deer").GetComponent<MSound>().play();
    }
	
	public void GoElk() {
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", MApplication.instance.worldViewArea.xMax + this.GetComponent<MSprite>().width, "time", 100, "easetype", iTween.EaseType.linear,
		                                             "oncomplete", "DestroyMe",
		                                             "oncompletetarget", this.gameObject));
		
	}

	public void RunElk() {
		// Share of the view width still ahead; the run time is twice this share, so a full
		// crossing takes 2 seconds. Example: in a view from x = -5 to 5, an elk at x = 0 gives 0.5
		// and a 1-second run.
		float fractionAhead = (MApplication.instance.worldViewArea.xMax - this.transform.position.x) / MApplication.instance.worldViewArea.width;
		this.gameObject.GetComponent<Animator>().SetInteger("State", 1);
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", MApplication.instance.worldViewArea.xMax, "time", 2 * fractionAhead, "easetype", iTween.EaseType.linear,
		                                             "oncomplete", "DestroyMe",
		                                             "oncompletetarget", this.gameObject));
	}

	void OnMouseDown() {
		if (!isFirstShotted) {
            isFirstShotted = true;
			GameObject.Find("deershout").GetComponent<MSound>().play();
		}
		RunElk ();
	}

	void DestroyMe() {
		Destroy (this.gameObject);
	}

	void Update () {

	}
}
