/*
 * Plays levels through Launch commands and checks the game scene: its background, music and clock,
 * how birds spawn and leave, scoring and coins, each gun's ammo, reload, fire rate and reach, the
 * grenade, the elk, bear and helicopter, the stars and unlocks at the end of a level, pause, and
 * the shop. Play starts a first-run launch at a chosen level with some guns marked as owned.
 * TapBird waits for a bird to come clear of the bar before tapping it. Saved results are checked
 * by a second Launch on the same prefs file, and helpers look objects up by name each time they
 * are used.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>A first run, straight from the menu into the game at that level.</summary>
    private static Launch Play(int level, params string[] ownedGuns)
    {
        // isFirstTime stays true here, so PlayBtn goes straight to the game at the level set below
        // instead of the picker.
        Launch run = new Launch();
        MApplication.instance.currentLevel = level;
        // SetGunInfo with 1 marks a gun as owned; the shop tests read 0 as not owned.
        foreach (string gun in ownedGuns) MApplication.instance.profile.SetGunInfo(gun, 1);
        run.Run("tap PlayBtn", "show");
        return run;
    }

    /// <summary>
    /// The Game component sits on the camera object.
    /// </summary>
    private static Game game { get { return Launch.Get<Game>("Main Camera"); } }
    private static GameObject[] birds { get { return GameObject.FindGameObjectsWithTag("bird"); } }
    private static string Text(string name) { return Launch.Get<TextMesh>(name).text; }

    /// <summary>
    /// Taps the bird's centre, moved by dx, dy, once that point is clear of the game's bar (its
    /// buttons are in front of the birds): the bird there, or the background off it.
    /// </summary>
    private static string TapBird(Launch run, GameObject bird, float dx = 0, float dy = 0)
    {
        // Tries for up to 100 waits of 0.02 s, two seconds of game time, before giving up.
        for (int frame = 0; frame < 100; frame++)
        {
            Vector3 p = bird.transform.position;
            // A ray along +z from the tap point returns the front collider, the one a tap there
            // would reach.
            BoxCollider2D hit = Physics2D.Raycast(new Vector2(p.x + dx, p.y + dy), Vector3.forward).collider;
            // With no offset the bird itself must be in front. With an offset, the point must land
            // on the background beside the bird.
            if (hit != null && hit.gameObject == (dx == 0 ? bird : GameObject.Find("Back")))
                return run.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", p.x + dx, p.y + dy));
            run.Run("wait 0.02");
        }
        throw new Exception("the bird stayed behind the game's bar");
    }

    [Fact]
    public void LevelStartsWithItsBandBackgroundMusicAndClock()
    {
        Launch run = new Launch();
        // Level 8 must load the second background band and the desert music and ambience, and its
        // clock must start at 31.
        MApplication.instance.currentLevel = 8;
        string printed = run.Run("tap PlayBtn", "show");
        Assert.Equal("img/game_back_2", game.back.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("sounds/angry_shooter_desert_country_music", Launch.Get<AudioSource>("Music").clip.name);
        Assert.Equal("sounds/ambiencedesert", Launch.Get<AudioSource>("ambience").clip.name);
        Assert.True(Launch.Get<AudioSource>("Music").loop);
        Assert.Contains("sound Music", printed);
        Assert.Contains("sound ambience", printed);
        Assert.Equal("31", Text("TimeLabel"));

        // A clock of a minute or more counts down whole seconds, not the seconds past the minute.
        typeof(Game).GetField("timecount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, 50 * 74);
        run.Run("wait 1");
        Assert.Equal("73", Text("TimeLabel"));
    }

    [Fact]
    public void BirdsFlyInOnTheScheduleAndLeaveWhenTheirFlightEnds()
    {
        Launch run = Play(0);
        // On level 0 the first bird arrives between 1.9 and 2.1 s, announced by sound bird3.
        run.Run("wait 1.9");
        Assert.Empty(birds);
        Assert.Contains("sound bird3", run.Run("wait 0.2"));
        GameObject first = Assert.Single(birds);
        Assert.Equal("img/b1_1", first.GetComponent<MAnimatedSprite>().frames[0].name);
        // It starts near a side edge, less than half a unit in from the view's half-width.
        Assert.True(Math.Abs(first.transform.position.x) > MApplication.instance.worldViewArea.width / 2 - 0.5f);
        // Five seconds later that bird's flight has ended and it is gone, while two others are in
        // the air.
        run.Run("wait 5");
        Assert.DoesNotContain(first, birds);
        Assert.Equal(2, birds.Length);
    }

    [Fact]
    public void LastLifeScoresExplodesShowsPointsAndSavesTheCoin()
    {
        Launch run = Play(0);
        run.Run("wait 2.2");
        BirdScript bird = Assert.Single(birds).GetComponent<BirdScript>();
        // The first hit plays birdscreem. After two hits lifes is 1, so a level 0 bird takes three
        // hits.
        Assert.Contains("sound birdscreem", TapBird(run, bird.gameObject));
        run.Run("wait 0.3");
        TapBird(run, bird.gameObject);
        run.Run("wait 0.3");
        Assert.Equal(1, bird.lifes);
        // Each hit that does not kill leaves a SimpleBoom, so there are two by now.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<MSprite>().Count(s => s.name == "SimpleBoom(Clone)"));
        TapBird(run, bird.gameObject);
        // The killing hit scores 20. The Boom is gone within 0.6 s, and the Points label then
        // shows 20.
        Assert.Equal("20", Text("ScoreLabel"));
        Assert.NotNull(GameObject.Find("Boom(Clone)"));
        run.Run("wait 0.6");
        Assert.Null(GameObject.Find("Boom(Clone)"));
        Assert.Equal("20", Text("Points(Clone)"));
        // One coin goes to money, and a new Launch on the same prefs must read it back.
        Assert.Equal("1", Text("MoneyLabel"));
        new Launch(run.prefs);
        Assert.Equal(1, MApplication.instance.profile.money);
    }

    [Fact]
    public void PenaltyBirdCostsAHundredAndDropsNoCoin()
    {
        Launch run = Play(5);
        // On level 5 the bird present at 15.5 s is a penalty bird with the b10 sprite.
        run.Run("wait 15.5");
        GameObject penalty = Assert.Single(birds);
        Assert.Equal("img/b10_1", penalty.GetComponent<MAnimatedSprite>().frames[0].name);
        TapBird(run, penalty);
        Assert.Equal("-100", Text("ScoreLabel"));
        // Killing it subtracts 100 and drops no coin, so money stays 0.
        Assert.Null(GameObject.Find("Coin(Clone)"));
        run.Run("wait 0.6");
        Assert.Equal("-100", Text("Points(Clone)"));
        // The points label for a penalty has a green channel of 58/255.
        Assert.Equal(58f / 255f, Launch.Get<TextMesh>("Points(Clone)").color.g, 3);
        Assert.Equal(0, MApplication.instance.profile.money);
    }

    [Theory]
    [InlineData("Revolver", 6, 0.3f)]
    [InlineData("Pistol", 20, 0.4f)]
    [InlineData("Rifle", 2, 0.5f)]
    public void AmmoCountsDownAndAnEmptyGunReloadsAfterItsTime(string gun, int ammo, float reload)
    {
        // Plays with the gun owned, selects it, and lets 0.3 s pass before the first shot.
        Launch run = Play(0, gun);
        run.Run("tap " + gun, "wait 0.3");
        for (int shot = 1; shot < ammo; shot++)
        {
            // Shots at (0, -2) are spaced 0.2 s apart, and each one lowers the label by one, from
            // ammo − 1 down to 1.
            run.Run("tap 0 -2", "wait 0.2");
            Assert.Equal((ammo - shot).ToString(), Text(gun + "AmmoLabel"));
        }
        // The last round empties the gun and starts a reload, printed as sound reload.
        Assert.Contains("sound reload", run.Run("tap 0 -2"));
        Assert.Equal("0", Text(gun + "AmmoLabel"));
        // 0.1 s before the reload time the label must still read 0. For the Pistol that means 0.3
        // s at 0 and then 0.1 s more to reach its 0.4 s.
        run.Run("wait " + (reload - 0.1f).ToString(CultureInfo.InvariantCulture));
        Assert.Equal("0", Text(gun + "AmmoLabel"));
        run.Run("wait 0.1");
        Assert.Equal(ammo.ToString(), Text(gun + "AmmoLabel"));
    }

    [Fact]
    public void RevolverNeedsMoreThanTenStepsBetweenShots()
    {
        Launch run = Play(0);
        // Two taps in the same step: only the first fires, leaving 5 of 6.
        run.Run("wait 0.3", "tap 0 -2", "tap 0 -2");
        Assert.Equal("5", Text("RevolverAmmoLabel"));
        // After 0.2 s a further tap fires, leaving 4.
        run.Run("wait 0.2", "tap 0 -2");
        Assert.Equal("4", Text("RevolverAmmoLabel"));
    }

    [Fact]
    public void GunsArePickedOnlyOnceOwned_RedBoxAndAmmoFollow()
    {
        Launch run = Play(0, "Pistol");
        // Unowned guns are drawn at half alpha and ignore a tap. Gun 1, the revolver, stays chosen
        // and RedBox stays at x -8.
        Assert.Equal(0.5f, Launch.Get<MSprite>("Rifle").alpha);
        Assert.DoesNotContain("sound choose3", run.Run("tap Rifle"));
        Assert.Equal(1, game.currentGun);
        Assert.Equal(-8, GameObject.Find("RedBox").transform.position.x);
        Assert.Equal(1, Launch.Get<MSprite>("Pistol").alpha);
        // Picking the owned pistol makes it gun 2, plays choose2 and moves RedBox to its x.
        Assert.Contains("sound choose2", run.Run("tap Pistol"));
        Assert.Equal(2, game.currentGun);
        Assert.Equal(GameObject.Find("Pistol").transform.position.x, GameObject.Find("RedBox").transform.position.x);
        run.Run("tap 0 -2");
        // A shot now uses the pistol's 20 rounds.
        Assert.Equal("19", Text("PistolAmmoLabel"));
        Assert.Contains("sound choose1", run.Run("tap Revolver"));
        Assert.Equal(1, game.currentGun);
    }

    [Theory]
    [InlineData("MashineGun", 5)]
    [InlineData("Chopper", 10)]
    public void AutomaticGunsFireWhileThePointerIsHeld(string gun, int shotsASecond)
    {
        Launch run = Play(0, gun);
        // Holding the pointer for a second fires at the gun's rate; the range allows one shot
        // either way, depending on where the timing falls.
        run.Run("tap " + gun, "press 0 -2", "wait 1");
        // Both guns start with 20 rounds, so shots fired is 20 minus what is left; for example, 15
        // left means 5 fired.
        int fired = 20 - int.Parse(Text(gun + "AmmoLabel"));
        Assert.InRange(fired, shotsASecond - 1, shotsASecond + 1);
        run.Run("release", "wait 1");
        // After release the count must stop changing.
        Assert.Equal((20 - fired).ToString(), Text(gun + "AmmoLabel"));
    }

    [Fact]
    public void RifleAlsoHitsABirdNearTheTap()
    {
        Launch run = Play(0, "Rifle");
        run.Run("tap Rifle", "wait 2.2");
        GameObject bird = Assert.Single(birds);
        Vector3 p = bird.transform.position;
        // A tap three quarters of a unit off on both axes misses the bird's box, which is one
        // unit wide; a corner of the rifle's reach, 1.5 units wide, lands on its centre.
        string printed = TapBird(run, bird, p.x > 0 ? -0.75f : 0.75f, p.y > 0 ? -0.75f : 0.75f);
        // shot3 is the rifle's sound. The bird drops from three lifes to 2, and a RifleShot is
        // shown.
        Assert.Contains("sound shot3", printed);
        Assert.Equal(2, bird.GetComponent<BirdScript>().lifes);
        Assert.NotNull(GameObject.Find("RifleShot(Clone)"));
    }

    [Fact]
    public void GrenadeRechargesThenKillsEveryBird()
    {
        Launch run = Play(0);
        run.Run("wait 2.2");
        // At 2.2 s the grenade is not charged yet: there is no shot6 and the bird survives.
        Assert.DoesNotContain("shot6", run.Run("tap Granade"));
        Assert.Single(birds);
        // Nine seconds later it is charged, and one tap kills both birds present, 20 each for a
        // score of 40.
        run.Run("wait 9");
        Assert.Equal(2, birds.Length);
        Assert.Contains("sound shot6", run.Run("tap Granade"));
        Assert.Empty(birds);
        Assert.Equal("40", Text("ScoreLabel"));
    }

    [Fact]
    public void ElkWalksInAndRunsWhenShot_BearAndHelicopterAppear()
    {
        // Level 0 makes none of them itself; the game's own spawn calls are sent here.
        Launch run = Play(0);
        // SendMessage calls Game's spawn methods by name.
        game.SendMessage("ShowElk");
        run.Run("wait 1");
        GameObject elk = GameObject.Find("Elk(Clone)");
        Rect view = MApplication.instance.worldViewArea;
        // After a second the elk must still be 1.5 to 2 units left of the view's left edge.
        Assert.InRange(elk.transform.position.x, view.xMin - 2, view.xMin - 1.5f);
        Assert.Contains("sound deershout", run.Run("tap Elk(Clone)"));
        // Being shot sets the Animator's State to 1.
        Assert.Equal(1, elk.GetComponent<Animator>().GetInteger("State"));
        // The run takes twice the part of the view's width still ahead: 2.2 s from here.
        run.Run("wait 2.1");
        Assert.NotNull(GameObject.Find("Elk(Clone)"));
        // The elk must be gone between 2.1 and 2.3 s after the shot.
        run.Run("wait 0.2");
        Assert.Null(GameObject.Find("Elk(Clone)"));

        game.SendMessage("ShowBear");
        Assert.NotNull(GameObject.Find("Bear(Clone)"));
        game.SendMessage("ShowHelicopter");
        bool raised = false;
        // Subscribes before the tap so the down event is caught.
        Launch.Get<HelicopterScript>("ArmedHelicopter(Clone)").onHelicopterDown += delegate { raised = true; };
        run.Run("tap ArmedHelicopter(Clone)");
        Assert.True(raised);
    }

    /// <summary>Each shows with a 1 in 2 chance within 25 s on its levels, so some of 20 launches show it.</summary>
    [Theory]
    [InlineData(16, "Elk(Clone)", true)]
    [InlineData(15, "Elk(Clone)", false)]
    [InlineData(3, "Bear(Clone)", true)]
    [InlineData(8, "Bear(Clone)", false)]
    [InlineData(11, "ArmedHelicopter(Clone)", true)]
    [InlineData(10, "ArmedHelicopter(Clone)", false)]
    public void ElkBearAndHelicopterShowOnlyOnTheirLevels(int level, string name, bool shows)
    {
        bool shown = false;
        // Levels that should show the animal get up to 20 launches of 25 s, stopping at the first
        // sighting; at 1 in 2 each, all 20 missing happens about once in 2^20 ≈ a million. Other
        // levels get 3 launches, and none may show it.
        for (int launch = 0; launch < (shows ? 20 : 3) && !shown; launch++)
        {
            Play(level).Run("wait 25");
            shown = GameObject.Find(name) != null;
        }
        Assert.Equal(shows, shown);
    }

    [Fact]
    public void LevelEndSavesStarsAndBestAndUnlocksTheNext()
    {
        Launch run = Play(0);
        // Five kills of 20 make 100, worth two stars on level 0; RenewScore is called directly
        // instead of shooting.
        for (int kill = 0; kill < 5; kill++) game.RenewScore(20);
        // Level 0 must have ended, with sound win, by 19.5 s.
        Assert.Contains("sound win", run.Run("wait 19.5"));
        Assert.Equal("Level complete!", Text("Text"));
        Assert.Equal("100", Text("Score"));
        Transform popup = GameObject.Find("Finish(Clone)").transform;
        Assert.True(popup.FindChild("Star2").GetComponent<Renderer>().enabled);
        Assert.False(popup.FindChild("Star3").GetComponent<Renderer>().enabled);
        Assert.Contains("scene Menu", run.Run("key escape"));

        // The restart must show 2 stars, a best of 100 and the second tile unlocked.
        new Launch(run.prefs).Run("tap PlayBtn", "show");
        Assert.Equal(2, MApplication.instance.profile.getStars(0));
        Assert.Equal(100, MApplication.instance.profile.CurrentLevelBestResult);
        Assert.True(UnityEngine.Object.FindObjectsOfType<MLevelButton>()[1].enable);
    }

    [Theory]
    [InlineData(2, new[] { 150 }, 3)]
    [InlineData(2, new[] { 50 }, 1)]
    [InlineData(2, new[] { 40 }, -1)]
    [InlineData(0, new[] { 20, 20, 20, 20, 20, 20 }, 3)]
    [InlineData(0, new[] { 20, 20, 20, 20, 20, -100 }, 1)]
    [InlineData(0, new[] { 20, 20, 20 }, -1)]
    public void StarsByScoreOrByKills(int level, int[] adds, int stars)
    {
        // Level 2 counts points: 150 gives three stars, 50 one, and 40 fails. Level 0 counts
        // kills: six give three stars, and five plus a −100 penalty (a score of 0) still give one.
        // Three kills (60) fail.
        Launch run = Play(level);
        foreach (int add in adds) game.RenewScore(add);
        // Waiting the level's full time ends it.
        run.Run("wait " + MApplication.instance.currentLevelInfo.time);
        Assert.Equal(stars > 0 ? "Level complete!" : "Level failed", Text("Text"));
        Assert.Equal(Math.Max(stars, 0), new[] { "Star1", "Star2", "Star3" }.Count(s => GameObject.Find(s).GetComponent<Renderer>().enabled));
        Assert.Equal(Math.Max(stars, 0), MApplication.instance.profile.getStars(level));
        // A win unlocks the next level, so levels reads level + 2, for example 4 after level 2. A
        // failure leaves it at 1.
        Assert.Equal(stars > 0 ? level + 2 : 1, MApplication.instance.profile.levels);
    }

    [Fact]
    public void PauseStopsTheClock_ResumeByButtonOrBackKey_LeaveToMenu()
    {
        Launch run = Play(0);
        // Pause after a second; the clock label must stay frozen through a 2 s wait.
        run.Run("wait 1", "tap PauseBtn", "show");
        Assert.NotNull(GameObject.Find("Pause(Clone)"));
        Assert.False(Launch.Get<MButton>("PauseBtn").enable);
        string clock = Text("TimeLabel");
        run.Run("wait 2");
        Assert.Equal(clock, Text("TimeLabel"));
        // Resume and 1.1 s let more than a second pass, so the clock must have moved.
        run.Run("tap ResumeBtn", "wait 1.1");
        Assert.Null(GameObject.Find("Pause(Clone)"));
        Assert.True(Launch.Get<MButton>("PauseBtn").enable);
        Assert.NotEqual(clock, Text("TimeLabel"));

        // Escape with the pause popup open resumes the game.
        run.Run("tap PauseBtn", "show", "key escape", "show");
        Assert.Null(GameObject.Find("Pause(Clone)"));
        Assert.False(MApplication.instance.pause);
        Assert.Contains("scene Menu", run.Run("tap PauseBtn", "show", "tap MenuBtn"));
        // Leaving for the menu must leave no popup flagged as shown.
        Assert.False(MPopup.shown);
    }

    [Fact]
    public void ShopSellsALockedGunForCoins_ClosesByButtonOrBackKey()
    {
        Launch run = Play(0);
        // With 25 coins, buying the pistol leaves 15.
        MApplication.instance.profile.money = 25;
        run.Run("tap AdvanceShop");
        Assert.True(Launch.Get<AdvanceShopScript>("AdvanceShop").isOpened);
        // An open shop pauses the game.
        Assert.True(MApplication.instance.pause);
        run.Run("tap PistolItem");
        Assert.Equal("15", Text("MoneyLabel"));
        Assert.Equal(1, MApplication.instance.profile.GetGunInfo("Pistol"));
        // The bought gun is drawn at full alpha.
        Assert.Equal(1, Launch.Get<MSprite>("Pistol").alpha);
        run.Run("tap CloseBtn");
        Assert.Null(GameObject.Find("ShopPlate"));
        Assert.False(MApplication.instance.pause);
        Assert.Contains("sound choose2", run.Run("tap Pistol"));

        // Escape closes the shop as well.
        run.Run("tap AdvanceShop", "key escape");
        Assert.Null(GameObject.Find("ShopPlate"));
        Assert.False(Launch.Get<AdvanceShopScript>("AdvanceShop").isOpened);
        // A restart must read back the 15 coins.
        new Launch(run.prefs);
        Assert.Equal(15, MApplication.instance.profile.money);
    }

    [Fact]
    public void ShopRefusesAGunWithTooLittleMoneyOrAlreadyOwned()
    {
        Launch run = Play(0, "Pistol");
        MApplication.instance.profile.money = 25;
        // Neither the Chopper nor the already-owned pistol is sold for 25 coins, so money stays at
        // 25.
        run.Run("tap AdvanceShop", "tap ChopperItem", "tap PistolItem");
        Assert.Equal(25, MApplication.instance.profile.money);
        Assert.Equal(0, MApplication.instance.profile.GetGunInfo("Chopper"));
        Assert.Equal(0.5f, Launch.Get<MSprite>("Chopper").alpha);
    }
}
