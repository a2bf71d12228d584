/*
 * Runs the mask inventory panel. Start gathers the mask objects and their buttons into lists and
 * hides every mask. SelectMask records the browsed mask in Singletone.Mask, swaps the shown mask,
 * and shows whether it is unlocked from PlayFabManager's local game data. The swap is a slide in
 * MainMenu and a plain switch in the Main scene. UseMask then copies the choice to
 * Singletone.SelectedMask, which InputController reads, and RemoveMask clears it. While a swap
 * runs the mask buttons are disabled, and they come back when the tween ends or the status is set.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class Inventory : MonoBehaviour
{
    public static Inventory Instance;
    public GameObject Mask;
    public GameObject CrackedMask;
    public GameObject CatMask;
    public GameObject Clown;
    public GameObject Moustach;
    public GameObject UncleMask;
    public GameObject UncleWhistleMask;
    public GameObject PartyMask;
    public GameObject ElephantMask;
    public GameObject BullSkullMask;

    public Button UseIT;

    public Text Name;
    public Text Status;

    public Button BtnClown;
    public Button BtnCrackedMask;
    public Button BtnMask;
    public Button BtnCatMask;
    public Button BtnMoustach;
    public Button BtnUncle;
    public Button BtnUncleWhistle;
    public Button BtnElephant;
    public Button BtnBullSkull;
    public Button BtnParty;

    /// <summary>
    /// Filled once in Start; every hide and button toggle goes through these lists, so a new mask
    /// or button must be added here as well.
    /// </summary>
    private List<GameObject> MasksList = new List<GameObject>();
    private List<Button> BtnList = new List<Button>();

    private void Start()
    {
        MasksList.Add(Mask);
        MasksList.Add(CrackedMask);
        MasksList.Add(CatMask);
        MasksList.Add(Clown);
        MasksList.Add(Moustach);
        MasksList.Add(UncleMask);
        MasksList.Add(UncleWhistleMask);
        MasksList.Add(ElephantMask);
        MasksList.Add(BullSkullMask);
        MasksList.Add(PartyMask);

        BtnList.Add(BtnBullSkull);
        BtnList.Add(BtnCatMask);
        BtnList.Add(BtnClown);
        BtnList.Add(BtnCrackedMask);
        BtnList.Add(BtnElephant);
        BtnList.Add(BtnMask);
        BtnList.Add(BtnMoustach);
        BtnList.Add(BtnParty);
        BtnList.Add(BtnUncle);
        BtnList.Add(BtnUncleWhistle);

        foreach (var mask in MasksList)
        {

            mask.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the last browsed mask (Singletone.Mask) with its name. With none browsed it falls back
    /// to the clown and reports it unlocked without checking saved data; the status text is set
    /// only in that fallback.
    /// </summary>
    public void ShowMAskPanel()
    {
        if (Singletone.Mask != Masks.None)
        {
            switch (Singletone.Mask)
            {
                case Masks.Mask:
                    Mask.SetActive(true);
                    AnimateMask(Mask);
                    Name.text = "KISTUNE";
                    break;
                case Masks.CrackedMask:
                    Name.text = "CRACKED";
                    CrackedMask.SetActive(true);
                    AnimateMask(CrackedMask);
                    break;
                case Masks.CatMask:
                    Name.text = "CAT MAN";
                    CatMask.SetActive(true);
                    AnimateMask(CatMask);
                    break;
                case Masks.Clown:
                    Name.text = "CLOWN";
                    Clown.SetActive(true);
                    AnimateMask(Clown);
                    break;
                case Masks.Moustach:
                    Name.text = "MOUSTACHE";
                    Moustach.SetActive(true);
                    AnimateMask(Moustach);
                    break;
                case Masks.Uncle:
                    Name.text = "Uncle";
                    UncleMask.SetActive(true);
                    AnimateMask(UncleMask);
                    break;
                case Masks.UncleWhistle:
                    Name.text = "Uncle Whistle";
                    UncleWhistleMask.SetActive(true);
                    AnimateMask(UncleWhistleMask);
                    break;
                case Masks.Elephant:
                    Name.text = "Elephant";
                    ElephantMask.SetActive(true);
                    AnimateMask(ElephantMask);
                    break;
                case Masks.BullSkull:
                    Name.text = "Bull Skull";
                    BullSkullMask.SetActive(true);
                    AnimateMask(BullSkullMask);
                    break;
                case Masks.Party:
                    Name.text = "Party";
                    PartyMask.SetActive(true);
                    AnimateMask(PartyMask);
                    break;

            }
        }
        else
        {
            Clown.SetActive(true);
            // The clown slides to a different local x in MainMenu than in other scenes; the other
            // cases go through AnimateMask instead.
            if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
            {
                Clown.transform.DOLocalMoveX(-4.09f, 0.3f);
            }
            else
            {
                Clown.transform.DOLocalMoveX(-1.5f, 0.3f);
            }

            Name.text = "Clown";
            Status.text = "Unlocked! You Can Use It";
        }

    }

    /// <summary>
    /// In MainMenu the mask slides in; elsewhere SetDefaultForMainScene scales it, and that tween
    /// is what re-enables the buttons.
    /// </summary>
    private void AnimateMask(GameObject mask)
    {
        if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
        {
            mask.transform.DOLocalMoveX(-4.09f, 0.3f);
        }
        else
        {
            SetDefaultForMainScene(mask);
        }
    }

    public void HideMaskPanel()
    {
        foreach (var mask in MasksList)
        {
            mask.SetActive(false);
        }
    }

    void BtnStatus(bool status)
    {
        foreach (var Btn in BtnList)
        {
            Btn.interactable = status;
        }
    }

    /// <summary>
    /// Takes the clicked mask object, whose name must spell a Masks member exactly, since
    /// Enum.Parse throws ArgumentException otherwise.
    /// </summary>
    public void SelectMask(GameObject mask)
    {
        // Buttons stay disabled until the swap finishes, which keeps a second click from starting
        // another swap.
        BtnStatus(false);

        Singletone.Mask = (Masks)Enum.Parse(typeof(Masks), mask.name);
        // Only in MainMenu: each active mask slides off to the left and is hidden, then the chosen
        // one slides in, and the buttons return when that slide-in completes.
        foreach (var m in MasksList)
        {

            if (m.activeSelf)
            {
                if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
                {
                    m.transform.DOLocalMoveX(-11.79f, 0.3f).OnComplete(() =>
                                                                       {
                                                                           m.SetActive(false);
                                                                           mask.SetActive(true);
                                                                           mask.transform.DOLocalMoveX(-3.66f, 0.3f).OnComplete(() => BtnStatus(true));
                                                                       });
                }

            }


        }

        // Each case pairs the mask with its unlock flag and the score shown as its unlock
        // requirement; the Clown's is 0.
        switch (Singletone.Mask)
        {
            case Masks.Mask:
                Name.text = "KISTUNE";
                SetStatus(PlayFabManager.Instance.LocalGameData.IsMaskUnloacked, 50, Mask);
                break;
            case Masks.CrackedMask:
                Name.text = "CRACKED";
                SetStatus(PlayFabManager.Instance.LocalGameData.IsCrackedMaskUnloacked, 25, CrackedMask);
                break;
            case Masks.CatMask:
                Name.text = "CAT MAN";
                SetStatus(PlayFabManager.Instance.LocalGameData.IsCatMaskUnloacked, 100, CatMask);
                break;
            case Masks.Clown:
                Name.text = "CLOWN";
                SetStatus(PlayFabManager.Instance.LocalGameData.IsClownUnloacked, 0, Clown);
                break;
            case Masks.Moustach:
                Name.text = "MOUSTACHE";
                SetStatus(PlayFabManager.Instance.LocalGameData.IsMoustachUnloacked, 75, Moustach);
                break;
            case Masks.Uncle:
                Name.text = "Uncle";
                SetStatus(PlayFabManager.Instance.LocalGameData.IsUncleMaskUnlocked, 125, UncleMask);
                break;
            case Masks.UncleWhistle:
                Name.text = "Uncle Whistle";
                SetStatus(PlayFabManager.Instance.LocalGameData.IsUncleWhistleMaskUnlocked, 175, UncleWhistleMask);
                break;
            case Masks.Elephant:
                Name.text = "Elephant";
                SetStatus(PlayFabManager.Instance.LocalGameData.IsElephantMaskUnlocked, 150, ElephantMask);
                break;
            case Masks.BullSkull:
                Name.text = "Bull Skull";
                SetStatus(PlayFabManager.Instance.LocalGameData.IsBullSkullUnlocked, 225, BullSkullMask);
                break;
            case Masks.Party:
                Name.text = "Party";
                SetStatus(PlayFabManager.Instance.LocalGameData.IsPartyUnloacked, 200, PartyMask);
                break;
        }
    }

    /// <summary>
    /// In the Main scene the swap is instant: all masks are hidden, the chosen one shown, and the
    /// buttons re-enabled here. In every scene the Use button follows the unlock flag, and a locked
    /// mask shows its score, e.g. CatMask gives "Locked! Make 100 Score To Unlock".
    /// </summary>
    private void SetStatus(bool status, int requiredscore, GameObject mask)
    {
        if (SceneManager.GetActiveScene().name == "Main")
        {
            foreach (var m in MasksList)
            {
                m.SetActive(false);
            }
            mask.SetActive(true);
            BtnStatus(true);
        }
        UseIT.interactable = status;
        if (status)
        {
            Status.text = "Unlocked! You Can Use IT.";
        }
        else
        {
            Status.text = "Locked! Make " + requiredscore + " Score To Unlock";
        }
    }

    /// <summary>
    /// Commits the browsed mask as the one in use and disables Use until the next selection sets it
    /// again.
    /// </summary>
    public void UseMask()
    {
        Singletone.SelectedMask = Singletone.Mask;
        UseIT.interactable = false;
        EventManager.Instance.OnMaskSelected.Invoke();
    }

    /// <summary>
    /// Scales the five named masks to fixed per-mask sizes over 0.3 s and re-enables the buttons
    /// when done; any other name gets no tween, so the buttons are left as they were.
    /// </summary>
    private void SetDefaultForMainScene(GameObject mask)
    {
        if (mask.name.Equals("Mask"))
        {
            mask.transform.DOScale(0.1370765f, 0.3f).OnComplete(() => BtnStatus(true));
        }
        else if (mask.name.Equals("Clown"))
        {
            mask.transform.DOScale(1.137398f, 0.3f).OnComplete(() => BtnStatus(true));
        }
        else if (mask.name.Equals("CrackedMask"))
        {
            mask.transform.DOScale(0.06872833f, 0.3f).OnComplete(() => BtnStatus(true));
        }
        else if (mask.name.Equals("CatMask"))
        {
            mask.transform.DOScale(0.182932f, 0.3f).OnComplete(() => BtnStatus(true));
        }
        else if (mask.name.Equals("Moustach"))
        {
            mask.transform.DOScale(0.2322653f, 0.3f).OnComplete(() => BtnStatus(true));
        }

    }

    /// <summary>
    /// Resets the worn mask to None, which makes InputController's SetEye use the Eyes array, and
    /// raises OnRemoveMask.
    /// </summary>
    public void RemoveMask()
    {
        Singletone.SelectedMask = Masks.None;
        EventManager.Instance.OnRemoveMask.Invoke();
    }
}
