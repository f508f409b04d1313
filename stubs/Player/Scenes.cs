// Stand-in for the Unity player's scene files and prefabs: each scene's builder makes, in code,
// the objects that the scripts look up, with the components and public field values that the
// scene would give them. The art is missing: every sprite is a blank placeholder of some size.
using UnityEngine;

/// <summary>
/// Register fills the engine's prefab table first, building each prefab once and taking it out of
/// the scene, then maps each scene name to a builder that LoadScene runs to make that scene's
/// objects afresh.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Prefabs();
        Engine.RegisterScene("Menu", BuildMenu);
        Engine.RegisterScene("Settings", BuildSettings);
        Engine.RegisterScene("Levels", BuildLevels);
        Engine.RegisterScene("Game", BuildGame);
    }

    private static Sprite Art(int width, int height)
    {
        return Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
    }

    private static GameObject Make(string name, float x, float y, float z = 0, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    private static GameObject Image(string name, float x, float y, int width, int height, Transform parent = null, float z = 0)
    {
        GameObject go = Make(name, x, y, z, parent);
        go.AddComponent<SpriteRenderer>().sprite = Art(width, height);
        return go;
    }

    /// <summary>A sprite with an MSprite.</summary>
    private static GameObject Picture(string name, float x, float y, int width, int height, Transform parent = null, float z = 0)
    {
        GameObject go = Image(name, x, y, width, height, parent, z);
        go.AddComponent<MSprite>();
        return go;
    }

    /// <summary>A sprite with a collider and the touchable component T.</summary>
    private static T Touchable<T>(string name, float x, float y, int width, int height, Transform parent = null, float z = 0) where T : Component
    {
        GameObject go = Image(name, x, y, width, height, parent, z);
        go.AddComponent<BoxCollider2D>();
        return go.AddComponent<T>();
    }

    private static GameObject Text(string name, float x, float y, string text, Transform parent = null)
    {
        GameObject go = Make(name, x, y, 0, parent);
        go.AddComponent<MeshRenderer>();
        go.AddComponent<TextMesh>().text = text;
        return go;
    }

    private static void Sounds(params string[] names)
    {
        foreach (string name in names)
        {
            GameObject go = Make(name, 0, 0);
            go.AddComponent<AudioSource>();
            go.AddComponent<MSound>();
        }
    }

    private static GameObject MainCamera()
    {
        GameObject go = Make("Main Camera", 0, 0, -10);
        go.AddComponent<Camera>().orthographicSize = 5;
        return go;
    }

    /// <summary>The background, further from the camera than the rest.</summary>
    private static GameObject Back(string name, float x)
    {
        GameObject go = Picture(name, x, 0, 100, 100, null, 10);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    private static void BuildMenu()
    {
        Menu menu = MainCamera().AddComponent<Menu>();
        menu.back = Back("Back", 0);
        menu.Title = Picture("Title", 0, 3, 600, 150);
        menu.Logo = Picture("Logo", 0, 3, 400, 200);
        Touchable<MButton>("PlayBtn", 0, 0, 300, 100);
        Touchable<MButton>("SettingsBtn", 0, -1.5f, 300, 100);
        Sounds("UpSnd", "DownSnd");
    }

    private static void BuildSettings()
    {
        Settings settings = MainCamera().AddComponent<Settings>();
        settings.back = Back("Back", 0);
        settings.Title = Text("Title", 0, 4, "");
        settings.Title.AddComponent<LabelScript>();
        Touchable<MButton>("SoundBtn", -3, 1.5f, 100, 100);
        Touchable<MButton>("MusicBtn", -3, -0.5f, 100, 100);
        Touchable<MButton>("BackBtn", -7.5f, 4, 100, 100);
        Slider("SoundSlider", 1.5f, 1.5f);
        Slider("MusicSlider", 1.5f, -0.5f);
        Sounds("UpSnd", "DownSnd");
    }

    private static void Slider(string name, float x, float y)
    {
        MSlider slider = Touchable<MSlider>(name, x, y, 400, 60);
        slider.fill = Image("Fill", 0, 0, 400, 40, slider.transform).GetComponent<SpriteRenderer>();
        slider.point = Image("Point", 0, 0, 40, 60, slider.transform).GetComponent<SpriteRenderer>();
        slider.is_touchable = true;
    }

    /// <summary>Three pages side by side, each with its plate, back button and eight tile places.</summary>
    private static void BuildLevels()
    {
        Levels levels = MainCamera().AddComponent<Levels>();
        levels.cols = 24;
        levels.raws = 1;
        float page = Mathf.Max(10f * Screen.width / Screen.height, 10f);
        levels.back = Back("Back", 0);
        levels.back1 = Back("Back1", page);
        levels.back2 = Back("Back2", 2 * page);
        for (int p = 0; p < 3; p++)
        {
            string suffix = p == 0 ? "" : p.ToString();
            Picture("Plate" + suffix, p * page, 0, 2400, 1400, null, 5);
            Touchable<MButton>("BackBtn" + suffix, p * page - page * 0.5f + 1, 4, 100, 100);
            for (int c = 0; c < 8; c++)
                Make("Point" + (p * 8 + c), p * page + (c % 4 - 1.5f) * 3, c < 4 ? 1.2f : -1.8f);
        }
        MLevelButton tile = Touchable<MLevelButton>("Tile", 0, -20, 400, 400);
        for (int i = 1; i <= 3; i++)
            Image("Star" + i, (i - 2) * 1.2f, -2.4f, 100, 100, tile.transform).GetComponent<Renderer>().enabled = false;
        Text("Label", 0, 0, "", tile.transform).AddComponent<MLabel>();
        levels.tile = tile.gameObject;
        Sounds("UpSnd", "DownSnd");
    }

    private static void BuildGame()
    {
        Game game = MainCamera().AddComponent<Game>();
        game.back = Back("Back", 0);
        game.backClose = Image("backClose", 0, -3, 1800, 400, null, 5);
        game.pause = Resources.Load<GameObject>("Pause");
        game.finish = Resources.Load<GameObject>("Finish");
        Make("Paths", 0, 0).AddComponent<iTweenPath>().pathName = "BirdPath";
        // The buttons of the game's bar sit in front of the birds.
        Touchable<MButton>("PauseBtn", 8.2f, 4.4f, 80, 80, null, -0.5f);
        Text("ScoreLabel", -7.5f, 4.4f, "0");
        Text("TimeLabel", 0, 4.4f, "");
        Image("MoneyImg", -5, 4.4f, 60, 60);
        Text("MoneyLabel", -4.3f, 4.4f, "0").AddComponent<MoneyScript>();

        Make("Guns", 0, 0).AddComponent<CommomGunScript>();
        Image("RedBox", -8, -4.3f, 110, 110, null, 0.5f);
        string[] guns = { "Revolver", "Pistol", "Rifle", "MashineGun", "Chopper" };
        string[] ammo = { "6", "20", "2", "20", "20" };
        for (int i = 0; i < guns.Length; i++)
        {
            float x = -8 + 1.3f * i;
            GunScript gun = Touchable<GunScript>(guns[i], x, -4.3f, 100, 100, null, -0.5f);
            gun.gameObject.AddComponent<MSprite>();
            gun.gunfield = Picture(guns[i] + "Field", x, -4.3f, 120, 120, null, 1);
            gun.gunfieldammo = Text(guns[i] + "AmmoLabel", x, -3.6f, ammo[i]);
            gun.gunfieldammo.AddComponent<MSprite>();
        }
        GranadeScript granade = Touchable<GranadeScript>("Granade", 7.5f, -4.1f, 120, 120, null, -0.5f);
        granade.GranadePlate = Image("GranadePlate", 0, 0, 130, 130, granade.transform, 1);
        granade.Shadow = Image("Shadow", 0, 0, 120, 120, granade.transform).GetComponent<SpriteRenderer>();
        granade.GranadeLabel = Text("GranadeLabel", 0, -0.8f, "", granade.transform);

        Picture("Sprite", 0, 0, 150, 150).GetComponent<Renderer>().enabled = false;
        GameObject music = Make("Music", 0, 0);
        music.AddComponent<AudioSource>();
        music.AddComponent<MMusic>();
        Sounds("ambience", "UpSnd", "DownSnd", "shot1", "shot2", "shot3", "shot4", "shot5", "shot6", "reload", "win", "lose",
            "birdscreem", "bird2", "bird3", "bird4", "bird5", "bird6", "bird10", "deer", "deershout",
            "choose1", "choose2", "choose3", "choose4", "choose5");

        GameObject plate = Image("ShopPlate", 0, 0, 1000, 600, null, -1);
        plate.AddComponent<BoxCollider2D>();
        plate.AddComponent<ShopPlateScript>();
        for (int i = 1; i < guns.Length; i++)
        {
            MButton item = Touchable<MButton>(guns[i] + "Item", -4.5f + 1.8f * i, 0.5f, 150, 150, plate.transform);
            Text("Price", 0, -1, "", item.transform);
        }
        Touchable<MButton>("CloseBtn", 4.4f, 2.5f, 80, 80, plate.transform);
        plate.SetActive(false);
        Touchable<AdvanceShopScript>("AdvanceShop", 6.8f, 4.4f, 120, 80, null, -0.5f).ShopPlate = plate;
    }

    private static void Prefabs()
    {
        Engine.RegisterPrefab("Bird", delegate
        {
            GameObject bird = Picture("Bird", 0, 0, 100, 100);
            bird.tag = "bird";
            bird.AddComponent<MAnimatedSprite>();
            bird.AddComponent<BoxCollider2D>();
            bird.AddComponent<BirdScript>();
            GameObject cap = Make("Cap", 0, 0, 0, bird.transform);
            cap.AddComponent<SpriteRenderer>();
            cap.AddComponent<MSprite>();
            return bird;
        });
        Engine.RegisterPrefab("Boom", delegate
        {
            GameObject boom = Picture("Boom", 0, 0, 100, 100);
            boom.AddComponent<MAnimatedSprite>().frames = new Sprite[] { Art(100, 100), Art(100, 100), Art(100, 100), Art(100, 100), Art(100, 100) };
            boom.AddComponent<BoomScript>();
            return boom;
        });
        Engine.RegisterPrefab("SimpleBoom", () => Picture("SimpleBoom", 0, 0, 100, 100));
        Engine.RegisterPrefab("Coin", delegate
        {
            GameObject coin = Image("Coin", 0, 0, 50, 50);
            coin.AddComponent<CoinScript>();
            return coin;
        });
        Engine.RegisterPrefab("Points", () => Text("Points", 0, 0, ""));
        Engine.RegisterPrefab("RifleShot", () => Image("RifleShot", 0, 0, 50, 50));
        Engine.RegisterPrefab("Elk", delegate
        {
            GameObject elk = Picture("Elk", 0, 0, 200, 150);
            elk.AddComponent<BoxCollider2D>();
            elk.AddComponent<Animator>();
            elk.AddComponent<ElkScript>();
            return elk;
        });
        Engine.RegisterPrefab("Bear", delegate
        {
            GameObject bear = Picture("Bear", 4, -3.2f, 200, 150);
            bear.AddComponent<BoxCollider2D>();
            return bear;
        });
        Engine.RegisterPrefab("ArmedHelicopter", delegate
        {
            GameObject helicopter = Picture("ArmedHelicopter", -5, 3, 250, 120);
            helicopter.AddComponent<BoxCollider2D>();
            helicopter.AddComponent<HelicopterScript>();
            return helicopter;
        });
        Engine.RegisterPrefab("Pause", delegate
        {
            GameObject pause = Image("Pause", 0, 0, 600, 400, null, -2);
            pause.AddComponent<BoxCollider2D>();
            pause.AddComponent<MPause>();
            Touchable<MButton>("ResumeBtn", 0, 0.7f, 300, 100, pause.transform);
            Touchable<MButton>("MenuBtn", 0, -0.7f, 300, 100, pause.transform);
            return pause;
        });
        Engine.RegisterPrefab("Finish", delegate
        {
            GameObject finish = Image("Finish", 0, 0, 600, 400, null, -2);
            finish.AddComponent<BoxCollider2D>();
            finish.AddComponent<MFinish>();
            Text("Text", 0, 1.4f, "", finish.transform);
            for (int i = 1; i <= 3; i++) Image("Star" + i, i - 2, 0.4f, 80, 80, finish.transform);
            Text("Score", 0, -0.5f, "", finish.transform);
            Touchable<MButton>("MenuBtn", 0, -1.4f, 300, 100, finish.transform);
            return finish;
        });
    }
}
