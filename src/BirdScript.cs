/*
 * Sets up one flying target from a type number from 1 to 10, flies it across the screen, and turns
 * calls to its click handler into partial or final explosions. Start is empty, so RunBird must be
 * called after the object exists. RunBird applies the type's sprites, collider, flight time,
 * lives, points and explosion scale, plays a sound, and may place a cap. It then starts the bird
 * just off the left or right edge, at a random height, on one of six routes. Whichever comes first
 * destroys the object through RunComplete: the tween finishing or the last life being lost.
 */
using UnityEngine;
using System;

public class BirdScript : MonoBehaviour {

	/// <summary>
	/// A new instance with a fresh seed is made on every RunBird call, and it is used only there to
	/// pick the side and the route.
	/// </summary>
	private System.Random Random;

	public int birdNumber;
	/// <summary>
	/// Calls left before the final explosion. changeBirdView overwrites it per type, and
	/// GranadeScript sets it to 1 so that a single handler call finishes the bird.
	/// </summary>
	public int lifes = 3;
	/// <summary>
	/// This is passed to iTween as "time", so it is the length of the crossing in seconds: a larger
	/// value means a slower bird.
	/// </summary>
	private float speed = 3.0f;
	/// <summary>
	/// Score given to Game.RenewScore and shown by the explosion's points label; type 10 sets it to
	/// -100, which is passed on the same way.
	/// </summary>
	private int points = 20;
	private float boomScale = 0.4f;



	/// <summary>
	/// The type last applied by changeBirdView. RunBird picks the sound and cap from it, and hit
	/// uses it to withhold the coin for type 10.
	/// </summary>
	private int birdtype = 1;
    
    
    private void Start() {}

	/// <summary>
	/// Loads frames "img/b{type}_1" and "_2" into the animation and shows the first one. The old
	/// collider is destroyed and a new one added so that the new one fits the sprite just assigned.
	/// Destroy only takes effect at the end of the frame, so both colliders exist until then.
	/// </summary>
	private void changeBirdView(int BirdView, float speedvalue) {

        birdtype = BirdView;
		this.gameObject.GetComponent<MAnimatedSprite>().frames = new Sprite[] { Resources.Load<Sprite>("img/b" + BirdView + "_1"), Resources.Load<Sprite>("img/b" + BirdView + "_2") };
		this.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("img/b" + BirdView + "_1");
		Destroy(this.gameObject.GetComponent<BoxCollider2D>());
		this.gameObject.AddComponent<BoxCollider2D>();
		speed = speedvalue;
		// Types 1–3 take 3 hits for 20 points, 4–6 take 2 for 30, 7–9 take 1 for 40, and type 10
		// takes 1 for -100. Any other number keeps the previous values, which on a fresh bird are
		// the field defaults of the first tier.
		switch (BirdView) {
			case 1 : boomScale = 0.4f;lifes = 3;points = 20;break;
			case 2 : boomScale = 0.4f;lifes = 3;points = 20;break;
			case 3 : boomScale = 0.4f;lifes = 3;points = 20;break;
			case 4 : boomScale = 0.3f;lifes = 2;points = 30;break;
			case 5 : boomScale = 0.3f;lifes = 2;points = 30;break;
			case 6 : boomScale = 0.3f;lifes = 2;points = 30;break;
			case 7 : boomScale = 0.18f;lifes = 1;points = 40;break;
			case 8 : boomScale = 0.18f;lifes = 1;points = 40;break;
			case 9 : boomScale = 0.18f;lifes = 1;points = 40;break;
			case 10 : boomScale = 0.3f;lifes = 1;points = -100;break;
		}
	


	}
	
	/// <summary>
	/// capped only has an effect for types 1, 2, 3, 5, 6 and 7; the other types get no cap setup.
	/// </summary>
	public void RunBird(int type, float speedvalue, bool capped = false) {
		changeBirdView(type, speedvalue);

        // Each capped case swaps the "Cap" child's sprite and moves it to a fixed local offset for
        // that bird's drawing; type 7 also tilts it by -60. Sound objects are looked up by name on
        // every call, so each one must exist in the scene.
        switch (birdtype)
        {
            case 1:
                if (capped) {var h = this.transform.FindChild("Cap"); h.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("img/update/heads/head1"); h.transform.localPosition = new Vector3(0.81f,1.95f);}
                GameObject.Find("bird3").GetComponent<MSound>().play();
                break;
            case 2:
                if (capped) {var h = this.transform.FindChild("Cap"); h.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("img/update/heads/head2");  h.transform.localPosition = new Vector3(0.59f,1.69f);}
                GameObject.Find("bird4").GetComponent<MSound>().play();
                break;
            case 3:
                if (capped) {var h = this.transform.FindChild("Cap"); h.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("img/update/heads/head4"); h.transform.localPosition = new Vector3(1.0f,1.51f);}
				GameObject.Find("bird4").GetComponent<MSound>().play();
                break;
            case 4:
				
				GameObject.Find("bird10").GetComponent<MSound>().play();
                break;
            case 5:
                if (capped) {var h = this.transform.FindChild("Cap"); h.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("img/update/heads/head1"); h.transform.localPosition = new Vector3(1.18f,1.65f);}
				GameObject.Find("bird3").GetComponent<MSound>().play();
				break;
            case 6:
                if (capped) {var h = this.transform.FindChild("Cap"); h.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("img/update/heads/head3"); h.transform.localPosition = new Vector3(-0.44f,1.06f);}
                GameObject.Find("bird6").GetComponent<MSound>().play();
                break;
            case 7:
                if (capped) {var h = this.transform.FindChild("Cap"); h.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("img/update/heads/head3"); h.transform.localPosition = new Vector3(0.33f,0.88f); h.GetComponent<MSprite>().rotation = -60f;}
                GameObject.Find("bird2").GetComponent<MSound>().play();
                break;
            case 8:
                
                GameObject.Find("bird5").GetComponent<MSound>().play();
				
                break;
            case 9:
				
                GameObject.Find("bird2").GetComponent<MSound>().play();
				
                break;
            case 10:
				
				GameObject.Find("bird10").GetComponent<MSound>().play();
				
                break;
        }

		// The upper bounds are exclusive, so RandomSide is 0 or 1 and RandomPath is 0 to 5.
		Random = new System.Random ((int)(UnityEngine.Random.value * int.MaxValue));
		int RandomSide = Random.Next (0, 2);
		int RandomPath = Random.Next (0, 6);
		float RandomY = UnityEngine.Random.value;

		// Lowest allowed centre height: placing the centre half a sprite height above the view's
		// bottom keeps the body on screen.
		float minY = MApplication.instance.worldViewArea.yMin + this.gameObject.GetComponent<MSprite>().height * 0.5f;
		// Height of the random band, which leaves room at the top for 1.1 pause-button heights and
		// half the sprite. Example: a view from y = -5 to 5, a button of height 1 and a sprite of
		// height 2 give minY = -4 and deltaY = 10 - 1.1 - 1 = 7.9, so the bird starts between y =
		// -4 and y = 3.9.
		float deltaY = MApplication.instance.worldViewArea.yMax - MApplication.instance.worldViewArea.yMin - 1.1f * GameObject.Find("PauseBtn").GetComponent<MButton>().height
                - this.gameObject.GetComponent<MSprite>().height * 0.5f;

		// Side 0 enters from the left and is drawn behind right-side birds (orders 0 and 1 against
		// 2 and 3). The "Cap" child is looked up here for every bird, so each prefab needs one
		// even when capped is false.
		if (RandomSide == 0) {
			this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
			this.gameObject.transform.FindChild("Cap").GetComponent<SpriteRenderer>().sortingOrder = 1;
			// Starting half a sprite width beyond the left edge puts the bird fully out of view.
			this.gameObject.transform.position = new Vector3 (MApplication.instance.worldViewArea.xMin - this.gameObject.GetComponent<MSprite>().width * 0.5f, minY + deltaY * RandomY);

			// Route 0 is a straight line at constant height to the same distance beyond the right
			// edge. Routes 1–5 write their nodes into the single iTweenPath on "Paths" and then
			// pass that path, fetched by name, to iTween, so the nodes must be written before
			// GetPath is called. Their end points mirror the start through x = 0, and some also
			// through y = 0.
			switch (RandomPath) {
			case 0:
				Vector3 NewPosition = new Vector3(MApplication.instance.worldViewArea.xMax + this.gameObject.GetComponent<MSprite>().width * 0.5f, minY + deltaY * RandomY);
				iTween.MoveTo (this.gameObject, iTween.Hash("position", NewPosition, "time", this.speed, "easetype", iTween.EaseType.linear, "oncomplete", "RunComplete", "oncompletetarget", this.gameObject));
				break;

			case 1:
				var path = GameObject.Find("Paths").GetComponent<iTweenPath>();
				// Route 1 passes through the origin; for example, a start at (-6, 2) goes through
				// (0, 0) and ends at (6, 2).
				path.nodes = new System.Collections.Generic.List<Vector3> { this.transform.position, new Vector3(), new Vector3(-this.transform.position.x, this.transform.position.y)};
				iTween.MoveTo (this.gameObject, 
				               iTween.Hash("path", iTweenPath.GetPath (GameObject.Find("Paths").GetComponent<iTweenPath>().pathName), 
				            "time", speed, 
				            "easetype", iTween.EaseType.linear,
				            "oncomplete", "RunComplete", 
				            "oncompletetarget", 
				            this.gameObject));
				break;

			case 2:
				var path2 = GameObject.Find("Paths").GetComponent<iTweenPath>();
				// Route 2 keeps the start height up to x = 0 and ends at the mirrored height, e.g.
				// (-6, 2) → (0, 2) → (6, -2).
				path2.nodes = new System.Collections.Generic.List<Vector3> { this.transform.position, new Vector3(0, this.transform.position.y), new Vector3(-this.transform.position.x, -this.transform.position.y)};
				iTween.MoveTo (this.gameObject, 
				               iTween.Hash("path", iTweenPath.GetPath (GameObject.Find("Paths").GetComponent<iTweenPath>().pathName), 
				            "time", speed, 
				            "easetype", iTween.EaseType.linear, 
				            "oncomplete", "RunComplete", 
				            "oncompletetarget", this.gameObject));
				break;
				
			case 3:
				var path3 = GameObject.Find("Paths").GetComponent<iTweenPath>();
					// Route 3 reaches the mirrored height by x = 0 and keeps it, e.g. (-6, 2) →
					// (0, -2) → (6, -2).
					path3.nodes = new System.Collections.Generic.List<Vector3> { this.transform.position, new Vector3(0, -this.transform.position.y), new Vector3(-this.transform.position.x, -this.transform.position.y)};
					iTween.MoveTo (this.gameObject, 
					               iTween.Hash ("path", iTweenPath.GetPath (GameObject.Find ("Paths").GetComponent<iTweenPath> ().pathName), 
					            "time", speed, 
					            "easetype", iTween.EaseType.linear, 
					            "oncomplete", "RunComplete", 
					            "oncompletetarget", 
					            this.gameObject));
					break;
					
			case 4:
				var path4 = GameObject.Find("Paths").GetComponent<iTweenPath>();
				// Route 4 zigzags between the start height and its mirror, e.g. (-6, 2) → (-1.8,
				// -2) → (1.8, 2) → (6, -2).
				path4.nodes = new System.Collections.Generic.List<Vector3> { this.transform.position, 
					new Vector3(0.3f * this.transform.position.x, -this.transform.position.y), 
					new Vector3(-0.3f * this.transform.position.x, this.transform.position.y),
					new Vector3(-this.transform.position.x, -this.transform.position.y)};
				iTween.MoveTo (this.gameObject, 
				               iTween.Hash ("path", iTweenPath.GetPath (GameObject.Find ("Paths").GetComponent<iTweenPath> ().pathName), 
				            "time", speed, 
				            "easetype", iTween.EaseType.linear, 
				            "oncomplete", "RunComplete", 
				            "oncompletetarget", 
				            this.gameObject));
				break;
				
			case 5:
				var path5 = GameObject.Find ("Paths").GetComponent<iTweenPath> ();
				// Route 5 waves one unit below, above and below the start height, then ends level
				// with it, e.g. (-6, 2) → (-3, 1) → (0, 3) → (3, 1) → (6, 2).
				path5.nodes = new System.Collections.Generic.List<Vector3> {
					this.transform.position,
					new Vector3 (0.5f * this.transform.position.x, this.transform.position.y - 1), 
					new Vector3 (0.0f, this.transform.position.y + 1), new Vector3 (-0.5f * this.transform.position.x, this.transform.position.y - 1), 
					new Vector3 (-this.transform.position.x, this.transform.position.y)
				};
				iTween.MoveTo (this.gameObject, 
				               iTween.Hash ("path", iTweenPath.GetPath (GameObject.Find ("Paths").GetComponent<iTweenPath> ().pathName), 
				            "time", speed, 
				            "easetype", iTween.EaseType.linear, 
				            "oncomplete", "RunComplete", 
				            "oncompletetarget", 
				            this.gameObject));
				break;
				
			}
		}

		else {
			this.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2;
			this.gameObject.transform.FindChild("Cap").GetComponent<SpriteRenderer>().sortingOrder = 3;
			// Negating the current x scale mirrors the sprite and its cap so they face left.
			this.gameObject.transform.localScale = new Vector3 (-1 * this.gameObject.transform.localScale.x, this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);
			this.gameObject.transform.position = new Vector3(MApplication.instance.worldViewArea.xMax + this.gameObject.GetComponent<MSprite>().width * 0.5f, minY + deltaY * RandomY);

			// These are the same six routes as on the left; because the start x is now positive,
			// the mirrored nodes run right to left.
			switch (RandomPath) {
				case 0:
					Vector3 NewPosition = new Vector3 (MApplication.instance.worldViewArea.xMin - this.gameObject.GetComponent<MSprite>().width * 0.5f, minY + deltaY * RandomY);
				iTween.MoveTo (this.gameObject, iTween.Hash ("position", NewPosition, "time", this.speed, "easetype", iTween.EaseType.linear, "oncomplete", "RunComplete", "oncompletetarget", this.gameObject));
					break;

				case 1:
					var path1 = GameObject.Find("Paths").GetComponent<iTweenPath>();
						path1.nodes = new System.Collections.Generic.List<Vector3> { this.transform.position, new Vector3(), new Vector3(-this.transform.position.x, this.transform.position.y)};
					iTween.MoveTo (this.gameObject, 
					               iTween.Hash("path", iTweenPath.GetPath (GameObject.Find("Paths").GetComponent<iTweenPath>().pathName), 
					            "time", speed, 
					            "easetype", iTween.EaseType.linear,
					            "oncomplete", "RunComplete", 
					            "oncompletetarget", 
					            this.gameObject));
					break;

				case 2:
					var path2 = GameObject.Find("Paths").GetComponent<iTweenPath>();
						path2.nodes = new System.Collections.Generic.List<Vector3> { this.transform.position, new Vector3(0, this.transform.position.y), new Vector3(-this.transform.position.x, -this.transform.position.y)};
					iTween.MoveTo (this.gameObject, 
					               iTween.Hash("path", iTweenPath.GetPath (GameObject.Find("Paths").GetComponent<iTweenPath>().pathName), 
					            "time", speed, 
					            "easetype", iTween.EaseType.linear, 
					            "oncomplete", "RunComplete", 
					            "oncompletetarget", this.gameObject));
					break;
					
				case 3:
					var path3 = GameObject.Find("Paths").GetComponent<iTweenPath>();
						path3.nodes = new System.Collections.Generic.List<Vector3> { this.transform.position, new Vector3(0, -this.transform.position.y), new Vector3(-this.transform.position.x, -this.transform.position.y)};
						iTween.MoveTo (this.gameObject, 
						               iTween.Hash ("path", iTweenPath.GetPath (GameObject.Find ("Paths").GetComponent<iTweenPath> ().pathName), 
						            "time", speed, 
						            "easetype", iTween.EaseType.linear, 
						            "oncomplete", "RunComplete", 
						            "oncompletetarget", 
						            this.gameObject));
						break;
						
				case 4:
					var path4 = GameObject.Find("Paths").GetComponent<iTweenPath>();
					path4.nodes = new System.Collections.Generic.List<Vector3> { this.transform.position, 
						new Vector3(0.3f * this.transform.position.x, -this.transform.position.y), 
						new Vector3(-0.3f * this.transform.position.x, this.transform.position.y),
						new Vector3(-this.transform.position.x, -this.transform.position.y)};
					iTween.MoveTo (this.gameObject, 
					               iTween.Hash ("path", iTweenPath.GetPath (GameObject.Find ("Paths").GetComponent<iTweenPath> ().pathName), 
					            "time", speed, 
					            "easetype", iTween.EaseType.linear, 
					            "oncomplete", "RunComplete", 
					            "oncompletetarget", 
					            this.gameObject));
					break;
					
				case 5:
					var path5 = GameObject.Find ("Paths").GetComponent<iTweenPath> ();
					path5.nodes = new System.Collections.Generic.List<Vector3> {
						this.transform.position,
						new Vector3 (0.5f * this.transform.position.x, this.transform.position.y - 1), 
						new Vector3 (0.0f, this.transform.position.y + 1), new Vector3 (-0.5f * this.transform.position.x, this.transform.position.y - 1), 
						new Vector3 (-this.transform.position.x, this.transform.position.y)
					};
					iTween.MoveTo (this.gameObject, 
					               iTween.Hash ("path", iTweenPath.GetPath (GameObject.Find ("Paths").GetComponent<iTweenPath> ().pathName), 
					            "time", speed, 
					            "easetype", iTween.EaseType.linear, 
					            "oncomplete", "RunComplete", 
					            "oncompletetarget", 
					            this.gameObject));
					break;
			}
		}


	}

	/// <summary>
	/// Called by iTween when a route ends, and by hit after the last life is lost.
	/// </summary>
	private void RunComplete() {
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Final explosion: plays the scream, adds the points to the score, spawns a scaled Boom that
	/// will show the same points, adds a coin unless the type is 10, then removes the bird.
	/// </summary>
	private void hit() {

		
		GameObject.Find("birdscreem").GetComponent<MSound>().play();

        GameObject.Find("Main Camera").GetComponent<Game>().RenewScore(points);

		GameObject boom = (GameObject)Instantiate (Resources.Load<GameObject>("Boom"));
        boom.GetComponent<MSprite>().scaleX = boom.GetComponent<MSprite>().scaleY = boomScale;
		boom.transform.position = this.gameObject.transform.position;
		// This must be set here, since BoomScript reads it only when its animation ends.
		boom.GetComponent<BoomScript>().BoomPointsAmount = points;        
		if(birdtype!=10){
			GameObject coin = (GameObject)Instantiate (Resources.Load<GameObject>("Coin"));
			coin.transform.position = this.gameObject.transform.position;
			coin.GetComponent<CoinScript>().MoveCoin();
		}
		RunComplete ();

        
        
	}

	/// <summary>
	/// Explosion for a hit that is not the last: the bird keeps its route, and no score or coin is
	/// given.
	/// </summary>
	private void simpleBoom() {
		GameObject.Find("birdscreem").GetComponent<MSound>().play();
		GameObject boom = (GameObject)Instantiate (Resources.Load<GameObject>("SimpleBoom"));
		boom.GetComponent<MSprite>().scaleX = boom.GetComponent<MSprite>().scaleY = boomScale;
		boom.transform.position = this.gameObject.transform.position;
	}

    

	/// <summary>
	/// Example: a type 4 bird has 2 lives. The first call drops it to 1 and shows a simpleBoom; the
	/// second drops it to 0 and calls hit.
	/// </summary>
	public void OnBirdMouseDownHandler() {
        
		lifes--;
		if (lifes == 0) {
			hit();
		}
		else {
			simpleBoom();
		}
     
	}

	private void Update() {
	
	}
}
