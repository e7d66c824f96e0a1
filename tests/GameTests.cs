/*
 * Plays the game scene and checks its rules: the steering and chord controls, which orb catches
 * which colour, when the round ends, how pieces and circles are dispatched, the score and count
 * labels, the game-over screen with its countdown, paid and ad continues, restarts, achievements
 * and the replay bounce. Every test starts with StartGame, which runs a fresh save from the splash
 * screen. Results are read from saved prefs, UI text and object transforms. Spawn, Catch and Waves
 * advance frames themselves, so the frame counts asserted after them include those frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Prefs = gameController.EncryptedPlayerPrefs;

public class GameTests
{
    /// <summary>Splash, menu, then the game's first frame, as a signed-in player.</summary>
    static void StartGame()
    {
        // Scene 0 is the splash. Two frames let it move on to the menu and sign in before scene 2,
        // the game, is loaded directly.
        Host.Start(0);
        Host.Frames(2);
        Engine.Load(2);
        // One frame lets the game scene's objects run their first update before a test reads or
        // drives them.
        Host.Frames(1);
    }

    static GameObject Spawn(string tag)
    {
        // Checks at most 300 times. The loop step advances one frame after each miss, so the piece
        // is returned on the frame it is first seen.
        for (int i = 0; i < 300; i++, Host.Frames(1))
        {
            var piece = Engine.Active.FirstOrDefault(o => o.tag == tag);
            if (piece) return piece;
        }
        throw new Xunit.Sdk.XunitException("no " + tag + " piece came");
    }

    static float Catch(string orb, string tag)
    {
        // The piece's x scale is read before the hit, because the catch removes the piece and the
        // orb sizes change by this amount.
        var scale = Spawn(tag).transform.localScale.x;
        Assert.True(Engine.Hit(orb, tag));
        // The hit is handled on the next frame, so results are read after it.
        Host.Frames(1);
        return scale;
    }

    /// <summary>
    /// Orb c2 touching a black piece is a wrong-colour catch, so this ends the round.
    /// </summary>
    static void Lose() => Catch("c2", "black");

    /// <summary>The pieces that come in the next waves, with the frame each wave came in.</summary>
    static List<(int frame, string tags)> Waves(int count)
    {
        var waves = new List<(int, string)>();
        // Pieces already on screen are seeded into seen so that only newly dispatched ones form
        // waves. HashSet.Add returns false for a known object, which lets the Where clause filter
        // and record in one pass.
        var seen = new HashSet<GameObject>(Engine.Active);
        for (int frame = 1; waves.Count < count; frame++)
        {
            Host.Frames(1);
            var wave = Engine.Active.Where(o => (o.tag == "black" || o.tag == "white") && seen.Add(o)).Select(o => o.tag).ToList();
            // Pieces that appear on the same frame count as one wave, joined with plus signs, e.g.
            // "black+white". Frames with no new piece add nothing.
            if (wave.Count > 0) waves.Add((frame, string.Join("+", wave)));
        }
        return waves;
    }

    static string Text(string name) => Host.Get<Text>(name).text;

    /// <summary>
    /// The ring's z rotation. Tests compare it across one frame to get its turn per frame.
    /// </summary>
    static float Ring => Host.At("ring").rotation.zAngle;

    [Fact]
    public void SteeringAndFlipsStopAtGameOverThenTheRingSpins()
    {
        StartGame();
        // X held alone for a frame and then X with Z makes a chord. The chord swaps the orbs (c1
        // to y -2) and flips the shape to black (red 0).
        Host.Keys(KeyCode.X);
        Host.Frames(1);
        Host.Keys(KeyCode.X, KeyCode.Z);
        Host.Frames(1);
        Assert.Equal(-2f, Host.At("c1").localPosition.y);
        Assert.Equal(0f, Host.Get<SpriteRenderer>("shape").color.r);

        // Released so that the chord after the loss starts again from no keys held.
        Host.Keys();
        Lose();
        Assert.Equal(1, PlayerPrefs.GetInt("gameover"));
        // The same chord after game over: the ring still turns 2 per frame, but c1 and the shape
        // keep the values they had before the loss.
        Host.Keys(KeyCode.Z);
        Host.Frames(1);
        Host.Keys(KeyCode.Z, KeyCode.X);
        var start = Ring;
        Host.Frames(1);
        Assert.Equal(2f, Ring - start, 3);
        Assert.Equal(-2f, Host.At("c1").localPosition.y);
        Assert.Equal(0f, Host.Get<SpriteRenderer>("shape").color.r);
    }

    [Fact]
    public void OrbsCatchTheirOwnColourAndTakeScaleFromTheOther()
    {
        StartGame();
        // Catch returns the piece's scale. After c1 takes black, c1 grows by that amount from 0.5
        // and c2 shrinks by the same amount.
        var piece = Catch("c1", "black");
        Assert.Equal(0.5f + piece, Host.At("c1").localScale.x, 4);
        Assert.Equal(0.5f - piece, Host.At("c2").localScale.x, 4);
        Assert.Equal(0.22f, Host.Get<TrailRenderer>("c1").startWidth, 4);
        piece += Catch("c2", "white");
        Assert.Equal(2, Prefs.GetInt("currScore"));
        Assert.Equal(1, Prefs.GetInt("blacks"));
        Assert.Equal(1, Prefs.GetInt("whites"));
        Assert.Equal(0, PlayerPrefs.GetInt("gameover"));

        // The other orb shrunk to 0.01 or less ends the round.
        Host.At("c1").localScale = new Vector3(0.06f, 0.06f, 1f);
        // c2 catching white takes the piece's scale from c1, which was set to 0.06 just above.
        // gameover being 1 afterwards shows c1 reached the limit.
        Catch("c2", "white");
        Assert.Equal(1, PlayerPrefs.GetInt("gameover"));
    }

    [Fact]
    public void WrongColourEndsTheRoundAtEitherOrbOrTheShape()
    {
        // Each pair is a target and a piece colour it must not take. StartGame inside the loop
        // gives every case a fresh save and scene.
        foreach (var (target, tag) in new[] { ("c1", "white"), ("c2", "black"), ("shape", "black") })
        {
            StartGame();
            var piece = Spawn(tag);
            Assert.True(Engine.Hit(target, tag));
            Host.Frames(1);
            Assert.Equal(1, PlayerPrefs.GetInt("gameover"));
            // A destroyed Unity object converts to false, so this checks that the hit removed the
            // piece.
            Assert.False(piece);
        }
    }

    [Fact]
    public void CirclesComeEverySeventyFramesAndNeverRepeatAColour()
    {
        StartGame();
        var seen = new List<GameObject>();
        int frames = 0;
        // frames counts the frames advanced. The loop stops on the frame the twelfth circle
        // appears.
        for (; seen.Count < 12; frames++)
        {
            Host.Frames(1);
            seen.AddRange(Engine.Active.Where(o => o.name.StartsWith("clrcir") && !seen.Contains(o)));
        }
        // 839 frames is a first circle after 69 frames plus 11 gaps of 70.
        Assert.Equal(12 * 70 - 1, frames);
        for (int i = 1; i < seen.Count; i++) Assert.NotEqual(seen[i - 1].name, seen[i].name);
    }

    [Theory]
    [InlineData(0, "black,white,black")]
    [InlineData(10, "black+white,black+white")]
    [InlineData(11, "black,white")]
    [InlineData(21, "black+white,black+white")]
    public void PiecesAlternateBelowTenAndComeInPairsOnEvenScoresFromTenAndAboveTwenty(int score, string expected)
    {
        StartGame();
        // Set after StartGame, so dispatch uses this score from the first awaited wave on.
        Prefs.SetInt("currScore", score);
        // The number of waves awaited is the number of comma-separated entries, e.g. 3 for score
        // 0.
        var waves = Waves(expected.Split(',').Length);
        Assert.Equal(expected, string.Join(",", waves.Select(w => w.tags)));
    }

    [Fact]
    public void DispatchSpeedsUpOneFramePerPointDownToSeventy()
    {
        // One point a frame, from 1 up to top.
        static void ScoreUpTo(int top)
        {
            for (int score = 1; score <= top; score++)
            {
                Prefs.SetInt("currScore", score);
                Host.Frames(1);
            }
        }

        StartGame();
        ScoreUpTo(80);
        var waves = Waves(3);
        // Gaps are measured between the second and third waves, because the first wave is timed
        // from when Waves began watching. At 80 points the gap holds at the 70-frame floor.
        Assert.Equal(70, waves[2].frame - waves[1].frame);

        // A new game speeds up from its own first point, not from the last game's score.
        Engine.Load(1);
        Host.Frames(1);
        Engine.Load(2);
        Host.Frames(1);
        ScoreUpTo(10);
        waves = Waves(3);
        // After 10 points the gap is 130 frames, where 80 points gave 70. So the speed-up counts
        // only this game's points.
        Assert.Equal(130, waves[2].frame - waves[1].frame);
    }

    [Fact]
    public void ScoreBestScoreAndCountsShowWhilePlaying()
    {
        StartGame();
        // t1 is shown at the start and hidden, together with t2, once a piece is caught.
        Assert.True(Host.Active("t1"));
        Catch("c1", "black");
        Host.Frames(1);
        Assert.Equal("1", Text("score"));
        Assert.Equal("1", Text("bestscore"));
        Assert.Equal("1", Text("blacks"));
        Assert.Equal("0", Text("whites"));
        Assert.Equal(1, Prefs.GetInt("BestScore"));
        Assert.False(Host.Active("t1") || Host.Active("t2"));
        Assert.True(Host.Active("audio") && Host.Active("audio1"));

        // With the sound pref at 0, a reload of the game scene starts with both audio objects
        // inactive.
        PlayerPrefs.SetInt("sound", 0);
        Engine.Load(2);
        Host.Frames(1);
        Assert.False(Host.Active("audio") || Host.Active("audio1"));
    }

    [Fact]
    public void GameOverShowsReplaysThenButtonsAndCountsDown()
    {
        StartGame();
        Host.Frames(1);
        var particle = Host.At("particle").localPosition;
        Catch("c1", "black");
        // A catch moves the particle sideways.
        Assert.NotEqual(particle.x, Host.At("particle").localPosition.x);
        Lose();
        // The position at the loss, used to show the particle stays put during game over.
        particle = Host.At("particle").localPosition;
        var circle = Engine.Active.First(o => o.name.StartsWith("clrcir"));
        var size = circle.transform.localScale.x;
        // Timeline after the loss: no replay pieces through frame 70, three by frame 78, buttons
        // and texts by frame 90, and the countdown over by frame 420.
        Host.Frames(70);
        Assert.DoesNotContain(Engine.Active, o => o.name.StartsWith("replay"));
        Host.Frames(8);
        Assert.Equal(3, Engine.Active.Count(o => o.name.StartsWith("replay")));
        Assert.False(Host.Active("restrt"));
        Host.Frames(12);
        Assert.True(Host.Active("restrt") && Host.Active("countdown") && Host.Active("continuetext") && Host.Active("repul") && Host.Active("dbs"));
        Assert.Equal("Watch Ad?", Text("contigameover"));
        // With score 1 and no orbs saved, the continue is offered only for an ad.
        Assert.Equal("Not Enough Orbs!", Text("continuetext"));
        Assert.Equal("5..", Text("countdown"));
        Assert.Equal(particle.x, Host.At("particle").localPosition.x);
        // The circle present at the loss has shrunk over the 90 frames.
        Assert.True(circle.transform.localScale.x < size);
        Host.Frames(330);
        Assert.Equal("Gameover!", Text("contigameover"));
        Assert.Equal("Click To Restart!", Text("continuetext"));
        Assert.Equal("", Text("countdown"));
    }

    [Fact]
    public void ContinueWithOrbsCostsScoreTimesContinuesOfEachColour()
    {
        StartGame();
        // Six of each, so the first continue can be paid. The catch below raises blacks to 7.
        Prefs.SetInt("blacks", 6);
        Prefs.SetInt("whites", 6);
        Catch("c1", "black");
        Lose();
        Host.Frames(90);
        Assert.Equal("Continue?", Text("contigameover"));
        Assert.Equal("X1", Text("xnum"));
        Assert.Equal("For 1 White and 1 Black", Text("continuetext"));
        Host.Click("restrt");
        Host.Frames(1);
        // Paying one of each takes blacks from 7 to 6 and whites from 6 to 5. contiCount rises to
        // 2 and the score is restored.
        Assert.Equal(6, Prefs.GetInt("blacks"));
        Assert.Equal(5, Prefs.GetInt("whites"));
        Assert.Equal(2, PlayerPrefs.GetInt("contiCount"));
        Assert.Equal("1", Text("score"));
        Assert.Equal(0, PlayerPrefs.GetInt("gameover"));

        Catch("c2", "white");
        Catch("c1", "black");
        Lose();
        Host.Frames(90);
        // Score 3 (1 plus two catches) times contiCount 2 gives a price of 6 of each.
        Assert.Equal("For 6 White and 6 Black", Text("continuetext"));
    }

    [Fact]
    public void ContinueWithAFinishedAdReloadsAtTheScoreAndASkippedOneBringsTheMusicBack()
    {
        StartGame();
        Catch("c1", "black");
        Lose();
        Host.Frames(90);
        // The next ad ends as skipped, so the round stays over and audio1 plays again.
        Advertisement.nextResult = ShowResult.Skipped;
        Host.Click("restrt");
        Assert.Contains("Ad rewardedVideo: Skipped", Host.Printed());
        Assert.True(Host.Active("audio1"));
        Assert.Equal(1, PlayerPrefs.GetInt("gameover"));

        // A second click continues: the scene reloads at the saved score and contiCount rises to
        // 2.
        Host.Click("restrt");
        Host.Frames(1);
        Assert.Equal(2, PlayerPrefs.GetInt("contiCount"));
        Assert.Equal("1", Text("score"));
        Assert.Equal(0, PlayerPrefs.GetInt("gameover"));
    }

    [Fact]
    public void RestartGoesToTheMenuAfterTheCountdownAtScoreZeroOrAfterTwoContinues()
    {
        StartGame();
        Catch("c1", "black");
        Lose();
        // 430 frames is past the 420-frame countdown, after which restart loads scene 1, the menu.
        Host.Frames(430);
        Host.Click("restrt");
        Assert.Equal(1, Application.loadedLevel);

        StartGame();
        // Losing at score 0 skips the continue offer.
        Lose();
        Host.Frames(90);
        Assert.Equal("Gameover!", Text("contigameover"));
        Host.Click("restrt");
        Assert.Equal(1, Application.loadedLevel);

        StartGame();
        Prefs.SetInt("blacks", 50);
        Prefs.SetInt("whites", 50);
        // contiCount 3 with 50 of each orb: the continue is refused despite the orbs. scoregoeson
        // is set and the game scene reloaded so the round begins from this state.
        PlayerPrefs.SetInt("contiCount", 3);
        PlayerPrefs.SetInt("scoregoeson", 1);
        Engine.Load(2);
        Host.Frames(1);
        Lose();
        Host.Frames(90);
        Assert.Equal("Gameover!", Text("contigameover"));
        Host.Click("restrt");
        Assert.Equal(1, Application.loadedLevel);

        StartGame();
        // Escape during play leaves for the menu.
        Host.Keys(KeyCode.Escape);
        Host.Frames(1);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void AchievementsAreReportedOnceWhileSignedIn()
    {
        StartGame();
        Prefs.SetInt("blacks", 99);
        Catch("c1", "black");
        // The extra frames show the score-1 achievement is reported once, not once per frame. 99
        // blacks plus this catch reach 100.
        Host.Frames(5);
        var printed = Host.Printed();
        Assert.Single(printed.Split('\n'), l => l.Contains("ACHIEVEMENT_ID_SCORE_1 unlocked"));
        Assert.Contains("ACHIEVEMENT_ID_BLACKS_100 unlocked", printed);
        Assert.DoesNotContain("ACHIEVEMENT_ID_SCORE_5", printed);
    }

    [Fact]
    public void WhatTheGameSavesShowsInTheMenu()
    {
        StartGame();
        Catch("c1", "black");
        Catch("c2", "white");
        Catch("c1", "black");
        // The menu is read two frames after Escape, once its labels have picked up the saved
        // counts and best score.
        Host.Keys(KeyCode.Escape);
        Host.Frames(2);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("2", Text("blacks"));
        Assert.Equal("1", Text("whites"));
        Assert.Equal("HighScore : 3", Text("highscore"));
    }

    [Fact]
    public void PiecesGrowAndGoAtScaleOneAndReplaysBounceOnceUntilReset()
    {
        StartGame();
        var piece = Spawn("black");
        float before = piece.transform.localScale.x;
        Host.Frames(1);
        // Pieces grow by 0.002 per frame and are gone within 480 frames, by when they have reached
        // scale 1.
        Assert.Equal(before + 0.002f, piece.transform.localScale.x, 4);
        Host.Frames(480);
        Assert.False(piece);

        // The replay prefab is given a Bounce_backtoMin and copied, so the bounce runs on a fresh
        // instance.
        var replay = Engine.Prefab("replay").AddComponent<Bounce_backtoMin>();
        var copy = (GameObject)Object.Instantiate(replay.gameObject, new Vector3(), Quaternion.identity);
        float peak = 0f;
        // Tracks the peak scale over 300 frames. It tops out near 4.5 and settles near 3.
        for (int i = 0; i < 300; i++, Host.Frames(1)) peak = System.Math.Max(peak, copy.transform.localScale.x);
        Assert.InRange(peak, 4.5f, 4.53f);
        Assert.InRange(copy.transform.localScale.x, 2.97f, 3f);
        Host.Frames(10);
        // Ten more frames without a reset leave it at rest, so it bounces only once.
        Assert.InRange(copy.transform.localScale.x, 2.97f, 3f);
        // reset() starts the bounce again, and the scale climbs past 3.1.
        copy.GetComponent<Bounce_backtoMin>().reset();
        Host.Frames(10);
        Assert.True(copy.transform.localScale.x > 3.1f);
    }
}
