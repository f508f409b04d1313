using UnityEngine;

/// <summary>
/// The one application object, made on first use. It holds the profile, the level being played,
/// the pause flag and the world area that the main camera shows.
/// </summary>
public class MApplication {

	private static MApplication _instance;

	public static MApplication instance {
		get {
			if (_instance == null) {
				_instance = new MApplication();
			}
			return _instance;
		}
	}

	public BaseProfile profile = new BaseProfile();
	public int currentLevel = 0;
	public bool pause = false;
	// The ad banner is not built; a blank strip MBanner.height pixels high stands for it.
	public bool hasBanner = true;
	public Rect worldViewArea;
	// Screen pixels per sprite pixel (sprites have 100 pixels a world unit).
	public float scaleFactor = 1;

	/// <summary>
	/// The saved volumes apply from the start, so they hold after a restart.
	/// </summary>
	private MApplication() {
		MSound.volume = profile.soundVolume;
		MMusic.volume = profile.musicVolume;
	}

	/// <summary>
	/// The level of currentLevel, one line of the levels file.
	/// </summary>
	public LevelInfo currentLevelInfo {
		get {
			return new LevelInfo(Resources.Load<TextAsset>("levels").text.Split('\n')[currentLevel]);
		}
	}

	public void resize() {
		Camera cam = Camera.main;
		float height = cam.orthographicSize * 2;
		float width = height * Screen.width / Screen.height;
		worldViewArea = new Rect(cam.transform.position.x - width * 0.5f, cam.transform.position.y - height * 0.5f, width, height);
		scaleFactor = Screen.height / height / 100.0f;
	}
}
