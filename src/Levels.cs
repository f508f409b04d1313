/*
 * Builds the level-select scene as a cols × raws grid of tiles cloned from the tile template.
 * Unlocked tiles show their stars and open the Game scene; locked tiles are disabled. InitGui
 * shrinks the tiles and plates when a banner is shown, puts the camera on one of three backgrounds
 * by the current level, and sends three back buttons to Menu. It then calls showBtns, which clones
 * the tiles and destroys the template. OnResize spreads the tiles over the world view area below a
 * strip, and OnUpdate pages the camera between backgrounds on a horizontal swipe.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Levels : MScene {
	public GameObject tile;
	private List<GameObject> btns;
	public int cols = 4;
    public int raws = 4;

	protected override void InitGui() {
		base.InitGui();
        // The banner's height in world units is the world y distance between screen y 0 and screen
        // y MBanner.height. It is 0 without a banner, and only whether it is above 0 is used.
        float bh = MApplication.instance.hasBanner ? Camera.main.ScreenToWorldPoint(new Vector3(0, MBanner.height, 0)).y - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y : 0;
        if (bh > 0)
        {
            tile.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
            GameObject.Find("Plate").transform.localScale = new Vector3(0.4f, 0.4f);
            GameObject.Find("Plate1").transform.localScale = new Vector3(0.4f, 0.4f);
            GameObject.Find("Plate2").transform.localScale = new Vector3(0.4f, 0.4f);
        }
        // Each background holds eight levels: currentLevel 0–7 uses Back, 8–15 uses Back1 and
        // 16–23 uses Back2. For example, level 10 starts on Back1. From 24 upward the camera is
        // left where it was.
        if (MApplication.instance.currentLevel < 8)
        {
            GameObject.Find("Main Camera").transform.position = new Vector3(GameObject.Find("Back").transform.position.x, GameObject.Find("Back").transform.position.y, -10);
        }
        else if (MApplication.instance.currentLevel < 16)
        {
            GameObject.Find("Main Camera").transform.position = new Vector3(GameObject.Find("Back1").transform.position.x, GameObject.Find("Back1").transform.position.y, -10);
        }
        else if (MApplication.instance.currentLevel < 24)
        {
            GameObject.Find("Main Camera").transform.position = new Vector3(GameObject.Find("Back2").transform.position.x, GameObject.Find("Back2").transform.position.y, -10);
        }
		// Each of the three pages has its own back button, and all three behave the same.
		getButton("BackBtn").onClick = delegate(MButton a) {
			getSound("UpSnd").play();
            Application.LoadLevel("Menu");
		};
        getButton("BackBtn").onDown = delegate(MButton a)
        {
            getSound("DownSnd").play();
        };
        getButton("BackBtn1").onClick = delegate(MButton a)
        {
            getSound("UpSnd").play();
            Application.LoadLevel("Menu");
        };
        getButton("BackBtn1").onDown = delegate(MButton a)
        {
            getSound("DownSnd").play();
        };
        getButton("BackBtn2").onClick = delegate(MButton a)
        {
            getSound("UpSnd").play();
            Application.LoadLevel("Menu");
        };
        getButton("BackBtn2").onDown = delegate(MButton a)
        {
            getSound("DownSnd").play();
        };
		showBtns();
	}

	/// <summary>
	/// btns is filled row by row, so index i * cols + j is the zero-based level id and the label
	/// shows id + 1. For example, with cols 4, row 1 column 2 is level 6, labelled "7". Tile j of
	/// every row is parented to the scene object Point j, where there is one.
	/// </summary>
	private void showBtns() {
		btns = new List<GameObject>();
        for (int i = 0; i < raws; i++)
        {
            for (int j = 0 ; j < cols; ++j) {
                GameObject tileInst;
                if (GameObject.Find("Point" + j) != null)
                {
                    tileInst = Instantiate(tile, new Vector3(GameObject.Find("Point" + j).transform.position.x, GameObject.Find("Point" + j).transform.position.y, 0), Quaternion.identity) as GameObject;
                }
                else
                {
                    // When no Point j object exists, the tile is placed at (100, 100) and left
                    // without a parent.
                    tileInst = Instantiate(tile, new Vector3(100, 100), Quaternion.identity) as GameObject;
                }
                if (GameObject.Find("Point" + j) != null) tileInst.transform.parent = GameObject.Find("Point" + j).transform;
                MLevelButton btn = tileInst.GetComponent(typeof(MLevelButton)) as MLevelButton; 
                
                // Stars are read before the lock check, so getStars also creates a 0 entry for
                // each locked level.
                int star = MApplication.instance.profile.getStars(i * cols + j);
                int unlockedLevels = MApplication.instance.profile.levels;
                // With levels at 1, only index 0 passes this check, and indexes up to levels − 1
                // are playable.
                if (i * cols + j < unlockedLevels)
                {
                    btn.SetStars(star);
                    btn.onClick = delegate(MButton target)
                    {
                        getSound("UpSnd").play();
                        // The level id is looked up from the tile's place in btns at click time.
                        // Because btns is filled in order, this equals i * cols + j. A for loop's
                        // i and j are shared by every delegate, so reading them here would give
                        // their final values.
                        MApplication.instance.currentLevel = btns.IndexOf(target.gameObject);
                        Application.LoadLevel("Game");
                    };
                    btn.onDown = delegate(MButton a) {
                    getSound("DownSnd").play();
                };
                }
                else {
                    btn.enable = false;
                }

                MLabel lbl = tileInst.GetComponentInChildren(typeof(MLabel)) as MLabel;
                lbl.text = (i * cols + j + 1).ToString();
                btns.Add(tileInst);
            }
        }

		// Once the template is destroyed, a second call would have no tile to clone.
		Destroy(tile);
	}

	protected override void OnResize() {
		base.OnResize();
		// The strip reserved at the top is 1.1 times the back button's height. For example, a view
		// 8 wide with cols 4 gives tile_w 2, so column 1 is centred at x + 3. Rows count downward
		// from yMax minus the strip.
		float stripHeight = getButton("BackBtn").height*1.1f;
        float tile_w = MApplication.instance.worldViewArea.width / cols;
        float tile_h = (MApplication.instance.worldViewArea.height - stripHeight) / raws;

        for (int i = 0; i < raws; i++)
        {
            for (int j = 0; j < cols; ++j)
            {
                // This needs btns already filled by showBtns, in the same row-by-row order.
                GameObject go = btns[i * cols + j];
                MButton btn = go.GetComponent(typeof(MButton)) as MButton;
                btn.x = MApplication.instance.worldViewArea.x + tile_w * (j + 0.5f);
                btn.y = MApplication.instance.worldViewArea.yMax - stripHeight - tile_h * (i + 0.5f);
            }
        }
	}

	protected override void OnBackClick() {
		base.OnBackClick();
        Application.LoadLevel("Menu");
	}

	/// <summary>
	/// The screen x where the latest press began.
	/// </summary>
	private float swipeStartX;

	/// <summary>
	/// A swipe wider than a fifth of the screen moves the camera one page, to the next for a swipe
	/// to the left and to the one before for a swipe to the right; the page in view is the
	/// background nearest the camera.
	/// </summary>
	protected override void OnUpdate() {
		base.OnUpdate();
        if (Input.GetMouseButtonDown(0))
        {
            swipeStartX = Input.mousePosition.x;
        }
        else if (Input.GetMouseButtonUp(0) && Mathf.Abs(Input.mousePosition.x - swipeStartX) > Screen.width / 5.0f)
        {
            GameObject[] pages = { back, back1, back2 };
            Transform cam = GameObject.Find("Main Camera").transform;
            int page = 0;
            for (int i = 1; i < pages.Length; i++)
            {
                if (Mathf.Abs(pages[i].transform.position.x - cam.position.x) < Mathf.Abs(pages[page].transform.position.x - cam.position.x))
                {
                    page = i;
                }
            }
            // The clamp keeps the first and last pages in place. For example, a left swipe on page
            // 2 stays on page 2.
            page = Mathf.Clamp(page + (Input.mousePosition.x < swipeStartX ? 1 : -1), 0, pages.Length - 1);
            cam.position = new Vector3(pages[page].transform.position.x, pages[page].transform.position.y, -10);
        }
	}

  
}
