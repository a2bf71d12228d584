/// <summary>
/// The mask GameObjects are named after these members, so Inventory can parse them.
/// </summary>
public enum Masks
{
    None,
    Mask,
    CrackedMask,
    CatMask,
    Clown,
    Moustach,
    Uncle,
    UncleWhistle,
    Elephant,
    Party,
    BullSkull
}
