/*
 * ChangeGun moves the RedBox highlight onto the object with the given name. For the five known
 * names it sets Game.currentGun to 1–5 and plays a matching sound, then refills that gun's ammo;
 * Start selects the Revolver. An unknown name still moves the box and refills, but leaves
 * currentGun unchanged.
 */
using UnityEngine;

public class CommomGunScript : MonoBehaviour {

    void Start () {
		ChangeGun ("Revolver");
	}

	public void ChangeGun(string name) {

		GameObject.Find ("RedBox").transform.position = GameObject.Find (name).transform.position;
		Game Game = GameObject.Find ("Main Camera").GetComponent<Game>();

		switch (name) {
			case "Revolver" : Game.currentGun = 1;GameObject.Find("choose1").GetComponent<MSound>().play();break;
			case "Pistol" : Game.currentGun = 2;GameObject.Find("choose2").GetComponent<MSound>().play(); break;
			case "Rifle" : Game.currentGun = 3;GameObject.Find("choose3").GetComponent<MSound>().play(); break;
			case "MashineGun" : Game.currentGun = 4;GameObject.Find("choose4").GetComponent<MSound>().play(); break;
			case "Chopper" : Game.currentGun = 5;GameObject.Find("choose5").GetComponent<MSound>().play();break;
		}
        Game.refillThisGunAmmo();
	}

	void Update () {
	
	}
}
