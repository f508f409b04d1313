/*
 * MoveCoin flies the coin in 0.3 seconds to where MoneyImg is at that moment. When iTween
 * completes, the coin adds one to MoneyLabel's moneyAmount and destroys itself.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {


	private float MoveTime = 0.3f;

	void Start () {
	
	}

	void Update () {
	
	}

	public void MoveCoin () {
		iTween.MoveTo(this.gameObject, iTween.Hash("position",  GameObject.Find("MoneyImg").transform.position, "time", MoveTime, "easetype",iTween.EaseType.linear,
		                                                 "oncomplete", "CompleteMove",
		                                                 "oncompletetarget", this.gameObject));

	}

	private void CompleteMove () {
		GameObject.Find ("MoneyLabel").GetComponent<MoneyScript>().moneyAmount++;
		DestroyMe ();
	}

	private void DestroyMe () {
		Destroy (this.gameObject);
	}
}
