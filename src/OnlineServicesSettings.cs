/*
 * Asset holding the PlayFab title id used by the custom-ID and Game Center logins, and the Photon
 * app id for token requests.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "OnlineServicesSettings", menuName = "OnlineServicesPlugin/OnlineServicesSettingsAsset")]
public class OnlineServicesSettings : ScriptableObject
{
    [Header("Playfab Game Title Id")]
    [Tooltip("Get this title id from plafab game settng")]
    public string TitleId;

    [Header("Photon App Id")]
    [Tooltip("Get this  id from photon app ")]
    public string PhotonAppID;
}
