/*
 * Drives the game's start-up through the GameTest helpers and checks the results: the
 * splash-to-menu timing, platform sign-in creating a cloud account, a returning account merging
 * its cloud save with the local one, a failed sign-in, and local progress saving. The tests move
 * the game with waits, restarts and scene helpers, then read Scene, Progress, the "Gamedata"
 * string in PlayerPrefs and the single account in Cloud.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheSplashOpensTheMainMenuAfterTwoSeconds()
    {
        // Checking at 1.8 s and again at 2.2 s brackets the two-second switch from both sides.
        Wait(1.8f);
        Assert.Equal("Splash", Scene);
        Wait(0.4f);
        Assert.Equal("MainMenu", Scene);
    }

    [Theory]
    [InlineData(RuntimePlatform.LinuxEditor, null, "Custom")]
    [InlineData(RuntimePlatform.Android, "Ana Lee", "GooglePlay")]
    [InlineData(RuntimePlatform.IPhonePlayer, "Ana Lee", "GameCenter")]
    public void ANewAccountGetsTheLocalSaveAndTheScoreStatistic(RuntimePlatform platform, string player, string signIn)
    {
        Restart(platform, player);
        ToMenu();
        Assert.True(OnlineServicesManager.Instance.IsLogin);
        JToken account = Cloud.Single();
        // The login key starts with the sign-in kind and a colon.
        Assert.StartsWith(signIn + ":", (string)account["LoginKey"]);
        Assert.Equal(0, (int)account["Statistics"]["Scores"]);
        // The uploaded save must match the local string exactly.
        Assert.Equal(PlayerPrefs.GetString("Gamedata"), (string)account["Data"]["Gamedata"]);
    }

    [Fact]
    public void AReturningAccountMergesItsCloudSaveFetchesTheLeaderboardAndIsNamed()
    {
        ToMenu();
        Progress.TotalScore = 40;
        Progress.LevelUnlocked = 1;
        Progress.IsCatMaskUnloacked = true;
        PlayFabManager.SendGameData();
        Wait(0.1f);

        // The same device after a reinstall: a smaller local save, but a higher level and an unlock of its own.
        File.Delete(Path.Combine(Data, "PlayerPrefs.json"));
        Restart();
        // Cloud holds total 40, level 1 and the cat mask; local holds total 10, level 3, clown and
        // moustache.
        PlayerPrefs.SetString("Gamedata", "{\"TotalScore\":10,\"LevelUnlocked\":3,\"IsClownUnloacked\":true,\"IsMoustachUnloacked\":true}");
        ToMenu();

        // Expected merge: the larger total (40) and level (3), plus unlocks from both saves; the
        // mask, in neither, stays locked.
        Assert.Equal(40, Progress.TotalScore);
        Assert.Equal(3, Progress.LevelUnlocked);
        Assert.True(Progress.IsCatMaskUnloacked);
        Assert.True(Progress.IsMoustachUnloacked);
        Assert.False(Progress.IsMaskUnloacked);
        Assert.Contains("OnLeaderboardReadyEvent...", Printed);
        JToken account = Cloud.Single();
        Assert.Equal("Jordan", (string)account["DisplayName"]);
        Assert.Equal(40, (int)account["Statistics"]["Scores"]);
        Assert.Contains("\"LevelUnlocked\":3", (string)account["Data"]["Gamedata"]);

        // A cloud save of "null" changes nothing and sends nothing.
        Progress.TotalScore = 41;
        PlayFabManager.Instance.UpdateData("null");
        Assert.Equal(41, Progress.TotalScore);
        // The stored save still reads 40, so UpdateData neither applied nor saved anything.
        Assert.Contains("\"TotalScore\":40", PlayerPrefs.GetString("Gamedata"));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android)]
    [InlineData(RuntimePlatform.IPhonePlayer)]
    public void ASignInWithNoPlayerOnTheDeviceFails(RuntimePlatform platform)
    {
        Restart(platform);
        // Count is taken before ToMenu, so only failures raised during start-up are counted.
        var failed = Count(EventManager.Instance.OnLoginFailedEvent);
        ToMenu();
        Assert.Equal(1, failed());
        Assert.False(OnlineServicesManager.Instance.IsLogin);
        Assert.False(UIEventManager.Instance.LeaderBoardButton.interactable);
    }

    [Fact]
    public void ProgressIsWrittenOnTheFirstRunReadAtStartAndWrittenOnEveryChange()
    {
        Wait(0.1f);
        // A first run writes a default save with a zero total.
        Assert.Contains("\"TotalScore\":0", PlayerPrefs.GetString("Gamedata"));

        // The save is set before Restart so that start-up reads it.
        PlayerPrefs.SetString("Gamedata", "{\"TotalScore\":60,\"LevelUnlocked\":2,\"IsClownUnloacked\":true,\"IsMaskUnloacked\":true}");
        Restart();
        ToGame();
        Assert.Equal(60, Progress.TotalScore);
        Assert.Equal(2, Progress.LevelUnlocked);
        Assert.True(Progress.IsMaskUnloacked);

        // One hit adds one point, 60 to 61, and the save is rewritten right away.
        ShootAtFruit();
        Assert.Contains("\"TotalScore\":61", PlayerPrefs.GetString("Gamedata"));
    }
}
