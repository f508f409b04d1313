/*
 * Links the sound and music buttons and sliders to MSound.volume, MMusic.volume and the profile's
 * saved volumes. A button toggles its channel between 0 and 1, while a slider sets any value.
 * Either way the saved value and the live volume change together. A button is drawn at half alpha
 * while its volume is 0. Back returns to Menu.
 */
using UnityEngine;

public class Settings : MScene {
    public GameObject Title;
	
	protected override void InitGui() {
		base.InitGui();
		MButton sbtn = getButton("SoundBtn");
		MButton mbtn = getButton("MusicBtn");
		MSlider mslider = getSlider("MusicSlider");
        MSlider sslider = getSlider("SoundSlider");
        // Controls start from the live volumes, not from the profile values.
        sbtn.alpha = (MSound.volume == 0 ? 0.5f : 1f);
		mbtn.alpha = (MMusic.volume == 0 ? 0.5f : 1f);
		mslider.value = MMusic.volume;
        sslider.value = MSound.volume;
		sbtn.onClick = delegate(MButton a) {
			// Any nonzero volume, for example 0.4, toggles to 0, and 0 toggles to full 1, so an
			// earlier partial level is not restored.
			float volume = (MSound.volume == 0 ? 1 : 0);
            MApplication.instance.profile.soundVolume = volume;
			MSound.volume = volume;
			sbtn.alpha = (MSound.volume == 0 ? 0.5f : 1f);
            sslider.value = MSound.volume;
			getSound("UpSnd").play();
		};
        sbtn.onDown = delegate(MButton a)
        {
            getSound("DownSnd").play();
        };
		mbtn.onClick = delegate(MButton a) {
			float volume = (MMusic.volume == 0 ? 1 : 0);
            MApplication.instance.profile.musicVolume = volume;
			MMusic.volume = volume;
			mbtn.alpha = (MMusic.volume == 0 ? 0.5f : 1f);
			mslider.value = MMusic.volume;
			getSound("UpSnd").play();
		};
        mbtn.onDown = delegate(MButton a)
        {
            getSound("DownSnd").play();
        };
		getButton("BackBtn").onClick = delegate(MButton a) {
			getSound("UpSnd").play();
			Application.LoadLevel("Menu");
		};
        getButton("BackBtn").onDown = delegate(MButton a)
        {
            getSound("DownSnd").play();
        };
		// Dragging only updates the button's alpha, so dragging the slider to 0 dims the music
		// button.
		mslider.onUpdate = delegate(MSlider a) {
            float volume = mslider.value;
            MApplication.instance.profile.musicVolume = volume;
            MMusic.volume = volume;
			mbtn.alpha = (MMusic.volume == 0 ? 0.5f : 1f);
		};
        sslider.onUpdate = delegate(MSlider a)
        {
            float volume = sslider.value;
            MApplication.instance.profile.soundVolume = volume;
            MSound.volume = volume;
            sbtn.alpha = (MSound.volume == 0 ? 0.5f : 1f);
        };
        // The title is filled from the localization key "setting".
        Title.GetComponent<MLabel>().text = Localization.getText("setting");
	}

	protected override void OnBackClick() {
		base.OnBackClick();
        Application.LoadLevel("Menu");
	}
}
