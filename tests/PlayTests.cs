/*
 * Tests for play in the game scene: scoring and losing tries, the power bar and its auto-shot,
 * level-ups, mask unlocks by total score, game over, pause, screenshots, the camera scene and
 * piece motion. Tests drive the InputController and the joystick axis through the shared helpers,
 * or raise EventManager events directly. They then advance engine time past each delay before
 * checking objects, printed sound and ad lines, and saved data.
 */
using System.Collections.Generic;
using System.Linq;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void ATurnScoresOnTheFruitAndLosesATryOnTheBodyOrTheBackdrop()
    {
        ToGame();
        GameManager game = GameManager.Instance;
        var input = Get<InputController>("InputController");
        input.OnPointerDown();
        Wait(0.1f);
        // Holding sets the slingshot animator's hold flag and plays the stretch sound at once, but
        // the pointer appears only after about 1.1 s.
        Assert.True(Get<Animator>("Slingshot").GetBool("hold"));
        Assert.Contains("[sound] SlingShotStretch", Printed);
        Assert.False(input.Pointer.gameObject.activeSelf);
        Wait(1f);
        Assert.True(input.Pointer.gameObject.activeSelf);
        TCKInput.SetAxis("Joystick", new Vector2(1f, 1f));
        Wait(1f);
        TCKInput.SetAxis("Joystick", Vector2.zero);
        input.OnPointerUpEvent();
        Wait(0.9f);
        // 0.9 s after release, the hit is counted in the points text and the total score. The
        // fruit's first child is hidden, a blast is spawned and one praise sound plays.
        Assert.Equal("1", game.Points.text);
        Assert.Equal(1, Progress.TotalScore);
        Assert.False(Find("Fruit1").transform.GetChild(0).gameObject.activeSelf);
        Assert.Contains(Engine.AllObjects, go => go.name == "Blast(Clone)");
        Assert.Contains(new[] { "GoodShot", "AwesomeShot", "ExcellentShot" }, praise => Printed.Contains("[sound] " + praise));
        Wait(2.3f);
        // 2.3 s later the fruit is shown again, ready for the next shot.
        Assert.True(game.Fruit.activeSelf && game.Fruit.transform.GetChild(0).gameObject.activeSelf);

        ShootAtBody();
        // A body hit lights an eye for less than 2 s and drops tries from 3 to 2, hiding the try
        // image at index 2.
        Assert.True(Find("LeftEye").activeSelf);
        Assert.Equal(2, game.Tries);
        Assert.False(game.TriesImges[2].activeSelf);
        Wait(2f);
        Assert.False(Find("LeftEye").activeSelf);

        // A release before the pointer shows aims at nothing, whatever the last shot met.
        input.OnPointerDown();
        Wait(0.5f);
        input.OnPointerUpEvent();
        Wait(1.2f);
        Assert.Equal(2, game.Tries);

        // A backdrop hit takes the next try: image 1 goes and image 0 stays, while the points stay
        // at 1.
        ShootAtBackdrop();
        Assert.Equal(1, game.Tries);
        Assert.False(game.TriesImges[1].activeSelf);
        Assert.True(game.TriesImges[0].activeSelf);
        Assert.Equal("1", game.Points.text);

        input.OnPointerDown();
        Wait(1.1f);
        TCKInput.SetAxis("Joystick", new Vector2(1f, 0f));
        Wait(3f);
        // Steering fully right for 3 s stops the pointer at x = 5 × width / height. For a 16:9
        // screen that is 5 × 16 / 9 ≈ 8.89, checked to two decimals.
        Assert.Equal(Screen.width * 5f / Screen.height, input.Pointer.position.x, 2);
    }

    [Fact]
    public void ThePowerBarBobsWarnsShootsWhenFullAndShortensWithLevels()
    {
        ToGame();
        var input = Get<InputController>("InputController");
        var runningOut = Count(EventManager.Instance.OnTimeRunningOut);
        var shots = Count(EventManager.Instance.OnShoot);
        // The resting height is sampled before the press, so the bob and the later return can be
        // measured against it.
        float rest = input.Slingshot.position.y;
        input.OnPointerDown();
        Wait(5.5f);
        Assert.NotEqual(rest, input.Slingshot.position.y);
        Assert.Equal(0, runningOut());
        // The running-out warning is raised once, somewhere between 5.5 s and 11.5 s of holding.
        Wait(6f);
        Assert.Equal(1, runningOut());
        // Without a release, the slingshot fires by itself between 20.5 s and 21.5 s after the
        // press. That shot has no aim and costs a try.
        Wait(9f);
        Assert.Equal(0, shots());
        Wait(1f);
        Assert.Equal(1, shots());
        Wait(1.5f);
        Assert.Equal(2, GameManager.Instance.Tries);

        // Six level-ups shorten the wait, so the auto-shot now comes between 10.5 s and 11.5 s.
        for (int i = 0; i < 6; i++) EventManager.Instance.OnLevelUp.Invoke(1);
        input.OnPointerDown();
        Wait(10.5f);
        Assert.Equal(1, shots());
        Wait(1f);
        Assert.Equal(2, shots());

        // Letting go mid-bob puts the slingshot back where it rests.
        Wait(1.5f);
        // Released 3.5 s into the hold, while the slingshot is still moving.
        input.OnPointerDown();
        Wait(3.5f);
        input.OnPointerUpEvent();
        Assert.Equal(rest, input.Slingshot.position.y, 3);
    }

    [Fact]
    public void EveryFifthPointButTheTwentyFifthLevelsUp()
    {
        ToGame();
        GameManager game = GameManager.Instance;
        var levels = new List<int>();
        EventManager.Instance.OnLevelUp.AddListener(levels.Add);
        // With 4 points already, the next hit is the fifth and raises level 1.
        game.PointsCounter = 4;
        ShootAtFruit();
        Assert.Equal(new[] { 1 }, levels);
        Assert.True(game.LevelUpGameObject.activeSelf);
        // The achievement icon shows the fruit sprite of the new level, and the unlocked level is
        // saved in the player prefs JSON.
        Assert.Same(game.FruitsSprite[1], Get<Image>("AchievementIcon").sprite);
        Assert.Contains("\"LevelUnlocked\":1", PlayerPrefs.GetString("Gamedata"));
        Wait(1.5f);
        Assert.False(game.LevelUpGameObject.activeSelf);
        // After 1.5 s the level-up panel is hidden and scaled back to 0.
        Assert.Equal(0f, game.LevelUpGameObject.transform.localScale.x);

        // Checking 10, 20, 25 and 30 directly adds only levels 2, 3 and 4, so 25 raises nothing.
        foreach (int points in new[] { 10, 20, 25, 30 }) game.CheckLevelUp(points);
        Assert.Equal(new[] { 1, 2, 3, 4 }, levels);

        // The last fruit's level is the last level: a fifth point after it levels up no more.
        game.PointsCounter = 34;
        ShootAtFruit();
        // The hit still counts, taking the points from 34 to 35, but no level is added.
        Assert.Equal(35, game.PointsCounter);
        Assert.Equal(4, levels.Count);
    }

    [Fact]
    public void TotalScoresOf25To225UnlockEachMaskOnce()
    {
        ToGame();
        GameManager game = GameManager.Instance;
        var icon = Get<Image>("AchievementIcon");
        // From 24, one hit reaches 25 and unlocks the cracked mask, showing its sprite and the
        // achievement panel.
        Progress.TotalScore = 24;
        ShootAtFruit();
        Assert.True(Progress.IsCrackedMaskUnloacked);
        Assert.True(game.AchievementPanel.activeSelf);
        Assert.Same(game.CrackedSprite, icon.sprite);
        Assert.Equal("New Achievement Unlocked", game.AchievementPanel.transform.GetChild(1).GetComponent<Text>().text);

        var unlocks = new[]
        {
            new { Score = 50, Flag = "IsMaskUnloacked", Sprite = game.KistuneSprite },
            new { Score = 75, Flag = "IsMoustachUnloacked", Sprite = game.MoustacheSprite },
            new { Score = 100, Flag = "IsCatMaskUnloacked", Sprite = game.CatmanSprite },
            new { Score = 125, Flag = "IsUncleMaskUnlocked", Sprite = game.UncleSprite },
            new { Score = 150, Flag = "IsElephantMaskUnlocked", Sprite = game.ElepahantSprite },
            new { Score = 175, Flag = "IsUncleWhistleMaskUnlocked", Sprite = game.UncleWhistleSprite },
            new { Score = 200, Flag = "IsPartyUnloacked", Sprite = game.PartySprite },
            new { Score = 225, Flag = "IsBullSkullUnlocked", Sprite = game.SkullSprite }
        };
        // For each threshold, one below leaves the flag false and the exact score sets it and
        // shows the sprite. One above shows no sprite, so each mask is announced only on reaching
        // its score. For example, 49 changes nothing, 50 unlocks the Kitsune mask, and 51 leaves
        // the icon null.
        foreach (var unlock in unlocks)
        {
            Hit(unlock.Score - 1, icon);
            // The flags are read by field name through reflection, so each row of the table can
            // name a different one.
            Assert.False((bool)typeof(GameData).GetField(unlock.Flag).GetValue(Progress));
            Hit(unlock.Score, icon);
            Assert.True((bool)typeof(GameData).GetField(unlock.Flag).GetValue(Progress));
            Assert.Same(unlock.Sprite, icon.sprite);
            Hit(unlock.Score + 1, icon);
            Assert.Null(icon.sprite);
        }
    }

    /// <summary>A point at the given total score, with the achievement icon cleared first.</summary>
    static void Hit(int totalScore, Image icon)
    {
        // The total is set one below the target, so the point from the hit brings it to
        // totalScore. The icon is cleared so that a sprite afterwards can only come from this hit.
        Progress.TotalScore = totalScore - 1;
        GameManager.Instance.PointsCounter = 1;
        icon.sprite = null;
        EventManager.Instance.OnTargetHit.Invoke();
    }

    [Fact]
    public void TheLastTryEndsTheGameOnce()
    {
        ToGame();
        var over = Count(EventManager.Instance.OnGamerOver);
        // Two hits and three misses: game over comes only with the third miss, so a game has three
        // tries.
        ShootAtFruit();
        ShootAtFruit();
        ShootAtBackdrop();
        ShootAtBackdrop();
        Assert.Equal(0, over());
        ShootAtBackdrop();
        Assert.Equal(1, over());
        Assert.Equal(2, (int)Cloud.Single()["Statistics"]["Scores"]);
        Wait(1.5f);
        Assert.True(Find("GameOverPanel").activeSelf);
        // 1.5 s after game over, the panel is shown and its box has slid to y = 0. The score text
        // and the interstitial follow by 1.2 s later.
        Assert.Equal(0f, Find("GameOverBox").transform.position.y, 3);
        Wait(1.2f);
        Assert.Equal("2", Get<Text>("GameOverScore").text);
        Assert.Contains("[ad] interstitial", Printed);

        var input = Get<InputController>("InputController");
        // Pressing and releasing after the game has ended does not raise game over a second time.
        input.OnPointerDown();
        input.OnPointerUpEvent();
        Wait(1f);
        Assert.Equal(1, over());
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndTheButtonsLeaveOrRestart()
    {
        ToGame();
        var ui = Get<UIManager>("UIManager");
        // Pause also shows an interstitial and freezes Time.time until ResumeEvent.
        ui.PauseEvent();
        Assert.Contains("[ad] interstitial", Printed);
        float time = Time.time;
        Wait(0.5f);
        Assert.Equal(time, Time.time);
        Assert.Equal(0f, ui.PasuePanel.position.x);
        ui.ResumeEvent();
        Wait(0.5f);
        Assert.True(Time.time > time);

        GameManager game = GameManager.Instance;
        ui.PauseEvent();
        // Restart from pause reloads the game scene with a new GameManager and sets the time scale
        // back to 1. GoHome does the same while leaving for the menu.
        ui.Restart();
        Wait(0.1f);
        Assert.NotSame(game, GameManager.Instance);
        Assert.Equal(1f, Time.timeScale);
        ui = Get<UIManager>("UIManager");
        ui.PauseEvent();
        ui.GoHome();
        Wait(0.1f);
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1f, Time.timeScale);
        UIEventManager.Instance.LoadMainMenu();
        Wait(1.2f);
        Get<UIManager>("UIManager").ExitToMainMenu();
        Wait(0.1f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void AScreenshotIsTakenWithoutTheHudAndHandedToSharing()
    {
        ToGame();
        var ui = Get<UIManager>("UIManager");
        ui.Capture();
        // Capture hides the HUD and the slingshot at once.
        Assert.False(ui.Hud.activeSelf);
        Assert.False(ui.Slingshot.activeSelf);
        Wait(0.1f);
        // A frame later, the screen-wide texture is on the picture, handed to GeneralSharing, and
        // the confirmation panel shows with the HUD back.
        var picture = (Texture2D)ui.Picture.material.mainTexture;
        Assert.Equal(Screen.width, picture.width);
        Assert.Same(picture, GeneralSharing.Instance.MyImage);
        Assert.True(ui.PictureConfirmationPanel.activeSelf);
        Assert.True(ui.Hud.activeSelf);
    }

    [Fact]
    public void TheSnapSceneShowsTheCameraAndCapturesAPhoto()
    {
        ToMenu();
        UIEventManager.Instance.LoadSnapScene();
        Wait(1.2f);
        // The snap scene starts the webcam feed. A capture copies one photo pixel per feed pixel,
        // and leaving the scene stops the feed.
        var feed = (WebCamTexture)Get<Renderer>("CameraFeed").material.mainTexture;
        Assert.True(feed.isPlaying);
        Get<TakePicture>("CameraFeed").Capture();
        Wait(0.05f);
        var photo = (Texture2D)Get<Renderer>("Photo").material.mainTexture;
        Assert.Equal(feed.width * feed.height, photo.GetPixels().Length);
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        Wait(0.05f);
        Assert.False(feed.isPlaying);
    }

    [Fact]
    public void ThePiecesSpinFlyBlastStopAndClearTheBoundaryFlag()
    {
        ToGame();
        Transform fruit = Find("Fruit1").transform;
        // The fruit spins 90° per second about y, checked to whole degrees.
        float angle = fruit.localEulerAngles.y;
        Wait(1f);
        Assert.Equal(angle + 90f, fruit.localEulerAngles.y, 0);

        // The stone is expected to come to rest within 0.5 of this point.
        Vector3 aim = new Vector3(4f, 2f, 20f);
        ShootAtFruit();
        GameObject stone = Find("Stone(Clone)");
        Assert.True((stone.transform.position - aim).magnitude < 0.5f);
        // Once stopped, the stone turns kinematic and its arrow stops rotating, keeping a non-zero
        // z angle.
        Assert.True(stone.GetComponent<Rigidbody>().isKinematic);
        Arrow bullet = stone.transform.GetChild(0).GetComponent<Arrow>();
        Assert.False(bullet.Rotate);
        Assert.NotEqual(0f, bullet.transform.localEulerAngles.z);

        GameObject blast = Find("Blast(Clone)");
        // Every blast piece is moving right after the hit, and the blast is gone by 4.5 s later.
        Assert.All(blast.transform.Cast<Transform>(), piece => Assert.NotEqual(0f, piece.GetComponent<Rigidbody>().velocity.magnitude));
        Wait(4.5f);
        Assert.True(blast == null);

        var side = Get<SideBoundary>("LeftBoundary");
        // A collider tagged Bow at the boundary keeps the flag set. Moving it away clears the
        // flag.
        side.IsBoundryTouched = true;
        var bow = new GameObject("Bow") { tag = "Bow" };
        bow.AddComponent<Collider>();
        bow.transform.position = side.transform.position;
        Wait(0.05f);
        Assert.True(side.IsBoundryTouched);
        bow.transform.position = Vector3.zero;
        Wait(0.05f);
        Assert.False(side.IsBoundryTouched);
    }
}
