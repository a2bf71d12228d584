/*
 * Keeps the player's progress (score, unlocked level and cosmetic unlock flags) in LocalGameData,
 * mirrors it as JSON in PlayerPrefs and uploads it as online user data. Start first registers
 * listeners through the base class, then signs in on each enabled platform, then loads the saved
 * JSON or seeds PlayerPrefs with the current values. Event listeners drive the sync. A new user
 * gets the local data uploaded. An existing user triggers a fetch of custom data and the
 * leaderboard. The fetched JSON is merged into the local data by UpdateData, then saved back, and
 * the score stat is updated.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class PlayFabManager : BroadcasterAndRecieverSingletonPersistent<PlayFabManager>
{
    /// <summary>
    /// Each flag enables one sign-in call in Start. More than one can be set, and the enabled ones
    /// run in the order Editor, Android, iOS.
    /// </summary>
    [Header("Platform Checks")]
    public bool Ios;
    [Header("Platform Checks")]
    public bool Android;
    [Header("Platform Checks")]
    public bool Editor;
    /// <summary>
    /// Live progress record. Start overwrites its fields from PlayerPrefs when a saved copy exists,
    /// and UpdateData merges remote values into it.
    /// </summary>
    public GameData LocalGameData;
    protected override void Start()
    {
        // Subscribing first means the listeners are in place before any of the sign-in calls
        // below.
        base.Start();

        if (Editor)
        {
            OnlineServices.LoginInEditor();
        }
        if (Android)
        {
            OnlineServices.SignInWithGooglePlayServices();
        }
        if (Ios)
        {
            // iOS sign-in is skipped when the online services already report a login.
            if (!OnlineServices.IsLogin)
            {
                OnlineServices.SignInWithGameCenter();
            }
        }
        try
        {
            // The PlayerPrefs key is the enum member's name, which is the same key SendGameData
            // writes and uploads under.
            if (PlayerPrefs.HasKey(PlayFabStats.Gamedata.ToString()))
            {

                // Fields are copied one by one instead of replacing the object, so LocalGameData
                // keeps the same reference. A GameData field not listed here is not restored.
                var Data = JsonConvert.DeserializeObject<GameData>(PlayerPrefs.GetString(PlayFabStats.Gamedata.ToString()));
                LocalGameData.TotalScore = Data.TotalScore;
                LocalGameData.IsMaskUnloacked = Data.IsMaskUnloacked;
                LocalGameData.IsCrackedMaskUnloacked = Data.IsCrackedMaskUnloacked;
                LocalGameData.IsCatMaskUnloacked = Data.IsCatMaskUnloacked;
                LocalGameData.IsMoustachUnloacked = Data.IsMoustachUnloacked;
                LocalGameData.IsClownUnloacked = Data.IsClownUnloacked;
                LocalGameData.IsUncleMaskUnlocked = Data.IsUncleMaskUnlocked;
                LocalGameData.IsUncleWhistleMaskUnlocked = Data.IsUncleWhistleMaskUnlocked;
                LocalGameData.IsElephantMaskUnlocked = Data.IsElephantMaskUnlocked;
                LocalGameData.IsPartyUnloacked = Data.IsPartyUnloacked;
                LocalGameData.IsBullSkullUnlocked = Data.IsBullSkullUnlocked;

                LocalGameData.LevelUnlocked = Data.LevelUnlocked;


            }
            else
            {
                // With no saved copy yet, the current values are stored so the key exists on later
                // launches.
                var JsonData = JsonConvert.SerializeObject(LocalGameData);
                PlayerPrefs.SetString(PlayFabStats.Gamedata.ToString(), JsonData);
            }

        }
        catch (Exception ex)
        {
            // Deserialization or copy failures are only logged. Fields copied before the failure
            // keep their new values, and the rest keep their prior ones.
            Debug.Log("Error Message is " + ex.Message);
        }
    }
    /// <summary>
    /// Static, so other code can save progress without a reference. It writes LocalGameData as JSON
    /// to PlayerPrefs, then uploads the same string under the same key. Any exception is caught and
    /// ignored, so the caller gets no result either way.
    /// </summary>
    public static void SendGameData( )
    {
        try
        {
            var JsonData = JsonConvert.SerializeObject(Instance.LocalGameData);
            PlayerPrefs.SetString(PlayFabStats.Gamedata.ToString(), JsonData);
            OnlineServicesManager.Instance.SaveUserCustomData(PlayFabStats.Gamedata.ToString(), JsonData);
        }
        catch (Exception)
        {
        }
    }
    protected override void SubscribeToEvents()
    {      
        base.SubscribeToEvents();
        // wait until new user is creted and send data
        EventSys.OnNewUserCreatedEvent.AddListener(() =>
        {
            SendGameData();
            OnlineServices.UpdatePlayerStat(PlayFabStats.Scores.ToString(), LocalGameData.TotalScore); // update scores stat
        });
        EventSys.OnLoginFailedEvent.AddListener(() =>
        {
          
        });
        // For a returning user, stored custom data and the score leaderboard are requested. Their
        // results arrive through the events registered below.
        EventSys.OnUserAlreadyExistEvent.AddListener(() =>
        {
            try
            {
                OnlineServices.GetUserCustomData(PlayFabStats.Gamedata.ToString());
                OnlineServices.GetLeaderboard(PlayFabStats.Scores.ToString());
                
            }
            catch (Exception)
            {

            }
           
        });

        // Wait until UserCustomData is recived
        EventSys.OnGetUserCustomDataRecievingSuccesEvent.AddListener((string data) =>
        {
            // Null data is ignored. Non-null JSON is merged into local progress by UpdateData.
            if(data != null)
            {
                UpdateData(data);
            }
         
        });

        // if UserCustomData recieveing is Failed
        EventSys.OnUserCustomDataRecievingFailedEvent.AddListener(() =>
        {
            Debug.Log("OnUserCustomDataRecievingFailedEvent");
        });

        // Watting for user custom data empty
        EventSys.OnUserCustomDataEmptyEvent.AddListener(() =>
        {
            // A remote record exists but is empty, so the local progress is uploaded to fill it.
            Debug.Log("OnUserCustomDataEmptyEvent");
            // send new data

            SendGameData();
         
        });

        // Wait until custom data send successfuly
        EventSys.OnUserCustomDataSendSuccesEvent.AddListener(() =>
        {
            Debug.Log("OnUserCustomDataSendSuccesEvent...");
        });

        // These leaderboard listeners only log. The player list passed to OnLeaderboardReadyEvent
        // is not used here.
        EventSys.OnLeaderboardReadyToShow.AddListener(() =>
        {         
            Debug.Log("OnLeaderboardReadyToShow...");        
        });

        EventSys.OnLeaderboardFailedToLoadEvent.AddListener(() =>
        {
            Debug.Log("OnLeaderboardFailedToLoadEvent...");            
        });

        EventSys.OnLeaderboardEmptyEvent.AddListener(() =>
        {
            Debug.Log("OnLeaderboardEmptyEvent...");                    
        });

        EventManager.Instance.OnLeaderboardReadyEvent.AddListener((string stat, List<PlayerData> players) =>
        {
            Debug.Log("OnLeaderboardReadyEvent...");
        });

    }
    /// <summary>
    /// Merges remote progress into local progress. Score and level take the higher of the two
    /// values, and unlock flags only turn on, never off, so neither side loses progress. Example:
    /// local score 120, level 3, mask locked; remote score 90, level 5, mask unlocked; the result
    /// is score 120, level 5, mask unlocked.
    /// </summary>
    public void UpdateData(string json)
    {          
         try
         {     
             var Data = JsonConvert.DeserializeObject<GameData>(json);

             if(Data.TotalScore > LocalGameData.TotalScore)
             {
                  LocalGameData.TotalScore = Data.TotalScore;
             }    
             if(Data.IsMaskUnloacked)
             {
                 LocalGameData.IsMaskUnloacked = Data.IsMaskUnloacked;                                              
             }         
             if(Data.IsCrackedMaskUnloacked)
             {
                  LocalGameData.IsCrackedMaskUnloacked = Data.IsCrackedMaskUnloacked;
             }         
             if(Data.IsCatMaskUnloacked)
             {
                 LocalGameData.IsCatMaskUnloacked = Data.IsCatMaskUnloacked;
             }           
             if(Data.IsMoustachUnloacked)
             {
                LocalGameData.IsMoustachUnloacked = Data.IsMoustachUnloacked;
             }          
             if(Data.IsClownUnloacked)
             {
                 LocalGameData.IsClownUnloacked = Data.IsClownUnloacked;
             }        
             if(Data.IsUncleMaskUnlocked)
             {
                LocalGameData.IsUncleMaskUnlocked = Data.IsUncleMaskUnlocked;
             }       
             if(Data.IsUncleWhistleMaskUnlocked)
             {
                 LocalGameData.IsUncleWhistleMaskUnlocked = Data.IsUncleWhistleMaskUnlocked;
             }
            if(Data.IsElephantMaskUnlocked)
            {
                LocalGameData.IsElephantMaskUnlocked = Data.IsElephantMaskUnlocked;
            }            
            if(Data.IsPartyUnloacked)
            {
                LocalGameData.IsPartyUnloacked = Data.IsPartyUnloacked;
            }            
            if(Data.IsBullSkullUnlocked)
            {
                 LocalGameData.IsBullSkullUnlocked = Data.IsBullSkullUnlocked;
            }        
            if(Data.LevelUnlocked > LocalGameData.LevelUnlocked)
            {
                 LocalGameData.LevelUnlocked = Data.LevelUnlocked;
            }
             
         // The merged result is saved and uploaded again, so the remote copy gains any local-only
         // progress, and the score stat gets the merged total. Unparseable JSON skips all of this
         // without any message.
         SendGameData();
         OnlineServices.UpdatePlayerStat(PlayFabStats.Scores.ToString(), LocalGameData.TotalScore); // update scores stat


         }
         catch (Exception)
         {   
         }       
    }
}
