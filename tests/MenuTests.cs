/*
 * Checks the splash and menu scenes. The splash moves to the menu in one frame and signs in, and
 * the menu shows the saved counts and best score. Play picks how-to-play or the game by best
 * score, and the sound, leaderboard, achievements, link and how-to buttons each do their work.
 * Results are read from printed service lines, prefs, UI text and the loaded scene number.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using MenuPrefs = menuController.EncryptedPlayerPrefs;

public class MenuTests
{
    [Fact]
    public void SplashLoadsTheMenuAndSignsIn()
    {
        Host.Start(0);
        Host.Frames(1);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("logined"));
        Assert.Contains("Play Games: signed in", Host.Printed());
    }

    [Fact]
    public void MenuShowsCheckedCountsAndBestScore()
    {
        Host.Start(0);
        Host.Frames(2);
        Assert.Equal("0", Host.Get<Text>("whites").text);
        Assert.Equal("0", Host.Get<Text>("blacks").text);
        Assert.Equal("HighScore : 0", Host.Get<Text>("highscore").text);
        Assert.Contains("Analytics: screen Main Menu", Host.Printed());
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(1, 3)]
    [InlineData(2, 2)]
    public void PlayOpensHowToPlayUntilTheBestScoreIsOverOne(int best, int scene)
    {
        Host.Start(1);
        Host.Frames(1);
        // BestScore is written after the menu's first frame, through the menu's checked prefs, so
        // Play reads it when clicked. Scores 0 and 1 open scene 3, and 2 opens the game.
        MenuPrefs.SetInt("BestScore", best);
        Host.Click("play");
        Assert.Equal(scene, Application.loadedLevel);
    }

    [Fact]
    public void SoundTogglesThePrefTheLabelAndTheMusic()
    {
        Host.Start(1);
        Host.Click("sound");
        Assert.Equal("Sound OFF", Host.Get<Text>("invert_t").text);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        // Sound off also deactivates the music object, and sound on brings it back.
        Assert.False(Host.Active("audio1"));
        Host.Click("sound");
        Assert.Equal("Sound ON", Host.Get<Text>("invert_t").text);
        Assert.True(Host.Active("audio1"));

        // The pref holds across scenes: how-to-play starts with its music off.
        PlayerPrefs.SetInt("sound", 0);
        Engine.Load(3);
        Host.Frames(1);
        Assert.False(Host.Active("audio1"));
    }

    [Fact]
    public void LeaderboardSignsInReportsTheBestScoreAndShowsIt()
    {
        Host.Start(1);
        Host.Frames(1);
        MenuPrefs.SetInt("BestScore", 7);
        Host.Click("leader");
        var printed = Host.Printed();
        Assert.Contains("Play Games: signed in", printed);
        // The best score is submitted and then shown on the leaderboard, each printed with the
        // value 7.
        Assert.Contains("Play Games: score 7 on LEADERBOARD_ID_PLACEHOLDER", printed);
        Assert.Contains("Play Games leaderboards: LEADERBOARD_ID_PLACEHOLDER 7", printed);
        Assert.Equal(1, PlayerPrefs.GetInt("logined"));
    }

    [Fact]
    public void AchievementsSignsInAndShowsThem()
    {
        Host.Start(1);
        Host.Click("ach");
        var printed = Host.Printed();
        Assert.Contains("Play Games: signed in", printed);
        Assert.Contains("Play Games achievements: none unlocked", printed);
    }

    [Fact]
    public void LinksOpenTheirPagesHowToOpensSceneThreeAndBackQuits()
    {
        Host.Start(1);
        Host.Click("getlite");
        Host.Click("getpro");
        Host.Click("socialtwi");
        var printed = Host.Printed();
        Assert.Contains("Open URL https://play.google.com/store/apps/details?id=com.renlenix.Repulsionlite", printed);
        Assert.Contains("Open URL https://play.google.com/store/apps/details?id=com.renlenix.RepulsionPro", printed);
        Assert.Contains("Open URL www.twitter.com/renlenix", printed);
        // Escape on the menu quits the application.
        Host.Keys(KeyCode.Escape);
        Host.Frames(1);
        Assert.True(Engine.quit);

        Host.Start(1);
        Host.Click("howto");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void PlayButtonPulsesBetweenItsBounds()
    {
        Host.Start(1);
        float low = 9f, high = 0f;
        for (int i = 0; i < 20; i++)
        {
            Host.Frames(1);
            low = System.Math.Min(low, Host.At("play").localScale.x);
            high = System.Math.Max(high, Host.At("play").localScale.x);
        }
        // Over 20 frames the play button's scale swings from about 1 up to about 1.25.
        Assert.InRange(high, 1.2f, 1.26f);
        Assert.InRange(low, 0.95f, 1.01f);
    }
}
