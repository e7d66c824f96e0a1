/*
 * Drives the how-to-play scenes 3, 4 and 5. Next steps from 3 to 4 to 5 and from 5 into the game,
 * and Escape returns to the splash without quitting. The ring turns with held keys or single
 * touches, and two keys pressed as a chord, or a two-finger tap, swap the orbs or flip the shape.
 * Each test opens with Host.Start, which resets the saved prefs.
 */
using UnityEngine;
using Xunit;

public class HowToPlayTests
{
    static float Ring => Host.At("ring").rotation.zAngle;

    [Fact]
    public void NextLeadsThroughTheScreensToTheGameAndBackGoesToTheSplash()
    {
        Host.Start(3);
        Host.Frames(40);
        // After 40 frames the dark overlay has shrunk to nothing.
        Assert.True(Host.At("dark").localScale.x <= 0f);
        Host.Click("next");
        Assert.Equal(4, Application.loadedLevel);
        Host.Click("next");
        Assert.Equal(5, Application.loadedLevel);
        Host.Keys(KeyCode.Escape);
        Host.Frames(1);
        Assert.Equal(0, Application.loadedLevel);
        // Unlike Escape on the menu, this does not quit.
        Assert.False(Engine.quit);

        Host.Start(5);
        Host.Click("next");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void RingSpeedsUpTurnsBackFromHalfADegreeAndFollowsTouches()
    {
        Host.Start(3);
        Host.Frames(1);
        Host.Keys(KeyCode.Z);
        var speeds = new float[16];
        for (int i = 0; i < speeds.Length; i++)
        {
            var before = Ring;
            Host.Frames(1);
            speeds[i] = Ring - before;
        }
        // Speed starts at 0.65 and by the fourteenth frame reaches 2.6, four times that, where it
        // stays. Thirteen steps of 0.15 fit that rise.
        Assert.Equal(0.65f, speeds[0], 3);
        Assert.Equal(2.6f, speeds[13], 3);
        Assert.Equal(2.6f, speeds[15], 3);

        Host.Keys(KeyCode.X);
        var start = Ring;
        Host.Frames(1);
        // Switching to X reverses the turn and starts again at the base speed.
        Assert.Equal(-0.65f, Ring - start, 3);

        Host.Keys();
        // A touch at x 100 turns the ring like Z, and one at x 400 turns it like X.
        Engine.SetTouches(new[] { new Vector2(100f, 400f) });
        start = Ring;
        Host.Frames(1);
        Assert.Equal(0.65f, Ring - start, 3);
        Engine.SetTouches(new[] { new Vector2(400f, 400f) });
        start = Ring;
        Host.Frames(1);
        Assert.Equal(-0.65f, Ring - start, 3);
    }

    [Fact]
    public void ChordOrTwoFingerTapSwapsTheOrbsOnce()
    {
        Host.Start(3);
        Host.Keys(KeyCode.Z);
        Host.Frames(1);
        Host.Keys(KeyCode.Z, KeyCode.X);
        // Holding the chord for five frames swaps the orbs only once, leaving c1 at y -2. The
        // two-finger tap then swaps them back to y 2.
        Host.Frames(5);
        Assert.Equal(-2f, Host.At("c1").localPosition.y);
        Engine.SetTouches(new[] { new Vector2(100f, 400f), new Vector2(400f, 400f) });
        Host.Frames(3);
        Assert.Equal(2f, Host.At("c1").localPosition.y);
    }

    [Fact]
    public void ShapeFlipsBlackAndWhiteOnAChordOrTwoFingerTap()
    {
        Host.Start(3);
        Host.Keys(KeyCode.LeftArrow);
        Host.Frames(1);
        Host.Keys(KeyCode.LeftArrow, KeyCode.RightArrow);
        Host.Frames(3);
        Assert.Equal(0f, Host.Get<SpriteRenderer>("shape").color.r);
        // The lol pref mirrors the shape: 1 after the flip to black, 0 after flipping back to
        // white.
        Assert.Equal(1, PlayerPrefs.GetInt("lol"));
        Host.Keys();
        Engine.SetTouches(new[] { new Vector2(100f, 400f), new Vector2(400f, 400f) });
        Host.Frames(2);
        Assert.Equal(1f, Host.Get<SpriteRenderer>("shape").color.r);
        Assert.Equal(0, PlayerPrefs.GetInt("lol"));
    }
}
