using UnityEngine;
using Xunit;
using Prefs = gameController.EncryptedPlayerPrefs;

// The stand-ins hold static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PrefsTests
{
    [Fact]
    public void TamperCheckedPrefsReadBackOnlyWhatTheySaved()
    {
        Engine.Reset(1);
        Prefs.SetInt("blacks", 12);
        Prefs.SetFloat("f", 1.2345f);
        Prefs.SetString("s", "abc");
        Assert.Equal(12, Prefs.GetInt("blacks", -1));
        Assert.Equal(1.2345f, Prefs.GetFloat("f", -1f));
        Assert.Equal("abc", Prefs.GetString("s", "none"));

        // Only floored thousandths are checked: a change below 0.001 passes, a larger one does not.
        PlayerPrefs.SetFloat("f", 1.2349f);
        Assert.Equal(1.2349f, Prefs.GetFloat("f", -1f));
        PlayerPrefs.SetFloat("f", 1.3f);
        Assert.Equal(-1f, Prefs.GetFloat("f", -1f));

        PlayerPrefs.SetInt("blacks", 999);
        Assert.Equal(-1, Prefs.GetInt("blacks", -1));
        PlayerPrefs.SetInt("never", 5);
        Assert.Equal(-1, Prefs.GetInt("never", -1));

        Prefs.DeleteKey("s");
        Assert.False(PlayerPrefs.HasKey("s") || PlayerPrefs.HasKey("s_encryption_check") || PlayerPrefs.HasKey("s_used_key"));
        Assert.Equal("none", Prefs.GetString("s", "none"));
    }
}
