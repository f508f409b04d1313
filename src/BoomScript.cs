/*
 * On Start it plays frames 1–5 of its animated sprite. In the callback passed to play, it replaces
 * itself with a Points text at the same spot showing BoomPointsAmount, tinted red when the amount
 * is -100. BirdScript.hit sets the amount right after instantiating, before Start runs.
 */
using UnityEngine;

public class BoomScript : MonoBehaviour {

	public int BoomPointsAmount;

	void Start () {

		gameObject.GetComponent<MAnimatedSprite>().play(new int[] {1,2,3,4,5}, true, delegate(MAnimatedSprite a)
		                                                                         {
																					DestroyBoom();
																				 });
	}
	

	private void DestroyBoom () {
		GameObject points = (GameObject)Instantiate (Resources.Load<GameObject>("Points"));
		points.transform.position = this.gameObject.transform.position;
		points.GetComponent<TextMesh> ().text = BoomPointsAmount.ToString ();
		if (BoomPointsAmount == -100) {
			points.GetComponent<TextMesh> ().color = new Color (255f / 255f, 58f / 255f, 58f / 255f);
		}
		Destroy (this.gameObject);
	}

	void Update () {
	
	}
}
