/*
 * Tests for the main menu scene: its animations, leaderboard rows, buttons and links, the mask
 * inventory, the order in which Escape closes panels, and the tutorial slides. Each test waits its
 * way to the menu, then calls handlers directly and advances engine time so that tweens and
 * delayed actions finish before asserting. Small helpers feed a player list through the event that
 * fills the leaderboard, press Escape for one short step, and read which tutorial slide is the
 * single active one.
 */
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TheMainMenuAnimatesShowsTheLeaderboardAndAnswersItsButtons()
    {
        ToMenu();
        UIEventManager ui = UIEventManager.Instance;
        // The light's x is sampled before the wait, so comparing afterwards shows that it moved
        // during those 0.3 s.
        float light = Find("Light").transform.position.x;
        Wait(0.3f);
        Assert.True(Find("Logo").transform.localScale.x > 1f);
        Assert.NotEqual(0f, Find("StoneLogo").transform.localEulerAngles.z);
        Assert.NotEqual(light, Find("Light").transform.position.x);

        Assert.True(ui.LeaderBoardButton.interactable);
        // Before any leaderboard data arrives, the first row already shows the place-1 badge and a
        // score of "0".
        Transform row = LeaderboardManager.Instance.Parent.GetChild(0);
        Assert.True(row.Find("1").gameObject.activeSelf);
        Assert.Equal("0", row.Find("score").GetComponent<Text>().text);
        // The panel is switched on by hand. ShowLeaderBoard then scales it to 1 within 0.4 s, and
        // HideLeaderBoard deactivates it again.
        ui.Panel_Leaderboard.SetActive(true);
        ui.ShowLeaderBoard();
        Wait(0.4f);
        Assert.Equal(1f, ui.Panel_Leaderboard.transform.localScale.x, 3);
        LeaderboardManager.Instance.Showfromfirst();
        // Showfromfirst moves the row parent to a fixed local y, checked to three decimals.
        Assert.Equal(-2360.596f, LeaderboardManager.Instance.Parent.localPosition.y, 3);
        ui.HideLeaderBoard();
        Wait(0.4f);
        Assert.False(ui.Panel_Leaderboard.activeSelf);

        ui.SocialMediaButtonClickListener();
        Wait(0.3f);
        Assert.All(ui.SocialOptions, option => Assert.True(option.activeSelf));
        // A second click on the social button closes its options, so after settings opens, only
        // the setting options are active.
        ui.SocialMediaButtonClickListener();
        ui.SettingBuittonButtonClickListener();
        Wait(0.3f);
        Assert.All(ui.SocialOptions, option => Assert.False(option.activeSelf));
        Assert.All(ui.SettingOptions, option => Assert.True(option.activeSelf));

        ui.InfoPanel.SetActive(true);
        ui.BtnInfo_Click();
        Wait(0.7f);
        Assert.Equal(1f, ui.btnFacebook.GetComponent<Image>().fillAmount, 3);
        ui.BtnCross_Click();
        Wait(0.7f);
        Assert.False(ui.InfoPanel.activeSelf);

        // On the editor platform, Like opens no link at all. Links appear only once the platform
        // is switched to Android and then iPhone.
        ui.BtnLike_Click();
        Assert.DoesNotContain("[url]", Printed);
        Application.platform = RuntimePlatform.Android;
        ui.BtnLike_Click();
        Application.platform = RuntimePlatform.IPhonePlayer;
        ui.BtnMoreGame_Click();
        ui.TalvaZa();
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=", Printed);
        Assert.Contains("[url] https://itunes.apple.com/us/developer/", Printed);
        Assert.Contains("[url] http://www.studio.example", Printed);

        ui.SelectLiveMode();
        Assert.Equal(GameMode.LiveMode, Singletone.GameMode);
        ui.SelectCaptureMode();
        Assert.Equal(GameMode.SnapMode, Singletone.GameMode);
        ui.SpecialBtnSound();
        Assert.Contains("[sound] SpecialBtn", Printed);
        // The snap scene loads after a delay shorter than 1.1 s.
        ui.LoadSnapScene();
        Wait(1.1f);
        Assert.Equal("SnapScene", Scene);
        ui.Quit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LeaderboardRowsMarkTheTopFiveNameUnknownPlayersAndShowBadges()
    {
        ToMenu();
        // Seven players score 99 down to 93. Player 2 has no name, player 1 comes from Google
        // Play, player 3 from Game Center, and the rest are custom logins.
        var players = Enumerable.Range(1, 7).Select(i => new PlayerData
        {
            DisplayName = i == 2 ? null : "Player" + i,
            Score = 100 - i,
            Origination = i == 1 ? LoginIdentityProvider.GooglePlay : i == 3 ? LoginIdentityProvider.GameCenter : LoginIdentityProvider.Custom
        }).ToList();
        List<Transform> rows = Show(players, 100);

        Assert.Equal(7, rows.Count);
        // Places 1 to 5 each switch on a badge child named after the place number. Row 5 hides its
        // "position" text instead, and row 6 shows the number "6" as text.
        for (int place = 1; place <= 5; place++) Assert.True(rows[place - 1].Find(place.ToString()).gameObject.activeSelf);
        Assert.False(rows[4].Find("position").gameObject.activeSelf);
        Assert.Equal("6", rows[5].Find("position").GetComponent<Text>().text);
        // A player without a display name is shown as "Unknown" followed by digits.
        Assert.Matches("^Unknown[0-9]+$", rows[1].Find("name").GetComponent<Text>().text);
        Assert.Equal("99", rows[0].Find("score").GetComponent<Text>().text);
        Assert.True(rows[0].Find("GooglePlay").gameObject.activeSelf);
        Assert.True(rows[2].Find("GameCenter").gameObject.activeSelf);
        // Custom logins get neither platform icon.
        Assert.False(rows[1].Find("GooglePlay").gameObject.activeSelf || rows[1].Find("GameCenter").gameObject.activeSelf);

        // Below 100, the first N entries are shown.
        Assert.Equal(3, Show(players, 3).Count);
    }

    /// <summary>
    /// Sets how many players to show, raises the ready event as the online services would, waits
    /// one short step, and returns the parent's direct children in order. The second call returning
    /// three rows shows the rows from an earlier call do not stay under the parent.
    /// </summary>
    static List<Transform> Show(List<PlayerData> players, int top)
    {
        LeaderboardManager.Instance.SetLeaderboardPlayer = top;
        EventManager.Instance.OnLeaderboardReadyEvent.Invoke("Scores", players);
        Wait(0.05f);
        return LeaderboardManager.Instance.Parent.Cast<Transform>().ToList();
    }

    [Fact]
    public void AMaskIsPreviewedWithItsStatusUsedInPlayAndRemoved()
    {
        ToMenu();
        var inventory = Get<Inventory>("Inventory");
        // The mask panel opens with the clown mask shown, and after 0.4 s it sits at local x
        // -4.09.
        inventory.ShowMAskPanel();
        Wait(0.4f);
        Assert.True(inventory.Clown.activeSelf);
        Assert.Equal(-4.09f, inventory.Clown.transform.localPosition.x, 3);

        // Picking the locked cat mask shows its name and unlock score, and disables Use. The clown
        // button is also disabled while the masks swap; after 0.7 s the clown is hidden, the cat
        // mask sits at -3.66 and the button works again.
        inventory.SelectMask(Find("CatMask"));
        Assert.Equal("CAT MAN", inventory.Name.text);
        Assert.Equal("Locked! Make 100 Score To Unlock", inventory.Status.text);
        Assert.False(inventory.UseIT.interactable);
        Assert.False(inventory.BtnClown.interactable);
        Wait(0.7f);
        Assert.False(inventory.Clown.activeSelf);
        Assert.Equal(-3.66f, inventory.CatMask.transform.localPosition.x, 3);
        Assert.True(inventory.BtnClown.interactable);

        // Setting the uncle flag does not unlock the whistle mask, whose status still asks for
        // 175.
        Progress.IsUncleMaskUnlocked = true;
        inventory.SelectMask(Find("UncleWhistle"));
        Assert.Equal("Locked! Make 175 Score To Unlock", inventory.Status.text);

        inventory.SelectMask(Find("Clown"));
        Assert.Equal("Unlocked! You Can Use IT.", inventory.Status.text);
        Assert.True(inventory.UseIT.interactable);
        // UseMask stores the choice in the static Singletone.SelectedMask. That value survives the
        // scene load below, so the game scene shows the clown.
        inventory.UseMask();
        Assert.Equal(Masks.Clown, Singletone.SelectedMask);
        inventory.HideMaskPanel();
        Assert.All(new[] { inventory.Clown, inventory.CatMask, inventory.UncleWhistleMask }, mask => Assert.False(mask.activeSelf));

        UIEventManager.Instance.LoadMainMenu();
        Wait(1.2f);
        Assert.True(GameManager.Instance.Clown.activeSelf);
        // The Inventory is looked up again in the game scene. RemoveMask both clears the selection
        // and hides the clown.
        Get<Inventory>("Inventory").RemoveMask();
        Assert.Equal(Masks.None, Singletone.SelectedMask);
        Assert.False(GameManager.Instance.Clown.activeSelf);
    }

    [Fact]
    public void EscapeClosesTheTopPanelElseOpensTheQuitPanel()
    {
        ToMenu();
        var wantToQuit = Count(EventManager.Instance.OnWantToQuit);
        // Both panels are open at once. Escape closes the mask panel first, then the info panel,
        // and only with nothing open does it show the quit panel.
        Find("InfoPanel").SetActive(true);
        Find("MaskPanel").SetActive(true);
        PressEscape();
        Assert.False(Find("MaskPanel").activeSelf);
        Assert.True(Find("InfoPanel").activeSelf);
        PressEscape();
        Assert.False(Find("InfoPanel").activeSelf);
        PressEscape();
        Assert.True(Find("QuitPanel").activeSelf);
        // In the menu, the quit panel opens without OnWantToQuit being raised.
        Assert.Equal(0, wantToQuit());

        UIEventManager.Instance.LoadMainMenu();
        Wait(1.2f);
        // A fresh counter starts at zero for the game scene, where Escape both opens the quit
        // panel and raises OnWantToQuit once.
        wantToQuit = Count(EventManager.Instance.OnWantToQuit);
        PressEscape();
        Assert.True(Find("QuitPanel").activeSelf);
        Assert.Equal(1, wantToQuit());
    }

    static void PressEscape()
    {
        // The short wait lets one frame's Update read the key press.
        Input.PressKey(KeyCode.Escape);
        Wait(0.05f);
    }

    [Fact]
    public void TheTutorialStepsSkipsAndPlaysItself()
    {
        ToMenu();
        var tutorial = Get<TutorialManager>("TutorialManager");
        Assert.Equal(0, Slide());
        // Previous on the first slide stays on it.
        tutorial.PreviousButton();
        Assert.Equal(0, Slide());
        tutorial.NextButton();
        Assert.Equal(1, Slide());
        tutorial.PreviousButton();
        Assert.Equal(0, Slide());
        // There are four slides, numbered 0 to 3. The skip button shows only after Next is pressed
        // on the last slide, which stays last.
        for (int i = 0; i < 3; i++) tutorial.NextButton();
        Assert.Equal(3, Slide());
        Assert.False(Find("SkipButton").activeSelf);
        tutorial.NextButton();
        Assert.Equal(3, Slide());
        Assert.True(Find("SkipButton").activeSelf);
        tutorial.SkipButtonPressed();
        Assert.False(Find("TutorialPanel").activeSelf);

        // After a reset, the auto-play advances by itself: it is on slide 1 by 2.6 s and reaches
        // slide 3 by 7.6 s.
        tutorial.ResetTuroial();
        tutorial.AnimateTutorial();
        Wait(2.6f);
        Assert.Equal(1, Slide());
        Wait(5f);
        Assert.Equal(3, Slide());
    }

    static int Slide()
    {
        List<Transform> slides = Find("Slides").transform.Cast<Transform>().ToList();
        // Single throws unless exactly one slide is active, so every call also checks that only
        // one is visible. The index follows child order.
        return slides.Where(slide => slide.gameObject.activeSelf).Select(slide => slides.IndexOf(slide)).Single();
    }
}
