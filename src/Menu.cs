/*
 * Runs the main menu: Settings opens the Settings scene, Play goes straight to Game on a first run
 * and to the Levels scene otherwise, and the back key quits. Each button plays a down sound on
 * press and an up sound on click. InitGui also hides Title and shows Logo.
 */
using UnityEngine;

public class Menu : MScene {
	public GameObject Title;
    public GameObject Logo;

	protected override void InitGui() {
		base.InitGui();
		getButton("SettingsBtn").onClick = delegate(MButton a) {
			getSound("UpSnd").play();
			Application.LoadLevel("Settings");
		};
        getButton("SettingsBtn").onDown = delegate(MButton a)
        {
            getSound("DownSnd").play();
        };
		getButton("PlayBtn").onClick = delegate(MButton a) {
			getSound("UpSnd").play();
            // isFirstTime reads true until it is set false, so until then Play skips level
            // selection.
            if (MApplication.instance.profile.isFirstTime)
            {
                Application.LoadLevel("Game");
            }
            else {
                Application.LoadLevel("Levels");
            }
		};
        getButton("PlayBtn").onDown = delegate(MButton a)
        {
            getSound("DownSnd").play();
        };
        Title.GetComponent<Renderer>().enabled = false;
        Logo.GetComponent<Renderer>().enabled = true;
        distribToLayer();
	}
  

	protected override void OnBackClick() {
		base.OnBackClick();
        Application.Quit();
	}

    
}
