/*
 * Steps through tutorial slides, the children of TutorialSlides, showing one at a time. Counter
 * indexes the visible slide for the Next and Previous buttons, which stop at the ends and play a
 * click; Next on the last slide reveals SkipButton. AnimateTutorial separately auto-advances
 * through the first four slides, 2.5 s apart, by chaining Transition coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    
    private int childs;
    private int Counter;
    public GameObject SkipButton;
    public Transform TutorialSlides;
    void Start()
    {
        childs = TutorialSlides.childCount;
        ResetTuroial();

    }
    /// <summary>
    /// Shows the first slide and hides the rest, so TutorialSlides needs at least one child.
    /// </summary>
    public void ResetTuroial()
    {
        Counter = 0;
        TutorialSlides.GetChild(0).gameObject.SetActive(true);
        for (int i = 1; i < childs; i++)
        {
            TutorialSlides.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// With 4 slides Counter runs from 0 to 3; Next at 3 changes no slide and shows the skip button
    /// instead.
    /// </summary>
    public void NextButton()
    {
        if (Counter < childs - 1)
        {

            TutorialSlides.GetChild(Counter+1).gameObject.SetActive(true);
            TutorialSlides.GetChild(Counter).gameObject.SetActive(false);
            Counter++;
        }
        else if(Counter == childs-1)
        {
            SkipButton.SetActive(true);
        }
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.BtnClickClip);
    }

    public void PreviousButton()
    {
        if (Counter == 0)
        {
        }
        else
        {
            TutorialSlides.GetChild(Counter).gameObject.SetActive(false);
            TutorialSlides.GetChild(Counter - 1).gameObject.SetActive(true);
            Counter--;
        }
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.BtnClickClip);
    }

    /// <summary>
    /// autoPlaySlide is never reset, so the auto-play runs only once per instance.
    /// </summary>
    int autoPlaySlide = 0;

    public void AnimateTutorial()
    {
        // Up to three transitions run (0 to 1, 1 to 2, 2 to 3), so TutorialSlides needs at least
        // four children.
        if (autoPlaySlide <= 2)
        {
            StartCoroutine(Transition(TutorialSlides.GetChild(autoPlaySlide).gameObject, TutorialSlides.GetChild(autoPlaySlide + 1).gameObject));
        }

    }

    /// <summary>
    /// Hides the whole tutorial panel, the parent of the slides.
    /// </summary>
    public void SkipButtonPressed()
    {
        TutorialSlides.parent.gameObject.SetActive(false);
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.CloseClickClip);
    }

    /// <summary>
    /// Swaps the two slides after 2.5 s, then advances the auto-play index and asks AnimateTutorial
    /// for the next step, which ends the chain after the third swap.
    /// </summary>
    public IEnumerator Transition(GameObject currentSlide, GameObject nextSlide)
    {
        yield return new WaitForSeconds(2.5f);
        currentSlide.SetActive(false);
        nextSlide.SetActive(true);
        autoPlaySlide++;
        AnimateTutorial();

    }
}
