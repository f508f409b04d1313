/*
 * A gun button identified by its GameObject name. init runs at Start and is public, so it can be
 * run again to re-read the profile. It sets the button and its two linked objects to half alpha
 * when the profile reports 0 for that gun, and to full alpha otherwise. The Revolver has no case
 * there, so its alpha stays as authored. A click outside pause passes the name to
 * CommomGunScript.ChangeGun on "Guns", but only when the gun is allowed.
 */
using UnityEngine;

public class GunScript : MonoBehaviour {

    /// <summary>
    /// gunfield and gunfieldammo are dimmed and brightened together with this button, so both need
    /// an MSprite.
    /// </summary>
    public GameObject gunfield;
    public GameObject gunfieldammo;


    void Start () {
        init();	
	}

    /// <summary>
    /// Names other than the four in this switch leave every alpha untouched.
    /// </summary>
    public void init() {
        switch (this.gameObject.name) {

            case "Pistol":
                // Only a value of exactly 0 dims; any other value, including values above 1, gives
                // full alpha.
                if (MApplication.instance.profile.GetGunInfo("Pistol") == 0)
                {
                    this.gameObject.GetComponent<MSprite>().alpha = 0.5f;
                    gunfield.GetComponent<MSprite>().alpha = 0.5f;
                    gunfieldammo.GetComponent<MSprite>().alpha = 0.5f;
                }
                else
                {
                    this.gameObject.GetComponent<MSprite>().alpha = 1f;
                    gunfield.GetComponent<MSprite>().alpha = 1f;
                    gunfieldammo.GetComponent<MSprite>().alpha = 1f;
                }
                break;
            case "Rifle":
                if (MApplication.instance.profile.GetGunInfo("Rifle") == 0)
                {
                    this.gameObject.GetComponent<MSprite>().alpha = 0.5f;
                    gunfield.GetComponent<MSprite>().alpha = 0.5f;
                    gunfieldammo.GetComponent<MSprite>().alpha = 0.5f;
                }
                else
                {
                    this.gameObject.GetComponent<MSprite>().alpha = 1f;
                    gunfield.GetComponent<MSprite>().alpha = 1f;
                    gunfieldammo.GetComponent<MSprite>().alpha = 1f;
                }
                break;
            case "MashineGun":
                if (MApplication.instance.profile.GetGunInfo("MashineGun") == 0)
                {
                    this.gameObject.GetComponent<MSprite>().alpha = 0.5f;
                    gunfield.GetComponent<MSprite>().alpha = 0.5f;
                    gunfieldammo.GetComponent<MSprite>().alpha = 0.5f;
                }
                else
                {
                    this.gameObject.GetComponent<MSprite>().alpha = 1f;
                    gunfield.GetComponent<MSprite>().alpha = 1f;
                    gunfieldammo.GetComponent<MSprite>().alpha = 1f;
                }
                break;
            case "Chopper":
                if (MApplication.instance.profile.GetGunInfo("Chopper") == 0)
                {
                    this.gameObject.GetComponent<MSprite>().alpha = 0.5f;
                    gunfield.GetComponent<MSprite>().alpha = 0.5f;
                    gunfieldammo.GetComponent<MSprite>().alpha = 0.5f;
                }
                else
                {
                    this.gameObject.GetComponent<MSprite>().alpha = 1f;
                    gunfield.GetComponent<MSprite>().alpha = 1f;
                    gunfieldammo.GetComponent<MSprite>().alpha = 1f;
                }
                break;
        }
    }

    void OnMouseDown() {
        if (MApplication.instance.pause)
            return;
        switch (this.gameObject.name)
        {

            case "Revolver":
                // The Revolver needs no profile entry; it can be chosen whenever currentLevel is
                // not negative.
                if (MApplication.instance.currentLevel >= 0)
                {
                    GameObject.Find("Guns").GetComponent<CommomGunScript>().ChangeGun(this.gameObject.name);
                }
                break;
            case "Pistol" :
                // Selection needs exactly 1, so a value that is neither 0 nor 1 shows at full
                // alpha yet cannot be chosen.
                if (MApplication.instance.profile.GetGunInfo("Pistol") == 1)
                {
                    GameObject.Find("Guns").GetComponent<CommomGunScript>().ChangeGun(this.gameObject.name);
                }
                break;
            case "Rifle":
                if (MApplication.instance.profile.GetGunInfo("Rifle") == 1)
                {
                    GameObject.Find("Guns").GetComponent<CommomGunScript>().ChangeGun(this.gameObject.name);
                }
                break;
            case "MashineGun":
                if (MApplication.instance.profile.GetGunInfo("MashineGun") == 1)
                {
                    GameObject.Find("Guns").GetComponent<CommomGunScript>().ChangeGun(this.gameObject.name);
                }
                break;
            case "Chopper":
                if (MApplication.instance.profile.GetGunInfo("Chopper") == 1)
                {
                    GameObject.Find("Guns").GetComponent<CommomGunScript>().ChangeGun(this.gameObject.name);
                }
                break;
        }
    }

    void Update()
    {

    }
}
