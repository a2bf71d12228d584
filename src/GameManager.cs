/*
 * Runs one fruit-shooting round: it shows the chosen mask, keeps one fruit on screen at a time,
 * and reacts to events raised on EventManager. A target hit adds to both the persistent TotalScore
 * and the round's PointsCounter, plays hit feedback, may raise a level-up, unlocks masks at score
 * thresholds and sends the saved data. WaitHit clears Fruit, and that is what lets the
 * OnRestartTurn handler pick a new random fruit, drawn only from indices 0 to GameLevel. Awake
 * sets Instance and Start registers every listener, so any event raised before Start is not
 * handled here.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last GameManager to wake replaces any earlier one.
    /// </summary>
    public static GameManager Instance;

    [HideInInspector]
    public GameObject SelectedMaskGameObject;
    
    public GameObject[] Fruits;

    /// <summary>
    /// Remaining tries. CheckGameOver reads this value to hide life images and ends the game at
    /// zero or below.
    /// </summary>
    [Header("Set Total Tries ")]
    public int Tries;

    /// <summary>
    /// CheckGameOver indexes entries 0 to 2, so at least three images are needed.
    /// </summary>
    public GameObject[] TriesImges;

    [HideInInspector]
    public int PointsCounter;

    [Header("Points Counter")]
    public Text Points;

    public Camera ArCamera;
    public Camera PointerCamera;

    
    [Header("Set Level UP Max Value")]
    public int Level;
    private int levelCounter;

    public Renderer QuadRenderer;

    [HideInInspector]
    public GameObject Fruit;

    public GameObject Mask;
    public GameObject CrackedMask;
    public GameObject CatMask;
    public GameObject Clown;
    public GameObject Moustach;
    public GameObject UncleMask;
    public GameObject UncleWhistleMask;
    public GameObject ElephantMask;
    public GameObject PartyMask;
    public GameObject BullSkullMask;

    //Level Manage
    private int GameLevel = 0;
    public GameObject LevelUpGameObject;

    public Sprite UncleSprite;
    public Sprite UncleWhistleSprite;
    public Sprite PartySprite;
    public Sprite ElepahantSprite;
    public Sprite SkullSprite;
    public Sprite KistuneSprite;
    public Sprite CrackedSprite;
    public Sprite ClownSprite;
    public Sprite CatmanSprite;
    public Sprite MoustacheSprite;

    public Sprite[] FruitsSprite;

    /// <summary>
    /// Filled in Start so the mask-hiding handlers can turn every mask off in one loop.
    /// </summary>
    List<GameObject> MaskList = new List<GameObject>();

    public GameObject AchievementPanel;
    /// <summary>
    /// Holds the pending WaitHide so ShowAchievement can cancel it before starting a new one.
    /// </summary>
    Coroutine hideCoroutine;

    /// <summary>
    /// Copies the AR camera's field of view to the pointer camera once, half a second after Start,
    /// so the two cameras match. Later changes to the AR camera are not followed.
    /// </summary>
    IEnumerator WaitSetCamera()
    {
        yield return new WaitForSeconds(0.5f);
        PointerCamera.fieldOfView = ArCamera.fieldOfView;
    }

    void Awake()
    {
        Instance = this;
        // In online mode the quad shows the player's profile picture.
        if (Singletone.GameMode == GameMode.Online)
            QuadRenderer.material.mainTexture = Singletone.ProfilePic;

        // GameLevel resumes from the saved level, so a returning player already draws from more
        // fruits.
        GameLevel = PlayFabManager.Instance.LocalGameData.LevelUnlocked;

    }
    void Start()
    {
        MaskList.Add(Mask);
        MaskList.Add(CrackedMask);
        MaskList.Add(CatMask);
        MaskList.Add(Clown);
        MaskList.Add(Moustach);
        MaskList.Add(UncleMask);
        MaskList.Add(UncleWhistleMask);
        MaskList.Add(ElephantMask);
        MaskList.Add(PartyMask);
        MaskList.Add(BullSkullMask);

        // Hides every mask first, so after ShowMask runs only the selected one is visible.
        foreach (GameObject Item in MaskList)
        {
            Item.SetActive(false);
        }


        ShowMask();

        AudioManager.Instance.PlaySingleBg(AudioManager.Instance.GameplayAudioClip, 0.1f);

        StartCoroutine(WaitSetCamera());

        foreach(GameObject TriesImage in TriesImges)
        {
            TriesImage.SetActive(true);
        }

        PointsCounter = 0;
        Points.text = PointsCounter.ToString();

        // The first turn always uses fruit 0 rather than a random pick.
        Fruit = Fruits[0];
        Fruit.SetActive(true);

        EventManager.Instance.OnTargetHit.AddListener(() => {

            // TotalScore persists across rounds and drives the mask unlocks. PointsCounter counts
            // only this round and drives level-ups.
            PlayFabManager.Instance.LocalGameData.TotalScore = PlayFabManager.Instance.LocalGameData.TotalScore + 1;
            int score = PlayFabManager.Instance.LocalGameData.TotalScore;

            PointsCounter = PointsCounter + 1;
            HitFruit(true);

            // Level-ups stop once GameLevel reaches the last fruit's index, since SelectRandomFruit
            // draws from indices up to GameLevel.
            if (GameLevel < Fruits.Length - 1)
            {
                CheckLevelUp(PointsCounter);
            }

                // Masks Condition

                if (score >= 25 && !PlayFabManager.Instance.LocalGameData.IsCrackedMaskUnloacked)
                {
                    PlayFabManager.Instance.LocalGameData.IsCrackedMaskUnloacked = true;
                    ShowAchievement(CrackedSprite);
                }
                if (score >= 50 && !PlayFabManager.Instance.LocalGameData.IsMaskUnloacked)
                {
                    PlayFabManager.Instance.LocalGameData.IsMaskUnloacked = true;
                    ShowAchievement(KistuneSprite);
                }
                if (score >= 75 && !PlayFabManager.Instance.LocalGameData.IsMoustachUnloacked)
                {
                    PlayFabManager.Instance.LocalGameData.IsMoustachUnloacked = true;
                    ShowAchievement(MoustacheSprite);
                }
                if (score >= 100 && !PlayFabManager.Instance.LocalGameData.IsCatMaskUnloacked)
                {
                    PlayFabManager.Instance.LocalGameData.IsCatMaskUnloacked = true;
                    ShowAchievement(CatmanSprite);
                }
                if (score >= 125 && !PlayFabManager.Instance.LocalGameData.IsUncleMaskUnlocked)
                {
                    PlayFabManager.Instance.LocalGameData.IsUncleMaskUnlocked = true;
                    ShowAchievement(UncleSprite);
                }
                if (score >= 150 && !PlayFabManager.Instance.LocalGameData.IsElephantMaskUnlocked)
                {
                    PlayFabManager.Instance.LocalGameData.IsElephantMaskUnlocked = true;
                    ShowAchievement(ElepahantSprite);
                }
                if (score >= 175 && !PlayFabManager.Instance.LocalGameData.IsUncleWhistleMaskUnlocked)
                {
                    PlayFabManager.Instance.LocalGameData.IsUncleWhistleMaskUnlocked = true;
                    ShowAchievement(UncleWhistleSprite);
                }
                if (score >= 200 && !PlayFabManager.Instance.LocalGameData.IsPartyUnloacked)
                {
                    PlayFabManager.Instance.LocalGameData.IsPartyUnloacked = true;
                    ShowAchievement(PartySprite);
                }
                if (score >= 225 && !PlayFabManager.Instance.LocalGameData.IsBullSkullUnlocked)
                {
                    PlayFabManager.Instance.LocalGameData.IsBullSkullUnlocked = true;
                    ShowAchievement(SkullSprite);
                }

            // send values to server
                PlayFabManager.SendGameData();
        });


        EventManager.Instance.OnRestartTurn.AddListener(() => {
            // Waits two seconds, then spawns a new fruit only if the previous hit cleared Fruit.
            StartCoroutine(WaitSelectRandomFruit());
        });

        // Selecting or removing a mask hides all masks. Neither handler calls ShowMask again.
        EventManager.Instance.OnMaskSelected.AddListener(() => {

            foreach (GameObject Item in MaskList)
            {
                Item.SetActive(false);
            }

        });

        EventManager.Instance.OnRemoveMask.AddListener(() => {

            foreach (GameObject Item in MaskList)
            {
                Item.SetActive(false);
            }

        });

        EventManager.Instance.OnLevelUp.AddListener((level) => {

            // When raised by CheckLevelUp, level equals the already incremented GameLevel, so the
            // guard below and the sprite index agree. FruitsSprite needs an entry for each
            // reachable level.
            PlayFabManager.Instance.LocalGameData.LevelUnlocked = level;

            if (GameLevel <= FruitsSprite.Length - 1)
            {
                ShowAchievement(FruitsSprite[level]);

                LevelUpGameObject.SetActive(true);
                // Grows the banner to full size over one second and plays the level-up clip. After
                // one more second it hides the banner and resets its scale to zero, ready for the
                // next level-up.
                LevelUpGameObject.transform.DOScale(1.0f, 1f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    AudioManager.Instance.PlayOnShot(AudioManager.Instance.LevelUpClip);
                    LevelUpGameObject.transform.DOScale(1.2f, 0f).SetDelay(1f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        LevelUpGameObject.SetActive(false);
                        LevelUpGameObject.transform.localScale = Vector3.zero;
                    });
                });
            }



            // send values to server
            PlayFabManager.SendGameData();

        });

        // Game over saves the current level and pushes TotalScore as the Scores statistic.
        EventManager.Instance.OnGamerOver.AddListener(() => {

            // send values to server
            PlayFabManager.Instance.LocalGameData.LevelUnlocked = GameLevel;
            OnlineServicesManager.Instance.UpdatePlayerStat(PlayFabStats.Scores.ToString(), PlayFabManager.Instance.LocalGameData.TotalScore);
        });



    }

    IEnumerator WaitSelectRandomFruit()
    {
        yield return new WaitForSeconds(2f);

        // A null Fruit means the last fruit was hit. Otherwise the current fruit stays and nothing
        // new spawns.
        if (Fruit == null)
        {
            Fruit = SelectRandomFruit();
            if (Fruit != null)
            {
                Fruit.SetActive(true);
            }
        }
    }

    public void ShowMask()
    {
        // A value with no matching case leaves every mask hidden and SelectedMaskGameObject
        // unchanged.
        switch (Singletone.SelectedMask)
        {
            case Masks.Mask:
                Mask.SetActive(true);
                SelectedMaskGameObject = Mask;
                break;
            case Masks.CrackedMask:
                CrackedMask.SetActive(true);
                SelectedMaskGameObject = CrackedMask;
                break;
            case Masks.CatMask:
                CatMask.SetActive(true);
                SelectedMaskGameObject = CatMask;
                break;
            case Masks.Clown:
                Clown.SetActive(true);
                SelectedMaskGameObject = Clown;

                break;

            case Masks.Moustach:
                Moustach.SetActive(true);
                SelectedMaskGameObject = Moustach;

                break;
            case Masks.Uncle:
                UncleMask.SetActive(true);
                SelectedMaskGameObject = UncleMask;
                break;
            case Masks.UncleWhistle:
                UncleWhistleMask.SetActive(true);
                SelectedMaskGameObject = UncleWhistleMask;
                break;
            case Masks.Elephant:
                ElephantMask.SetActive(true);
                SelectedMaskGameObject = ElephantMask;
                break;
            case Masks.Party:
                PartyMask.SetActive(true);
                SelectedMaskGameObject = PartyMask;
                break;
            case Masks.BullSkull:
                BullSkullMask.SetActive(true);
                SelectedMaskGameObject = BullSkullMask;
                break;

        }
    }


GameObject SelectRandomFruit()
    {
        // Integer Random.Range excludes its upper bound, so indices run from 0 to GameLevel. For
        // example, GameLevel 2 gives Range(0, 3) and picks fruit 0, 1 or 2. At level 0 both
        // branches give 1, so only fruit 0 can appear.
        int LevelCheckMax = 1;
        if (GameLevel > 0)
        {
            LevelCheckMax = GameLevel + 1;
        }
        int Rand = Random.Range(0, LevelCheckMax);

        // Activates both the fruit and its first child.
        Fruits[Rand].SetActive(true);
        Fruits[Rand].transform.GetChild(0).gameObject.SetActive(true);

        return Fruits[Rand];
    }

    public void HitFruit(bool status) {
        StartCoroutine(WaitHit( status));
    }
    /// <summary>
    /// After 0.3 s it plays the fruit's particle and the hit sound, then clears Fruit, which lets
    /// WaitSelectRandomFruit spawn the next fruit. About 0.5 s later it plays one praise clip.
    /// </summary>
    IEnumerator WaitHit(bool  status)
    {
        yield return new WaitForSeconds (0.3f);
        if (Fruit != null)
        {
            Fruit fruit = Fruit.GetComponent<Fruit>();
            if (fruit != null)
            {
                fruit.ShowParticle();
            }

            AudioManager.Instance.PlayOnShot(AudioManager.Instance.HitFruitClip);

            Fruit = null;
        }
        yield return new WaitForSeconds(0.5f);
        // Range(0, 3) yields 0, 1 or 2, one value per clip, each equally likely.
        int Rand = Random.Range(0,3);

        if (Rand == 0)
        {
            AudioManager.Instance.PlayOnShot(AudioManager.Instance.GoodShotClip);
        }
        else if (Rand == 1)
        {
            AudioManager.Instance.PlayOnShot(AudioManager.Instance.AwesomeShotClip);

        }
        else if (Rand == 2)
        {
            AudioManager.Instance.PlayOnShot(AudioManager.Instance.ExcellentShotClip);
        }
    }

    /// <summary>
    /// Hides life images to match Tries: 2 hides index 2, 1 hides indices 1 and 2, and 0 hides all
    /// three. It then refreshes the score text and raises OnGamerOver at zero or below. Tries
    /// itself is not changed here.
    /// </summary>
    public void CheckGameOver()
    {
        if(Tries == 2)
        {
            TriesImges[2].SetActive(false);
        }
        else if (Tries == 1)
        {
            TriesImges[1].SetActive(false);
            TriesImges[2].SetActive(false);
        }
        else if (Tries == 0)
        {
            TriesImges[0].SetActive(false);
            TriesImges[1].SetActive(false);
            TriesImges[2].SetActive(false);
        }

        Points.text = PointsCounter.ToString();
        if (Tries <= 0)
        { 
            EventManager.Instance.OnGamerOver.Invoke();
        }
    }

    /// <summary>
    /// Levels up at multiples of 5 that are not multiples of 25: 5, 10, 15 and 20 qualify, 25 does
    /// not, and 30 does. GameLevel is incremented first, and the new value is passed to OnLevelUp.
    /// </summary>
    public void CheckLevelUp(int score)
    {
        if (score % 5 == 0 && score % 25 != 0)
        {
            EventManager.Instance.OnLevelUp.Invoke(GameLevel+=1);
        }
    }


    public void ShowAchievement(Sprite icon)
    {
        // Child 0 must hold an Image and child 1 a Text. The message is the same for every icon.
        AchievementPanel.transform.GetChild(0).GetComponent<Image>().sprite = icon;
        AchievementPanel.transform.GetChild(1).GetComponent<Text>().text = "New Achievement Unlocked";
        AchievementPanel.SetActive(true);
        // Each call restarts the five-second timer, so the latest achievement stays up for all of it.
        if (hideCoroutine != null) StopCoroutine(hideCoroutine);
        hideCoroutine = StartCoroutine(WaitHide());
    }

    IEnumerator WaitHide()
    {
        // Hides the panel five seconds after the most recent ShowAchievement call.
        yield return new WaitForSeconds(5);
        AchievementPanel.SetActive(false);
    }
}
