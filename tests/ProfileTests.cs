/*
 * Checks that BaseProfile's unlocked-level count reads one above the value set and never goes
 * down.
 */
using Xunit;

public class ProfileTests
{
    [Fact]
    public void UnlockedLevelsOnlyRise()
    {
        // The Launch gives BaseProfile a fresh prefs file to read.
        new Launch();
        BaseProfile profile = new BaseProfile();
        Assert.Equal(1, profile.levels);
        profile.levels = 3;
        // Setting 3 reads back as 4, and setting 2 afterwards changes nothing.
        Assert.Equal(4, profile.levels);
        profile.levels = 2;
        Assert.Equal(4, profile.levels);
    }
}
