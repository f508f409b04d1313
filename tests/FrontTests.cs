/*
 * Drives the front end through Launch, which starts a player with fresh static state and a profile
 * file, then replays input commands (tap, press, move, release, key, wait, show) and asserts on
 * the printed scene and sound lines and on component state. The tests cover menu navigation and
 * quitting, settings that must persist when a second Launch reuses the same prefs file, horizontal
 * and vertical slider drags, the level picker's tiles, stars and locks, and swiping between pages.
 * Each Launch resets shared engine and MApplication statics, so these tests rely on running one at
 * a time.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class FrontTests
{
    /// <summary>
    /// Formats the world x and y with the invariant culture so the string always parses as a tap
    /// position. For example, 1.5 stays "1.5" rather than becoming "1,5" on a comma-decimal
    /// machine.
    /// </summary>
    public static string At(Transform t)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1}", t.position.x, t.position.y);
    }

    [Fact]
    public void MenuPlaysFirstGameThenPicker_SettingsOpens_BackKeyQuits()
    {
        Launch run = new Launch();
        // On a fresh profile the first Play goes straight into the game; only a later Play opens
        // the level picker.
        Assert.Contains("scene Game", run.Run("tap PlayBtn"));
        // After half a second of play, escape and then MenuBtn lead back to the menu.
        Assert.Contains("scene Menu", run.Run("wait 0.5", "key escape", "tap MenuBtn"));
        Assert.Contains("scene Levels", run.Run("tap PlayBtn"));
        Assert.Contains("scene Menu", run.Run("key escape"));
        Assert.Contains("scene Settings", run.Run("tap SettingsBtn"));
        Assert.Contains("scene Menu", run.Run("key escape"));
        // Escape on the menu itself ends the run, which must also set Engine.quit.
        Assert.Contains("quit", run.Run("key escape"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SettingsMuteAndDragAreSavedAndHoldAfterRestart()
    {
        Launch run = new Launch();
        // Tapping the sound button mutes: the volume goes to 0, the button dims to half alpha and
        // the sound slider moves to 0 to match.
        run.Run("tap SettingsBtn", "tap SoundBtn");
        Assert.Equal(0, MSound.volume);
        Assert.Equal(0.5f, Launch.Get<MButton>("SoundBtn").alpha);
        Assert.Equal(0, Launch.Get<MSlider>("SoundSlider").value);
        // A second tap restores full volume and full alpha.
        run.Run("tap SoundBtn");
        Assert.Equal(1, MSound.volume);
        Assert.Equal(1, Launch.Get<MButton>("SoundBtn").alpha);

        // The slider is 4 units wide at x 1.5: one unit right of its centre is three quarters.
        run.Run("press MusicSlider", "move 2.5 -0.5", "release");
        // The two-decimal precision absorbs float error in turning the drag into a value.
        Assert.Equal(0.75f, MMusic.volume, 2);
        // The restart below reads run.prefs, so both the mute toggle and the drag must be stored
        // by the time the back button leaves.
        Assert.Contains("scene Menu", run.Run("tap BackBtn"));

        // A new Launch on the same prefs file stands for a restart; opening settings must show the
        // saved 0.75 music and full sound.
        new Launch(run.prefs).Run("tap SettingsBtn", "show");
        Assert.Equal(0.75f, MMusic.volume, 2);
        Assert.Equal(1, MSound.volume);
        Assert.Equal(0.75f, Launch.Get<MSlider>("MusicSlider").value, 2);
        // A third launch checks that escape also leaves settings for the menu.
        Assert.Contains("scene Menu", new Launch(run.prefs).Run("tap SettingsBtn", "key escape"));
    }

    [Fact]
    public void SliderDraggedToItsEndMutesAndDimsTheButton()
    {
        Launch run = new Launch();
        // The slider's left end is at x -0.5 (centre 1.5, half width 2), so a drag to -2 goes past
        // it and must clamp to 0 rather than below. That mutes the sound and dims the button just
        // as a tap does.
        run.Run("tap SettingsBtn", "press SoundSlider", "move -2 1.5", "release");
        Assert.Equal(0, MSound.volume);
        Assert.Equal(0.5f, Launch.Get<MButton>("SoundBtn").alpha);
        // A fresh BaseProfile reads what is stored, so the drag must have saved at once, without
        // leaving settings.
        Assert.Equal(0, new BaseProfile().soundVolume);

        // Set vertical, the knob follows a drag one unit up: three quarters of the 4-unit fill.
        Launch.Get<MSlider>("MusicSlider").is_vertical = true;
        // Pressing and moving at the same x keeps the drag purely vertical.
        run.Run("press MusicSlider", "move 1.5 0.5", "release");
        Assert.Equal(0.75f, MMusic.volume, 2);
        // The knob's local y of 1 is one unit above the centre, which matches the 0.75 value.
        Assert.Equal(1, Launch.Get<MSlider>("MusicSlider").point.transform.localPosition.y, 2);
    }

    [Fact]
    public void LevelPickerShowsStarsAndOpensUnlockedLevels()
    {
        Launch run = new Launch();
        // Clearing isFirstTime makes Play open the picker. levels = 2 reads back as 3 (see
        // ProfileTests), so tiles 0 to 2 are open and tile 3 is locked.
        MApplication.instance.profile.isFirstTime = false;
        MApplication.instance.profile.levels = 2;
        MApplication.instance.profile.setStars(0, 2);
        // A column without its Point object still gets its tiles.
        run.Run("tap PlayBtn");
        // Point3 is hidden after the picker loads, and the tiles are counted after that.
        GameObject.Find("Point3").SetActive(false);
        run.Run("show");
        MLevelButton[] tiles = UnityEngine.Object.FindObjectsOfType<MLevelButton>();
        // Three pages hold 24 tiles in all.
        Assert.Equal(24, tiles.Length);
        for (int i = 0; i < 24; i++)
            Assert.Equal((i + 1).ToString(), ((MLabel)tiles[i].GetComponentInChildren(typeof(MLabel))).text);
        // Two stars on level 0 light Star2 but not Star3.
        Assert.True(tiles[0].transform.FindChild("Star2").GetComponent<Renderer>().enabled);
        Assert.False(tiles[0].transform.FindChild("Star3").GetComponent<Renderer>().enabled);
        Assert.True(tiles[2].enable);
        Assert.False(tiles[3].enable);
        // Tapping the third tile at its position starts the game and sets currentLevel to its
        // 0-based index, 2.
        Assert.Contains("scene Game", run.Run("tap " + At(tiles[2].transform)));
        Assert.Equal(2, MApplication.instance.currentLevel);
    }

    [Fact]
    public void LockedTileIgnoresATap()
    {
        Launch run = new Launch();
        MApplication.instance.profile.isFirstTime = false;
        run.Run("tap PlayBtn", "show");
        // Index 1 is the second level. A fresh profile's levels reads 1, so that level is still
        // locked.
        MLevelButton locked = UnityEngine.Object.FindObjectsOfType<MLevelButton>()[1];
        string printed = run.Run("tap " + At(locked.transform));
        // A locked tile must neither change the scene nor play a sound, and currentLevel stays 0.
        Assert.DoesNotContain("scene", printed);
        Assert.DoesNotContain("sound", printed);
        Assert.Equal(0, MApplication.instance.currentLevel);
    }

    [Fact]
    public void PickerStartsOnThePageOfTheLevel_BackButtonsLeave_ResizeLaysTilesOut()
    {
        Launch run = new Launch();
        MApplication.instance.profile.isFirstTime = false;
        // Level 9 is on the second page (9 / 8 = 1), so the camera must open centred on Back1.
        MApplication.instance.currentLevel = 9;
        run.Run("tap PlayBtn", "show");
        Assert.Equal(GameObject.Find("Back1").transform.position.x, Camera.main.transform.position.x);
        Assert.Contains("scene Menu", run.Run("tap BackBtn1"));

        // A 1000 by 1000 pixel screen must lay the tiles out again.
        run.Run("tap PlayBtn", "show", "screen 1000 1000");
        MLevelButton[] tiles = UnityEngine.Object.FindObjectsOfType<MLevelButton>();
        Rect view = MApplication.instance.worldViewArea;
        // The view is 10 units wide, and tiles sit at odd 48ths of it, one slot of width/24 each.
        // The first tile is at 10/48 ≈ 0.208 past the left edge and the last at 47/48.
        Assert.Equal(10, view.width, 3);
        Assert.Equal(view.x + view.width / 48, tiles[0].x, 3);
        Assert.Equal(view.x + view.width * 47 / 48, tiles[23].x, 3);
        Assert.Contains("scene Menu", run.Run("key escape"));
    }

    [Fact]
    public void SwipeTurnsThePageWithinTheThreePages_ShortDragDoesNot()
    {
        Launch run = new Launch();
        MApplication.instance.profile.isFirstTime = false;
        MApplication.instance.profile.levels = 24;
        // Reads a page's background x; the camera standing at that x means the page is the one
        // showing.
        Func<string, float> page = name => GameObject.Find(name).transform.position.x;
        // A horizontal drag through the camera's centre, dx world units long (72 pixels a unit).
        Action<float> drag = dx =>
        {
            // Centring the drag on the camera keeps it inside the current page whatever that
            // page's position.
            float x = Camera.main.transform.position.x;
            run.Run(string.Format(CultureInfo.InvariantCulture, "press {0} 0", x - dx / 2), string.Format(CultureInfo.InvariantCulture, "move {0} 0", x + dx / 2), "release");
        };
        run.Run("tap PlayBtn");
        // A 12-unit drag to the left turns to the next page.
        drag(-12);
        Assert.Equal(page("Back1"), Camera.main.transform.position.x);
        drag(-12);
        Assert.Equal(page("Back2"), Camera.main.transform.position.x);
        // A third left swipe cannot go past the last page. A 3-unit right drag is too short to
        // turn back, so the camera must still be on Back2.
        drag(-12);
        drag(3);
        Assert.Equal(page("Back2"), Camera.main.transform.position.x);
        // Index 16, the 17th tile, is on the third page; tapping it plays level 16.
        MLevelButton tile17 = UnityEngine.Object.FindObjectsOfType<MLevelButton>()[16];
        Assert.Contains("scene Game", run.Run("tap " + At(tile17.transform)));
        Assert.Equal(16, MApplication.instance.currentLevel);

        // Going back through the menu must reopen the picker on level 16's page.
        run.Run("wait 0.5", "key escape", "tap MenuBtn", "tap PlayBtn", "show");
        Assert.Equal(page("Back2"), Camera.main.transform.position.x);
        // A 12-unit drag to the right goes back one page.
        drag(12);
        Assert.Equal(page("Back1"), Camera.main.transform.position.x);
    }
}
