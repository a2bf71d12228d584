/*
 * Game-scene UI. On game over it shows the result panel and counts the score up with a tween. It
 * handles pause, resume, restart and home buttons through Time.timeScale and scene loads. It also
 * captures a screenshot with gameplay overlays hidden, for a confirmation and sharing panel.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{

    public Text GameOverScoreText;
    public GameObject GameOverPanel;
    public Transform PasuePanel;
    public Transform GameOverTransform;

    public GameObject PictureConfirmationPanel;
    public RawImage Picture;
    public GameObject Hud,Slingshot,PointerGameObject;
    private void Start()
    {
        // Game over starts the delayed result sequence as a coroutine on this object.
        EventManager.Instance.OnGamerOver.AddListener(() =>
        {
            StartCoroutine(WaitGameover());
        });
    }

    IEnumerator WaitGameover()
    {
        int TempCounter = 0;
        GameOverScoreText.text = TempCounter.ToString();
        yield return new WaitForSeconds(2f);
        GameOverPanel.SetActive(true);
        // SetUpdate(true) runs the tween on unscaled time, so it still plays if timeScale is 0.
        GameOverTransform.DOMoveY(0f, 0.2f).SetEase(Ease.Linear).SetUpdate(true);
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.GameOverClip);
        // With a score of 0, StopAllCoroutines ends this coroutine at its next yield, so neither
        // the count-up nor the interstitial happens.
        if(GameManager.Instance.PointsCounter == 0)
        {
            StopAllCoroutines();
        }
        yield return new WaitForSeconds(1f);
        // The scale tween loops once per point, and each step plays a tick and raises the shown
        // number. For example, 5 points gives 5 steps ending at 5.
        GameOverScoreText.transform.DOScaleX(-1.1f, 0.1f).SetLoops(GameManager.Instance.PointsCounter).OnStepComplete(() => {
            AudioManager.Instance.PlayOnShot(AudioManager.Instance.ScoreupClip);
            TempCounter++;
            GameOverScoreText.text = TempCounter.ToString();         
        });

        // The interstitial is requested right after the count-up tween starts, not after it
        // finishes.
        TalvaZaMonetization.Instance.ShowInterstitial();
    }

    public void PlayclickSound()
    {
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.BtnClickClip);
    }
    public void CloseBtnSound()
    {
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.CloseClickClip);
    }
    public void CameraBtnSound()
    {
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.CameraClip);
    }


    /// <summary>
    /// Pausing freezes scaled time. The panel tween uses unscaled updates, so it still slides in.
    /// </summary>
    public void PauseEvent()
    {
        TalvaZaMonetization.Instance.ShowInterstitial();
        PasuePanel.DOMoveX(0f, 0.2f).SetEase(Ease.Linear).SetUpdate(true);
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Only restores timeScale. The pause panel is not moved back here.
    /// </summary>
    public void ResumeEvent()
    {
        Time.timeScale = 1f;
    }
    public void GoHome()
    {
        // timeScale is reset before loading because it persists across scene loads.
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }

    public void Restart()        
    {
        // Same reset as GoHome, so the reloaded game scene does not start frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Main");
    }
    public void Capture()
    {
        StartCoroutine(SaveScreenshot_ReadPixelsAsynch());
    }
    /// <summary>
    /// Hides the HUD, slingshot and pointer, then waits for end of frame so the rendered frame can
    /// be read. The whole screen is copied into an RGB texture that feeds both the preview image
    /// and GeneralSharing.
    /// </summary>
    IEnumerator SaveScreenshot_ReadPixelsAsynch()
    {
        Hud.SetActive(false);
        Slingshot.SetActive(false);
        PointerGameObject.SetActive(false);

        yield return new WaitForEndOfFrame();
        Texture2D screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenshot.Apply();
        yield return 0;
        Picture.material.mainTexture = screenshot;

        PictureConfirmationPanel.SetActive(true);
        GeneralSharing.Instance.MyImage= screenshot;
        // Only the HUD and slingshot are turned back on. The pointer stays hidden after a capture.
        Hud.SetActive(true);
        Slingshot.SetActive(true);
       
    }
    public void ExitToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

}
