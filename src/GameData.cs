/*
 * Holds saved player progress as a ScriptableObject asset that the menu attribute lets designers
 * create: a running total score, a set of bool unlock flags, and an unlocked level number.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameData", menuName = "CustomGameData/GameDataAsset")]

public class GameData : ScriptableObject
{
    public int TotalScore;
    public bool IsClownUnloacked;
    public bool IsMaskUnloacked;
    public bool IsCrackedMaskUnloacked;
    public bool IsCatMaskUnloacked;
    public bool IsMoustachUnloacked;
    public bool IsUncleMaskUnlocked;
    public bool IsUncleWhistleMaskUnlocked;
    public bool IsElephantMaskUnlocked;
    public bool IsBullSkullUnlocked;
    public bool IsPartyUnloacked;
    public int LevelUnlocked;
}
