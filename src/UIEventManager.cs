/*
 * Drives the main menu screen. Awake hands the music and sound buttons to AudioManager. Start then
 * asks OnlineServicesManager for leaderboard data when logged in, starts looping tweens on the
 * logos and the light, and subscribes to EventManager so the leaderboard button turns interactable
 * only after a ready event. Click handlers play AudioManager clips, load scenes after a one-second
 * delay, open store or web pages, set Singletone.GameMode, and open or close the social, settings,
 * info and leaderboard groups with staggered coroutines or DOTween scale and fill tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using PlayFab;
using PlayFab.ClientModels;

public class UIEventManager : MonoBehaviour
{


    /// <summary>
    /// Set in Awake with no duplicate check, so each new instance overwrites the previous one.
    /// </summary>
    public static UIEventManager Instance;

    public Transform StoneLogo;
    public Transform Logo;

    /// <summary>
    /// True means the next click opens the group; each click flips the flag before starting the
    /// matching coroutine.
    /// </summary>
    bool _onetimeClickSocialMedia = true;
    bool _onetimeClickSettingButton = true;

    public Button MusicButton;
    public Button SoundButton;

    public Button LeaderBoardButton;
    public Button Socialmediabutton;
    public Button SettingButton;

    public GameObject[] SocialOptions;
    public GameObject[] SettingOptions;

    public Transform LightGameObject;

    /// <summary>
    /// Used as the x position the light swings around, not a y value.
    /// </summary>
    public float yCenter;
    /// <summary>
    /// Full width of the light's horizontal swing, in world units.
    /// </summary>
    public int hight = 10;

    public GameObject Panel_Leaderboard;


    //Info Panel
    public GameObject btnFacebook;
    public GameObject btnYoutube;
    public GameObject btnTwitter;
    public GameObject logo;
    public GameObject InfoContainer;
    public GameObject InfoPanel;

    private void Awake()
    {
        // Runs before any Start, so AudioManager has the button references before the menu reacts
        // to input; AudioManager.Instance must already exist here or this throws.
        Instance = this;

        AudioManager.Instance.MusicButton = MusicButton;
        AudioManager.Instance.SoundButton = SoundButton;
       
    }


    // Use this for initialization
    void Start ()
    {
        if (OnlineServicesManager.Instance.IsLogin)
        {
            // With no login no request is sent, so the button stays disabled by the next step
            // unless a leaderboard event arrives.
            OnlineServicesManager.Instance.GetLeaderboard(PlayFabStats.Scores.ToString());
        }
        
        LeaderBoardButton.interactable = false;

        // Pulses between scale 1 and 1.01 once per second, back and forth forever.
        Logo.DOScale(new Vector3(1.01f, 1.01f, 1.01f), 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

        // Incremental loops add another full turn every 0.2 s, so the stone spins continuously
        // instead of snapping back.
        StoneLogo.DORotate(new Vector3(0, 0, 360), 0.2f, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        // Keeps the device screen from dimming while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        AudioManager.Instance.PlaySingleBg(AudioManager.Instance.MenuAudioClip, 1);

        StartCoroutine(MoveSmooth());

        // A ready event enables the leaderboard button; both a load failure and an empty board
        // disable it through the same handler.
        EventManager.Instance.OnLeaderboardReadyToShow.AddListener(OnLeaderboardReady);
        EventManager.Instance.OnLeaderboardReadyEvent.AddListener((stat, players) => { });
        EventManager.Instance.OnLeaderboardFailedToLoadEvent.AddListener(OnLeaderboardError);
        EventManager.Instance.OnLeaderboardEmptyEvent.AddListener(OnLeaderboardError);
    }

    void OnLeaderboardReady()
    {
        LeaderBoardButton.interactable = true;
    }

    void OnLeaderboardError()
    {
        LeaderBoardButton.interactable = false;
    }

    public void LoadSnapScene()
    {
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.playBtnClip, 1.0f);
        StartCoroutine(LoadLevel("SnapScene"));
    }

    public void LoadMainMenu()
    {
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.playBtnClip, 1.0f);
        StartCoroutine(LoadLevel("Main"));
    }

    /// <summary>
    /// Waits one second before replacing the scene, so the click clip started by the caller plays
    /// in the meantime.
    /// </summary>
    IEnumerator LoadLevel(string Name)
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(Name);
    }

    public void SocialMediaButtonClickListener()
    {
        if (_onetimeClickSocialMedia)
        {
            _onetimeClickSocialMedia = false;
            StartCoroutine(CountDownSocialMediaOn());
        }
        else
        {
            _onetimeClickSocialMedia = true;
            StartCoroutine(CountDownSocialMediaOff());
        }
    }

    public void SettingBuittonButtonClickListener()
    {
        if (_onetimeClickSettingButton)
        {
            _onetimeClickSettingButton = false;
            StartCoroutine(CountDownSettingButtonOn());
        }
        else
        {
            _onetimeClickSettingButton = true;
            StartCoroutine(CountDownSettingButtonOff());
        }
    }

    IEnumerator CountDownSocialMediaOff()
    {
        // Disabling the button for the whole sequence stops a second click from starting an
        // overlapping coroutine and flipping the flag mid-animation.
        Socialmediabutton.GetComponent<Button>().enabled = false;
                
        // Options close in reverse order, last shown first hidden, each 0.05 s apart, mirroring
        // CountDownSocialMediaOn.
        for (int i = SocialOptions.Length-1; i >= 0; i--)
        {
            SocialOptions[i].gameObject.SetActive(false);
            yield return new WaitForSeconds(0.05f);
                    
        }

        Socialmediabutton.GetComponent<Button>().enabled = true;
    }

    IEnumerator CountDownSocialMediaOn()
    {
        Socialmediabutton.GetComponent<Button>().enabled = false;
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < SocialOptions.Length; i++)
        {
            SocialOptions[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.05f);
        }

        Socialmediabutton.GetComponent<Button>().enabled = true;
    }

    /// <summary>
    /// Shows the settings options first to last, 0.05 s apart. With three options the group is
    /// fully shown after about 0.2 s, counting the initial wait.
    /// </summary>
    IEnumerator CountDownSettingButtonOn()
    {
        SettingButton.GetComponent<Button>().enabled = false;
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < SettingOptions.Length; i++)
        {
            SettingOptions[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.05f);
        }

        SettingButton.GetComponent<Button>().enabled = true;
    }

    /// <summary>
    /// Unlike the social close, this waits 0.05 s before hiding the first option, still working
    /// from the last option to the first.
    /// </summary>
    public IEnumerator CountDownSettingButtonOff()
    {
        SettingButton.GetComponent<Button>().enabled = false;
        yield return new WaitForSeconds(0.05f);
        for (int i = SettingOptions.Length-1; i >= 0 ; i--)
        {
            SettingOptions[i].gameObject.SetActive(false);
            yield return new WaitForSeconds(0.05f);
        }

        SettingButton.GetComponent<Button>().enabled = true;
    }

    private IEnumerator MoveSmooth()
    {
        while (true)
        {

            // PingPong(Time.time * 50, hight) runs 0 to hight and back; subtracting hight/2
            // centres it. With hight 10 the light moves between yCenter - 5 and yCenter + 5, and
            // one sweep takes 0.2 s.
            LightGameObject.position = new Vector3(yCenter + Mathf.PingPong(Time.time * 50, hight) - (hight/2f), LightGameObject.position.y, LightGameObject.position.z);

            //end of action movent
            yield return new WaitForEndOfFrame();
        }
    }

    public void PlayclickSound()
    {
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.BtnClickClip, 1.0f);
    }

    public void CloseBtnSound()
    {
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.CloseClickClip, 1.0f);
    }


    public void SpecialBtnSound()
    {
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.SpecialBtnClip, 1.0f);
    }

    public void SoundEvent()
    {
        AudioManager.Instance.SoundToggling();

    }
    public void MusicEvent()
    {
        AudioManager.Instance.MusicToggling();
    }

   
    /// <summary>
    /// Opens the store page for the running platform; on any other platform, such as the editor,
    /// nothing happens.
    /// </summary>
    public void BtnLike_Click()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.slingshot.ar");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/us/app/example-app/id0000000000?ls=1&mt=8");
        }
    }

    public void BtnMoreGame_Click()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/us/developer/example-studio/id0000000000?mt=8");
        }
    }

    public void BtnInfo_Click()
    {
        // The container starts enlarged and shrinks to 1 over 0.3 s. The fills are reset to 0
        // first so the icons wipe in only after the scale tween completes.
        InfoContainer.transform.localScale = new Vector3(1.234142f, 1.234142f, 1.234142f);
        btnFacebook.GetComponent<Image>().fillAmount = 0;
        btnYoutube.GetComponent<Image>().fillAmount = 0;
        btnTwitter.GetComponent<Image>().fillAmount = 0;
        logo.GetComponent<Image>().fillAmount = 0;
        InfoContainer.transform.DOScale(1f, 0.3f).OnComplete(() =>
        {
            btnFacebook.GetComponent<Image>().DOFillAmount(1, 0.3f);
            btnYoutube.GetComponent<Image>().DOFillAmount(1, 0.3f);
            btnTwitter.GetComponent<Image>().DOFillAmount(1, 0.3f);
            logo.GetComponent<Image>().DOFillAmount(1, 0.3f);
        });
    }

    public void BtnCross_Click()
    {
        // Shrinks to 0.8, then empties all four fills together. The panel is deactivated only when
        // the logo fill ends, which is when the others end because all four share the same
        // duration.
        InfoContainer.transform.DOScale(0.8f, 0.3f).OnComplete(() => {
            btnFacebook.GetComponent<Image>().DOFillAmount(0, 0.3f);
            btnYoutube.GetComponent<Image>().DOFillAmount(0, 0.3f);
            btnTwitter.GetComponent<Image>().DOFillAmount(0, 0.3f);
            logo.GetComponent<Image>().DOFillAmount(0, 0.3f).OnComplete(() => {
                InfoPanel.SetActive(false);
            });
        });
    }

    public void BtnTutorial_Click()
    {

    }

    public void TalvaZa()
    {
        Application.OpenURL("http://www.studio.example");
    }
    
    public void ShowLeaderBoard()
    {
        // Starts at half size; OutBack overshoots slightly past 1 before settling.
        Panel_Leaderboard.transform.localScale = new Vector3(.5f, .5f, .5f);
        Panel_Leaderboard.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
    }

    public void HideLeaderBoard()
    {
        // InBack pulls back before shrinking; the panel is deactivated only after the tween
        // completes, so it stays visible while it shrinks.
        Panel_Leaderboard.transform.DOScale(.5f, 0.3f).SetEase(Ease.InBack).OnComplete(()=> {
            Panel_Leaderboard.SetActive(false);
        });
    }

    public void SelectLiveMode()
    {
        // Only records the chosen mode in Singletone.GameMode; no scene is loaded here.
        Singletone.GameMode = GameMode.LiveMode;
    }

    public void SelectCaptureMode()
    {
        Singletone.GameMode = GameMode.SnapMode;
    }

    public void Quit()
    {
        Application.Quit();
    }
}
