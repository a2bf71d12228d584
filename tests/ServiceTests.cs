/*
 * Tests for audio, ads and online services. The audio test flips the two toggles and checks the
 * sources, icons and printed sounds. The ad tests call TalvaZaMonetization and count the
 * EventManager events it raises, including the cases where an ad is not ready. The online tests
 * call OnlineServicesManager, wait a short step for its answers, and check the events, flags and
 * values that come back, both signed in and signed out.
 */
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void MusicPlaysEffectsPlayOnceAndTheTogglesSwitchThemAndTheirIcons()
    {
        ToMenu();
        AudioManager audio = AudioManager.Instance;
        UIEventManager ui = UIEventManager.Instance;
        // The menu starts its music as a looping clip named "Menu".
        Assert.True(audio.SoundSource.isPlaying && audio.SoundSource.loop);
        Assert.Equal("Menu", audio.SoundSource.clip.name);
        ui.PlayclickSound();
        Assert.Contains("[sound] BtnClick", Printed);
        // Effect sounds do not loop, and the click is finished within 0.5 s.
        Assert.False(audio.SfxSource.loop);
        Wait(0.5f);
        Assert.False(audio.SfxSource.isPlaying);

        // MusicEvent clears AudioManager.IsSoundOn, stops SoundSource and swaps the button sprite.
        // A second call undoes all three.
        ui.MusicEvent();
        Assert.False(AudioManager.IsSoundOn);
        Assert.False(audio.SoundSource.isPlaying);
        Assert.Equal("MusicOff", ui.MusicButton.GetComponent<Image>().sprite.name);
        ui.MusicEvent();
        Assert.True(audio.SoundSource.isPlaying);
        Assert.Equal("MusicOn", ui.MusicButton.GetComponent<Image>().sprite.name);

        // SoundEvent clears IsMusicOn, after which effects such as CloseBtnSound print nothing
        // until it is called again.
        ui.SoundEvent();
        Assert.False(AudioManager.IsMusicOn);
        Assert.Equal("SoundOff", ui.SoundButton.GetComponent<Image>().sprite.name);
        ui.CloseBtnSound();
        Assert.DoesNotContain("[sound] CloseClick", Printed);
        ui.SoundEvent();
        Assert.Equal("SoundOn", ui.SoundButton.GetComponent<Image>().sprite.name);
        ui.CloseBtnSound();
        Assert.Contains("[sound] CloseClick", Printed);

        // Music first asked for while the sound is off plays once the sound is back on.
        ui.SoundEvent();
        ui.LoadMainMenu();
        Wait(1.2f);
        Get<UIManager>("UIManager").GoHome();
        Wait(0.1f);
        Assert.False(audio.SoundSource.isPlaying);
        UIEventManager.Instance.SoundEvent();
        Assert.True(audio.SoundSource.isPlaying);
    }

    [Fact]
    public void BannerInterstitialAndRewardedVideoShowAndRaiseTheirEvents()
    {
        ToMenu();
        TalvaZaMonetization ads = TalvaZaMonetization.Instance;
        EventManager events = EventManager.Instance;
        // A banner is placed at the bottom when the menu loads. Hiding it and then showing it
        // again destroys the old banner.
        Assert.Contains("[ad] banner Bottom", Printed);
        ads.HideBannerAd();
        Assert.Contains("[ad] banner hidden", Printed);
        ads.ShowBannerAd();
        Assert.Contains("[ad] banner destroyed", Printed);

        var opened = Count(events.OnInterstitialOpened);
        var closed = Count(events.OnInterstitialClosed);
        // Within 0.1 s, the interstitial opens and closes, raising each event once.
        ads.ShowInterstitial();
        Wait(0.1f);
        Assert.Contains("[ad] interstitial", Printed);
        Assert.Equal(1, opened());
        Assert.Equal(1, closed());

        var shown = Count(events.OnShowRewardAd);
        var rewarded = Count(events.OnRewardedAdSucessfull);
        var videoClosed = Count(events.OnRewardedAdClose);
        var loaded = Count(events.OnRewardedVideoLoaded);
        // One rewarded video raises shown, rewarded, closed and loaded once each.
        ads.ShowRewardBasedVideo();
        Wait(0.1f);
        Assert.Contains("[ad] rewarded video", Printed);
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { shown(), rewarded(), videoClosed(), loaded() });
    }

    [Fact]
    public void AdsThatAreNotReadyReportOrReload()
    {
        // This test waits for no menu, so it acts right after the splash starts.
        TalvaZaMonetization ads = TalvaZaMonetization.Instance;
        // The test relies on the emptied key to make the reward video fail to load, which it
        // checks by OnRewardedVideoNotLoaded being raised once.
        ads.MonetizationAsset.RewardVideoKey = "";
        var notLoaded = Count(EventManager.Instance.OnRewardedVideoNotLoaded);
        var reload = Count(EventManager.Instance.OnReloadRewardedVideo);
        Wait(0.01f);
        // At 0.01 s the interstitial is not ready yet, so nothing is shown. By 0.05 s it is loaded
        // and shows.
        ads.ShowInterstitial();
        Assert.DoesNotContain("[ad] interstitial", Printed);
        Wait(0.05f);
        Assert.Equal(1, notLoaded());
        ads.ShowInterstitial();
        Assert.Contains("[ad] interstitial", Printed);

        // Once a video has been shown and closed, a failed reload asks for another instead.
        RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), "ca-app-pub-0000000000000000/2222222222");
        // Showing this video and then failing to reload raises OnReloadRewardedVideo instead of a
        // second not-loaded event.
        Wait(0.05f);
        ads.ShowRewardBasedVideo();
        Wait(0.1f);
        Assert.Equal(1, notLoaded());
        Assert.Equal(1, reload());
    }

    [Fact]
    public void StatisticsLeaderboardUserDataAndPhotonTokenGoThroughTheOnlineServices()
    {
        ToMenu();
        OnlineServicesManager online = OnlineServicesManager.Instance;
        EventManager events = EventManager.Instance;
        var statSent = Count(events.OnUpdateStatSucessEvent);
        var dataSent = Count(events.OnUserCustomDataSendSuccesEvent);
        string received = null;
        events.OnGetUserCustomDataRecievingSuccesEvent.AddListener(data => received = data);
        List<PlayerData> board = null;
        events.OnLeaderboardReadyEvent.AddListener((stat, players) => board = players);

        // None of these calls answer at once: IsLeaderboardReady stays false until the next wait
        // delivers every result.
        online.UpdatePlayerStat("Scores", 12);
        online.SaveUserCustomData("Note", "hello");
        Wait(0.05f);
        online.GetUserCustomData("Note");
        online.GetLeaderboard("Scores");
        online.PhotonAuthentication();
        Assert.False(online.IsLeaderboardReady);
        Wait(0.05f);
        Assert.Equal(1, statSent());
        Assert.Equal(1, dataSent());
        Assert.Equal("hello", received);
        // The leaderboard holds the single account, with the score of 12 sent above.
        Assert.Equal(12, board.Single().Score);
        Assert.True(online.IsLeaderboardReady);
        // PhotonAuthentication leaves a non-empty PhotonAuthCode.
        Assert.False(string.IsNullOrEmpty(online.PhotonAuthCode));

        // A key the player lacks raises no event.
        received = null;
        var empty = Count(events.OnUserCustomDataEmptyEvent);
        // A missing key raises neither the received event nor the empty event.
        online.GetUserCustomData("Missing");
        Wait(0.05f);
        Assert.Null(received);
        Assert.Equal(0, empty());
    }

    [Fact]
    public void SignedOutCallsDoNothingOrFailAndAnEmptyStoreSaysSo()
    {
        // An Android run with no device player starts signed out.
        Restart(RuntimePlatform.Android);
        ToMenu();
        OnlineServicesManager online = OnlineServicesManager.Instance;
        EventManager events = EventManager.Instance;
        var statSent = Count(events.OnUpdateStatSucessEvent);
        var statFailed = Count(events.OnUpdateStatFailedEvent);
        var readFailed = Count(events.OnUserCustomDataRecievingFailedEvent);
        var empty = Count(events.OnUserCustomDataEmptyEvent);
        online.UpdatePlayerStat("Scores", 5);
        online.GetUserCustomData("Gamedata");
        Wait(0.05f);
        // Signed out, a stat update raises neither success nor failure, while a data read reports
        // one failure.
        Assert.Equal(0, statSent() + statFailed());
        Assert.Equal(1, readFailed());

        // A new account whose save nobody has sent yet.
        online.LoginInEditor();
        Wait(0.05f);
        online.GetUserCustomData("Gamedata");
        Wait(0.05f);
        Assert.Equal(1, empty());
    }
}
