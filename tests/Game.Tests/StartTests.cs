// The start: a new player's profiles, a later start, and the rules the profiles rest on.
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    /// <summary>
    /// Boot on a first start must write all four profile keys: one login, full stamina, level 1
    /// open, and -1 as the achievement profile's completed level. Gold saved before Restart must
    /// survive, and the login count must reach 2.
    /// </summary>
    [Fact]
    public void FirstStartSavesFullProfilesAndALaterStartCountsTheLogin()
    {
        GameContext context = Boot();

        UserProfiles saved = PlayerPrefsExtend.GetValue<UserProfiles>(GameContext.USER_PROFILE);
        Assert.Equal(1, saved.loginTimes);
        Assert.Equal(context.MAX_STAMINA, saved.Stamina);
        Assert.Equal(1, saved.curLevelIndex);
        Assert.Equal(-1, PlayerPrefsExtend.GetValue<AchievementProfiles>(GameContext.ACHIEV_PROFILE).CompletedLevel);
        Assert.NotEqual("", PlayerPrefs.GetString(GameContext.STORE_PROFILE));
        Assert.NotEqual("", PlayerPrefs.GetString(GameContext.GAME_CONFIG));

        // Gold is changed in memory and then saved explicitly, so the restart can read 777 back
        // only through SaveUserProfiles.
        context.GetUserProfiles().Gold = 777;
        context.SaveUserProfiles();
        context = Restart();

        Assert.Equal(2, context.GetUserProfiles().loginTimes);
        Assert.Equal(777, context.GetUserProfiles().Gold);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void MissingProfileKeyGivesAFreshProfile()
    {
        // A key with nothing stored must give a default-valued profile rather than null.
        UserProfiles fresh = PlayerPrefsExtend.GetValue<UserProfiles>("nothing saved here");

        Assert.Equal(0, fresh.loginTimes);
        Assert.Equal("", fresh.lastLoginDatetime);
    }

    [Fact]
    public void LevelResultsEncodeStarsAndOpenTheNextLevel()
    {
        GameContext context = Boot();
        // Three star flags encode as one digit: true,false,true gives 5 (read as bits, 1 + 4),
        // which decodes back to the same flags, while 9 must decode to null. Level 1 starts with
        // an empty result and level 2 with none.
        Assert.Equal("5", context.EncodeLevelResult(new[] { true, false, true }));
        Assert.Equal(new[] { true, false, true }, context.DecodeLevelResult("5"));
        Assert.Null(context.DecodeLevelResult("9"));
        Assert.Null(context.GetLevelResult(2));
        Assert.Equal(new[] { false, false, false }, context.GetLevelResult(1));

        UserProfiles user = context.GetUserProfiles();
        user.curGameLevelIndex = 1;
        // With level 1 as the current game level, a three-star win records 3 stars, opens level 2
        // with an empty result and counts its stars toward chapter 1. Level 25 falls in chapter 0
        // and level 26 in chapter 1.
        context.SetLevelResult3Stars();

        Assert.Equal(3, context.GetLevelStars(1));
        Assert.Equal(2, user.curLevelIndex);
        Assert.Equal(new[] { false, false, false }, context.GetLevelResult(2));
        Assert.Equal(3, context.GetChapterStars(1));
        Assert.Equal(0, context.GetChapter(25));
        Assert.Equal(1, context.GetChapter(26));
    }
}
