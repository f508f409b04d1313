/*
 * Runs one timed shooting round. InitGui sets up the scene for the current level. FixedUpdate
 * counts down the level clock, spawns birds from the level's item list and grades the result when
 * the clock reaches zero. Update turns taps into shots for the selected gun. Ammo has no field of
 * its own: each gun's count lives in the text of its label, which shots decrement, thisGunAmmo
 * parses and refillThisGunAmmo resets, while recharge blocks input for a gun-specific number of
 * frames before the refill.
 */
using UnityEngine;
using System;

public class Game : MScene
{
	/// <summary>
	/// Popup prefabs: showPause instantiates pause, and showFinish instantiates finish and sets the
	/// text on its MFinish component.
	/// </summary>
	public GameObject pause;
	public GameObject finish;
	
	/// <summary>
	/// Gets its sprite only for levels 0 to 7; on other levels it keeps whatever the scene gave it.
	/// </summary>
	public GameObject backClose;

	public  bool sortByLayer = true;
	
	/// <summary>
	/// 1 revolver, 2 pistol, 3 rifle, 4 machine gun, 5 chopper, as in the switch in
	/// OnMouseDownHandler. Any other value fires nothing, and thisGunAmmo then reports 60, so no
	/// reload starts.
	/// </summary>
	public int currentGun = 1;
	
	/// <summary>
	/// Multiplied by 5 and compared with revolverTimer, which counts FixedUpdate ticks, so the
	/// revolver fires only after more than 10 ticks since its last shot.
	/// </summary>
	private int revolverDelay = 2;
	/// <summary>
	/// Auto-fire period in units of 5 Update frames: 2 gives the machine gun a shot every 10
	/// frames, and 1 gives the chopper a shot every 5 frames.
	/// </summary>
	private int MashineGunInterval = 2;
	private int ChopperInterval = 1;
	
	private int chargetimer = 100;
	/// <summary>
	/// Full magazine sizes, written into the ammo labels by refillThisGunAmmo.
	/// </summary>
	private int RevolverAmmoAmount = 6;
	private int PistolAmmoAmount = 20;
	private int RifleAmmoAmount = 2;
	private int MashineGunAmmoAmount = 20;
	private int ChopperAmmoAmount = 20;
	
	/// <summary>
	/// Level clock in FixedUpdate ticks, 50 per displayed second; it starts at 50 * info.time and
	/// counts down.
	/// </summary>
	int timecount = 0;
	bool finished = false;
	public int score = 0;
	/// <summary>
	/// Raised by each RenewScore call with a positive add and lowered by every other call; the
	/// count-based finish compares it with info.birdsamount.
	/// </summary>
	int killedamount = 0;
	/// <summary>
	/// Update frame count, used only to pace auto-fire.
	/// </summary>
	int counter = 0;
	/// <summary>
	/// Index of the next entry in info.items to spawn, and the number given to that bird; only
	/// BirdCreation advances it, by one each time.
	/// </summary>
	int birdnumber = 0;
	public int currentstars = 0;
	LevelInfo info;
	int revolverTimer = 0;
	bool isAutomateGunTouchPressed = false;
	int chargeTime = 0;
	/// <summary>
	/// True after showPause and false after showFinish; OnBackClick uses it to choose between
	/// resuming and leaving to the menu.
	/// </summary>
	bool Pause_not_Finish = true;

    protected override void InitGui ()
	{
		MApplication.instance.profile.isFirstTime = false;
		                  
		base.InitGui();
		
		getButton("PauseBtn").onDown = delegate (MButton a){
			getSound("DownSnd").play();
		};
		
		getButton("PauseBtn").onClick = delegate (MButton a){
			getSound("UpSnd").play();
			showPause();
		};

		
		// When sortByLayer is set, distribToLayer runs before the level data and the backgrounds
		// are applied.
		if (sortByLayer)
		{
			distribToLayer();
		}
		
		info = MApplication.instance.currentLevelInfo;
		// Example: a 60 second level gives timecount 3000, which FixedUpdate shows as 59 after its
		// first tick, since 2999 minus 49 is 2950 and 2950 / 50 is 59.
		timecount = 50*info.time;	
		
		
		// The three extra spawns are scheduled independently. Each helper rolls its own 50% chance
		// and checks its own level range, then delays the creation by a whole number of seconds
		// from 0 to 24.
		PossibleHelicopterFly();
		Invoke ("PossibleElkShow", .1f);
		Invoke ("PossibleBearShow", .3f);
		
		//BACK
		//SOUND 1  - mountains
		//SOUND 2  - desert
		//SOUND 3 - winter
		switch(MApplication.instance.currentLevel  ){case 0:        //mountains
            back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_1", typeof(Sprite)) as Sprite;
		// Levels 0 to 7 use the first background set; they are the only levels that also replace
		// the backClose sprite.
		backClose.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/update/1back_div", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_mountains_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambienceformountainriver") as AudioClip;
		break; 
		case 1:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_1", typeof(Sprite)) as Sprite;
		backClose.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/update/1back_div", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_mountains_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambienceformountainriver") as AudioClip;
		break; 
		case 2:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_1", typeof(Sprite)) as Sprite;
		backClose.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/update/1back_div", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_mountains_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambienceformountainriver") as AudioClip;
		break; 
		case 3:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_1", typeof(Sprite)) as Sprite;
		backClose.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/update/1back_div", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_mountains_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambienceformountainriver") as AudioClip;
		break; 
		case 4:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_1", typeof(Sprite)) as Sprite;
		backClose.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/update/1back_div", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_mountains_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambienceformountainriver") as AudioClip;
		break; 
		case 5:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_1", typeof(Sprite)) as Sprite;
		backClose.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/update/1back_div", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_mountains_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambienceformountainriver") as AudioClip;
		break; 
		case 6:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_1", typeof(Sprite)) as Sprite;
		backClose.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/update/1back_div", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_mountains_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambienceformountainriver") as AudioClip;
		break; 
		case 7:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_1", typeof(Sprite)) as Sprite;
		backClose.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/update/1back_div", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_mountains_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambienceformountainriver") as AudioClip;
		break; 
		// Levels 8 to 15 use the second background with its own music and ambience.
		case 8:              //Desert
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_2", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_desert_country_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencedesert") as AudioClip;
		break; 
		case 9:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_2", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_desert_country_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencedesert") as AudioClip;
		break; 
		case 10:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_2", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_desert_country_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencedesert") as AudioClip;
		break; 
		case 11:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_2", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_desert_country_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencedesert") as AudioClip;
		break; 
		case 12:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_2", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_desert_country_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencedesert") as AudioClip;
		break; 
		case 13:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_2", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_desert_country_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencedesert") as AudioClip;
		break; 
		case 14:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_2", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_desert_country_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencedesert") as AudioClip;
		break; 
		case 15:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_2", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_desert_country_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencedesert") as AudioClip;
		break; 
		// Levels 16 to 23 use the third background with its own music and ambience.
		case 16:            //Winter
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_3", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_winter_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencewinter") as AudioClip;
		break; 
		case 17:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_3", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_winter_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencewinter") as AudioClip;
		break; 
		case 18:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_3", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_winter_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencewinter") as AudioClip;
		break; 
		case 19:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_3", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_winter_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencewinter") as AudioClip;
		break; 
		case 20:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_3", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_winter_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencewinter") as AudioClip;
		break; 
		case 21:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_3", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_winter_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencewinter") as AudioClip;
		break; 
		case 22:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_3", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_winter_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencewinter") as AudioClip;
		break; 
		case 23:
		back.GetComponent<SpriteRenderer>().sprite=Resources.Load ("img/game_back_3", typeof(Sprite)) as Sprite;
		GameObject.Find ("Music").GetComponent<AudioSource>().clip = Resources.Load("sounds/angry_shooter_winter_music") as AudioClip;
		GameObject.Find ("ambience").GetComponent<AudioSource>().clip = Resources.Load("sounds/ambiencewinter") as AudioClip;
		break; 
		}
		// A level outside 0 to 23 matches no case and plays whatever clips the Music and ambience
		// objects already hold.
		GameObject.Find("Music").GetComponent<MMusic>().play();
		GameObject.Find("ambience").GetComponent<MSound>().play();
    }

	private void PossibleBearShow(){
		System.Random rnd = new System.Random ();
		// Next(0, 2) returns 0 or 1, so the check against 1 is a 50% roll.
		int possible = rnd.Next (0, 2);
		// Bears appear only on levels 3 to 7. The delay is in seconds, from 0 to 24.
		if (MApplication.instance.currentLevel < 8 && MApplication.instance.currentLevel >2 && possible==1) {
			int time = rnd.Next (0,25);
			Invoke ("ShowBear", time);
		}
	}

	private void ShowBear(){
		BearFactory.CreateBear ();
	}

	private void PossibleElkShow(){
		System.Random rnd = new System.Random ();
		int possible = rnd.Next (0, 2);
		// Elks appear only on level 16 and above.
		if (MApplication.instance.currentLevel > 15 && possible==1) {
			int time = rnd.Next (0,25);
			Invoke ("ShowElk", time);
		}
	}
	
	private void ShowElk(){
		ElkFactory.CreateElk ();
	}

	private void PossibleHelicopterFly(){
		System.Random rnd = new System.Random ();
		int possible = rnd.Next (0, 2);
		
		// Helicopters appear only on level 11 and above.
		if (MApplication.instance.currentLevel > 10 && possible==1) {
					int time = rnd.Next (0,25);
			Invoke ("ShowHelicopter", time);
		}
	}
	
	private void ShowHelicopter(){
		HelicopterFactory.CreateHelicopter ();
	}
	
	public void RenewScore(int add){
		// An add of zero also takes one from killedamount, the same as a negative add.
		if (add>0)killedamount++;
		else killedamount--;
		score +=add;
		GameObject.Find("ScoreLabel").GetComponent<TextMesh>().text = score.ToString();
	}
	
	void Update(){
		// Escape is checked before the pause and finish guard, so Back still works while a popup
		// is open.
		if (Input.GetKeyDown(KeyCode.Escape)){
			OnBackClick();
		}

        if (finished || MApplication.instance.pause)
        {
            return;
        }

        

        // Both counters count Update frames, so reload time and auto-fire rate depend on the frame
        // rate.
        counter++;
        chargetimer++;

        // chargetimer counts Update frames. After recharge() sets it to 0, input is ignored for
        // chargeTime * 5 frames, for example 3 * 5 = 15 for the revolver. At the start it
        // is 100 and the charge time is 0, so nothing is blocked.
        if (chargetimer < (chargeTime * 5))
        {
            return;
        }

        // Equality holds on only one frame per reload, so the refill runs once. With chargeTime 3
        // that is the 15th frame after recharge, which is also the first frame that accepts input
        // again.
        if (chargetimer == (chargeTime*5))
        {
            refillThisGunAmmo();
        }

        // On the press frame this call runs before isAutomateGunTouchPressed is set below. For
        // guns 4 and 5 it therefore fires only if the flag is still set from earlier.
        if (Input.GetMouseButtonDown(0)){
            OnMouseDownHandler();
            	//gun 4 - mashinegun
			//gun 5 - chopper
        }

        if (currentGun == 4 || currentGun == 5)
        {
            if (Input.GetMouseButtonDown(0))
            {
                isAutomateGunTouchPressed = true;
            }

            // Releasing stops auto-fire; recharge also clears the flag, so after a reload a held
            // gun needs a new press.
            if (Input.GetMouseButtonUp(0))
            {
                isAutomateGunTouchPressed = false;
            }

            
            if (isAutomateGunTouchPressed)
            {
                // Example: with the machine gun held, the shot fires on frames where counter is a
                // multiple of 10, such as 10, 20 and 30.
                if (counter % ((currentGun == 4 ? MashineGunInterval : ChopperInterval) * 5) == 0)
                {
                    OnMouseDownHandler();
                }
            }
		}
		
	}
	
	
	private void OnMouseDownHandler(){
		//TOUCH
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// A 2D raycast along the camera ray through the tap, returning the collider under the
		// pointer if there is one.
		RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
		if (hit.collider != null){
			// Only these named colliders take a shot. Elk and bear hits still use ammo and play
			// the sound, but only a bird gets OnBirdMouseDownHandler here.
			if (hit.collider.name == "Back" || hit.collider.name=="Bird(Clone)" || hit.collider.name=="Elk(Clone)" || hit.collider.name=="Bear(Clone)") {
                BirdScript bird = null;
				if (hit.collider.name == "Bird(Clone)") bird = hit.collider.gameObject.GetComponent<BirdScript>();
				switch (currentGun) {
				case 1:  // revolver
                    // revolverTimer is advanced by FixedUpdate and reset to 0 after each revolver
                    // shot.
                    if (revolverTimer > (revolverDelay * 5))
                    {                        
                        GameObject.Find("shot1").GetComponent<MSound>().play();
						// The label text is the ammo store: it is parsed, reduced by one and
						// written back.
						GameObject.Find("RevolverAmmoLabel").GetComponent<TextMesh>().text = (Convert.ToInt32(GameObject.Find("RevolverAmmoLabel").GetComponent<TextMesh>().text) - 1).ToString();
                        if (bird != null) bird.OnBirdMouseDownHandler();
                        revolverTimer = 0;
                    }
					break; 
				case 2:  // Pistol
						GameObject.Find("shot2").GetComponent<MSound>().play();
						GameObject.Find("PistolAmmoLabel").GetComponent<TextMesh>().text = (Convert.ToInt32(GameObject.Find("PistolAmmoLabel").GetComponent<TextMesh>().text) - 1).ToString();
                        if (bird != null) bird.OnBirdMouseDownHandler();
					break; 
                case 3: //Rifle
                    // The rifle shot effect spawns at the tap's world position on every rifle tap,
                    // even one that misses.
                    GameObject rifleShot = (GameObject)Instantiate(Resources.Load("RifleShot"));
                    Vector3 ob = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
                    rifleShot.transform.position = new Vector3(ob.x, ob.y);
                    if (bird == null)
                    {
                        // A miss on the exact point still counts if a bird sits at one of four
                        // nearby points checked by tryCircleRifleGunShot.
                        bird = tryCircleRifleGunShot();
                    }
						GameObject.Find("shot3").GetComponent<MSound>().play();
						GameObject.Find("RifleAmmoLabel").GetComponent<TextMesh>().text = (Convert.ToInt32(GameObject.Find("RifleAmmoLabel").GetComponent<TextMesh>().text) - 1).ToString();
                        if (bird != null) bird.OnBirdMouseDownHandler();
                    break;
                case 4: //MashineGun
                    // Guns 4 and 5 fire only while the press flag is set, so the press frame's
                    // first call fires nothing.
                    if (isAutomateGunTouchPressed)
                    {
						GameObject.Find("shot4").GetComponent<MSound>().play();
						GameObject.Find("MashineGunAmmoLabel").GetComponent<TextMesh>().text = (Convert.ToInt32(GameObject.Find("MashineGunAmmoLabel").GetComponent<TextMesh>().text) - 1).ToString();
                        if (bird != null) bird.OnBirdMouseDownHandler();
                    } break;
                case 5: //Chopper
                    if (isAutomateGunTouchPressed)
                    {
						GameObject.Find("shot5").GetComponent<MSound>().play();
						GameObject.Find("ChopperAmmoLabel").GetComponent<TextMesh>().text = (Convert.ToInt32(GameObject.Find("ChopperAmmoLabel").GetComponent<TextMesh>().text) - 1).ToString();
                        if (bird != null) bird.OnBirdMouseDownHandler();
                    } break;
				}
			}
		}
		// Runs after every tap, hit or not. When the current gun's label reads 0, the reload
		// begins.
		if (thisGunAmmo == 0)
		{
			recharge();
		}
		
	}
	
	
	private int thisGunAmmo {
		get {
			// Each branch parses the matching label, so a label holding something other than an
			// integer makes Convert.ToInt32 throw.
			if (currentGun == 1) return Convert.ToInt32(GameObject.Find("RevolverAmmoLabel").GetComponent<TextMesh>().text); 
			if (currentGun == 2) return Convert.ToInt32(GameObject.Find("PistolAmmoLabel").GetComponent<TextMesh>().text); 
			if (currentGun == 3) return Convert.ToInt32(GameObject.Find("RifleAmmoLabel").GetComponent<TextMesh>().text);
			if (currentGun == 4) return Convert.ToInt32(GameObject.Find("MashineGunAmmoLabel").GetComponent<TextMesh>().text);
			if (currentGun == 5) return Convert.ToInt32(GameObject.Find("ChopperAmmoLabel").GetComponent<TextMesh>().text); 
			
			// For a gun number outside 1 to 5 a nonzero value comes back, so OnMouseDownHandler
			// never starts a reload.
			return 60;
		}
	}

    public void refillThisGunAmmo()
    {
		// Only the selected gun is refilled. Update calls this once, when chargetimer reaches
		// chargeTime * 5.
		if (currentGun == 1) GameObject.Find("RevolverAmmoLabel").GetComponent<TextMesh>().text = RevolverAmmoAmount.ToString( );
		if (currentGun == 2) GameObject.Find("PistolAmmoLabel").GetComponent<TextMesh>().text = PistolAmmoAmount.ToString( );
		if (currentGun == 3) GameObject.Find("RifleAmmoLabel").GetComponent<TextMesh>().text = RifleAmmoAmount.ToString( );
		if (currentGun == 4) GameObject.Find("MashineGunAmmoLabel").GetComponent<TextMesh>().text = MashineGunAmmoAmount.ToString( );
		if (currentGun == 5) GameObject.Find("ChopperAmmoLabel").GetComponent<TextMesh>().text = ChopperAmmoAmount.ToString( );
    }
	
	private void recharge(){
		GameObject.Find("reload").GetComponent<MSound>().play();
        isAutomateGunTouchPressed = false;		
		// Resetting chargetimer makes Update skip input until it counts back up to chargeTime * 5.
		chargetimer = 0;
		// In frames this gives 15 for the revolver, 20 for the pistol, 25 for the rifle, 35 for
		// the machine gun and 50 for the chopper. For any other gun number chargeTime keeps its
		// previous value.
		if (currentGun == 1) chargeTime = 3;
		if (currentGun == 2) chargeTime = 4;
		if (currentGun == 3) chargeTime = 5;
		if (currentGun == 4) chargeTime = 7;
		if (currentGun == 5) chargeTime = 10;
	}
	
	private BirdScript tryCircleRifleGunShot(){
        // i and j take 0 and 1, giving the offsets -0.5 and +0.5 on each axis: the four corners of
        // a box centred on the tap, the size of the MSprite named Sprite. They are tried in the
        // order (-,-), (-,+), (+,-), (+,+).
        for (int i = 0; i < 2; i++)
            for (int j = 0; j < 2; j++)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                Vector2 size = new Vector2(GameObject.Find("Sprite").GetComponent<MSprite>().width, GameObject.Find("Sprite").GetComponent<MSprite>().height);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin + new Vector3(size.x * (-0.5f + i), size.y * (-0.5f + j)), ray.direction);
                // The first corner that hits a bird wins; hits on any other collider are ignored.
                if (hit.collider != null && hit.collider.name == "Bird(Clone)") return hit.collider.gameObject.GetComponent<BirdScript>();
            }

        return null;
	}
	
	void BirdCreation(int type, float speed, bool capped=false){
		GameObject bird = (GameObject)Instantiate(Resources.Load("Bird"));
		// The bird is numbered before birdnumber advances, so bird numbers match their index in
		// info.items.
		bird.GetComponent<BirdScript>().birdNumber = birdnumber;
        bird.GetComponent<BirdScript>().RunBird(type, speed, capped);
		birdnumber++;
	}
	
	void FixedUpdate(){
		// While finished or paused the clock, revolverTimer, spawning and grading all stop.
		if (finished || MApplication.instance.pause) return;		
		timecount--;
        revolverTimer++;

		// Hundredths of the current second, in steps of 2. For timecount 3725, 3725 % 50 is 25,
		// which gives 50.
		int centiseconds = timecount%50*2;
		// This is the whole seconds left. For example, timecount 3725 gives 3700 / 50 = 74, shown
		// as "74".
		int stimecount = (timecount-timecount%50)/50;

		GameObject.Find("TimeLabel").GetComponent<TextMesh>().text = stimecount.ToString("D2");

        // Only the entry at index birdnumber is checked, and only on ticks where timecount is a
        // multiple of 50, so at most one bird spawns per displayed second.
        if ((birdnumber < info.items.Count) && ((info.items[birdnumber].time) == stimecount) && (centiseconds == 0))
        {
			bool capped = false;

			System.Random rnd = new System.Random ();
			
			int possible = rnd.Next (0, 2);
			// From level 7 on, each bird has a 50% chance of being capped.
			if (MApplication.instance.currentLevel > 6 && possible==1) {
				capped = true;
			}

			// Example: on level 14 with 10 items, the first bird gets 5 - 2 * (0.8 + 0.02) = 3.36
			// and the last gets 5 - 2 * 1.0 = 3.0. On level 0 every bird gets 5.0.
			float speed = 5.0f  - (MApplication.instance.currentLevel/7f)*(0.8f + 0.2f * ((float)(birdnumber + 1) / info.items.Count));

			BirdCreation(info.items[birdnumber].birdtype, speed, capped);
		}
		
		// Complete sets finished, so grading runs once, on the first tick where the seconds reach
		// 0, which is when timecount reaches 49.
		if (stimecount==0){
			GameObject.Find("TimeLabel").GetComponent<TextMesh>().text = "00";
			
			if (info.finishtype == 1){
				// Score finish: the full ScoreForComplete earns 3 stars, and each 50 points short
				// drops one star, down to a loss below ScoreForComplete minus 100.
				if (score >= ScoreForComplete) Complete(true, 3);
				else if (score >= (ScoreForComplete - 50)) Complete(true, 2);
				else if (score >= (ScoreForComplete - 100)) Complete(true, 1);
				else Complete(false, -1);
			}
			else{
				// Kill finish: info.birdsamount kills earns 1 star, one extra earns 2 and two
				// extra earn 3.
				if (killedamount >= (info.birdsamount + 2)) Complete(true, 3);
				else if (killedamount >= (info.birdsamount+1)) Complete(true, 2);
				else if (killedamount >= info.birdsamount) Complete(true, 1);
				else Complete(false, -1);
			}
		}
	}
	
	/// <summary>
	/// Example: items of types 1, 5 and 8 give 20 + 30 + 40 = 90. Types above 9 add nothing.
	/// </summary>
	int ScoreForComplete{
		get {
			int cnt = 0;
			for (int i=0; i < info.items.Count; i++)
            {
				if (info.items[i].birdtype<=3) cnt+=20;
				else if (info.items[i].birdtype<=6) cnt+=30;
				else if (info.items[i].birdtype<=9) cnt+=40;
			}
			return cnt;
		}
	}
	
	private void showPause(){
		// No popup opens while another is shown.
		if (MPopup.shown) return;
		Pause_not_Finish = true;        
		// The pause button stays disabled until OnBackClick closes the pause popup.
		getButton("PauseBtn").enable = false;
		Instantiate(pause);
	}
	
	private void showFinish(string text){
		if (MPopup.shown) return;
		Pause_not_Finish = false;
		getButton("PauseBtn").enable = false;
		GameObject o = (GameObject) Instantiate(finish);
		// The finish prefab must carry an MFinish component to receive the win or lose text.
		MFinish pop = o.GetComponent<MFinish>();
		pop.text = text;
	}
	
	private void Complete(bool complete, int stars)
    {	
		finished = true;
		
		// The object named Paths is destroyed as soon as the round ends, before the finish popup
		// opens.
		Destroy(GameObject.Find("Paths"));

		showFinish(Localization.getText(complete?"win":"lose"));
		if (complete)
        {
			GameObject.Find ("win").GetComponent<MSound>().play();
			currentstars = stars;
			// The best result is raised only on a win; stars are stored and levels is set to
			// currentLevel + 1 in the profile.
			if (score>MApplication.instance.profile.CurrentLevelBestResult) MApplication.instance.profile.CurrentLevelBestResult = score;
			MApplication.instance.profile.setStars(MApplication.instance.currentLevel, stars);
			MApplication.instance.profile.levels = MApplication.instance.currentLevel +1;

		}
		else
			GameObject.Find ("lose").GetComponent<MSound>().play();

	}
	
	protected override void OnBackClick()
    {
		// Back closes the shop if it is open. Otherwise, while paused, it resumes from the pause
		// popup or loads the Menu scene from the finish popup. When not paused, it opens the pause
		// popup.
		if (GameObject.Find("AdvanceShop").GetComponent<AdvanceShopScript>().isOpened) {GameObject.Find("ShopPlate").GetComponent<ShopPlateScript>().CloseShop();}
			else if (MApplication.instance.pause && Pause_not_Finish) {getButton("PauseBtn").enable = true; Destroy(GameObject.Find("Pause(Clone)"));}
			else if (MApplication.instance.pause && !Pause_not_Finish) {
				Application.LoadLevel("Menu");
			}
			else showPause();
	}
	
}
