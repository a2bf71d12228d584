/*
 * Signs the player in to PlayFab and wraps the PlayFab calls the game uses, reporting each outcome
 * through EventSys events. Awake sets up Google Play Games as the Social platform. Login then runs
 * through a device custom ID, through Google Play (Social authentication, a server auth code, then
 * a PlayFab Google login) or through Game Center (Social authentication, then a PlayFab Game
 * Center login). A successful login sets the flag that UpdatePlayerStat requires, and
 * GetLeaderboard turns PlayFab entries into PlayerData lists for listeners such as the leaderboard
 * view.
 */
using System.Collections.Generic;
using UnityEngine;

using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.SocialPlatforms;
using System;
using UnityEngine.Apple.ReplayKit;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class OnlineServicesManager : BroadcasterAndRecieverSingletonPersistent<OnlineServicesManager>
{
    private string _accessToken;
    private string _displayName;
    /// <summary>
    /// False while a leaderboard request is pending or after it failed or came back empty; true
    /// once a list has been delivered.
    /// </summary>
    private bool _isLeaderboardReady=false;
    public bool _isLogin=false;
    private string _photonAuth;
    /// <summary>
    /// Assigned from the login result in LoginInEditor and sent as the PlayFabId by
    /// GetUserCustomData.
    /// </summary>
    private string _playFabUserIdentifier;
    [Header("PlayFab Settings")]
    public OnlineServicesSettings OnlineServicesSettingsAsset;

    public string PhotonAuthCode { get { return _photonAuth; } }

    public bool IsLogin { get { return _isLogin; } }

    public bool IsLeaderboardReady { get { return _isLeaderboardReady; } }


    
    public string DisplayName { get { return _displayName;} }
    public override void Awake()
    {
        base.Awake();

        //here OAuth2 come in to play for login for the APi. Here it gets a refresh token but also issues an 
        //access token which is ued when authenticating with PlayFab and for syncing access between devices.

        var config = new PlayGamesClientConfiguration.Builder().AddOauthScope("email").AddOauthScope("profile").RequestIdToken().RequestServerAuthCode(false).Build();
        // The configuration asks for the email and profile scopes, an ID token and a server auth
        // code, and is applied before Activate makes Play Games the platform behind
        // Social.localUser.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();




    }

    public void LoginInEditor()
    {

        // Creates an account keyed on SystemInfo.deviceUniqueIdentifier if none exists, so the
        // same device comes back to the same PlayFab account.
        LoginWithCustomIDRequest request = new LoginWithCustomIDRequest()
        {
            TitleId = OnlineServicesSettingsAsset.TitleId,
            CreateAccount = true,
            CustomId = SystemInfo.deviceUniqueIdentifier
        };
        PlayFabClientAPI.LoginWithCustomID(request, result =>
        {
            _isLogin = true;

            _playFabUserIdentifier = result.PlayFabId;

            // Only a returning account has its display name set here; a new account is not renamed
            // by this path.
            if (result.NewlyCreated)
            {
                EventSys.OnNewUserCreatedEvent.Invoke();
            }
            else
            {
                EventSys.OnUserAlreadyExistEvent.Invoke();

                UpdatePlayerDisplayName("Jordan");
            }


        }, error =>
        {
            

            EventSys.OnLoginFailedEvent.Invoke();

        });

    }

    public void PhotonAuthentication()
    {
        GetPhotonAuthenticationTokenRequest request = new GetPhotonAuthenticationTokenRequest()
        {
            PhotonApplicationId = OnlineServicesSettingsAsset.PhotonAppID
        };

        PlayFabClientAPI.GetPhotonAuthenticationToken(request, result =>
        {
            // Kept for PhotonAuthCode. On failure the error is only logged and any earlier token
            // stays in place.
            _photonAuth = result.PhotonCustomAuthenticationToken;
            print("Photon authentication token received");
        }, error =>
        {
            Debug.Log(error.ErrorDetails);
        });
    }
    public void SignInWithGooglePlayServices()
    {

        //before logging to PlayFab we have to get an auth token, which is retrieved from PlayGamesPlatform.

        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("UNITYDEBUG..  Suceess");
                // PlayFab takes the server auth code from Play Games for the Google login; the
                // title id comes from PlayFabSettings.TitleId rather than from the settings asset.
                PlayGamesPlatform.Instance.GetAnotherServerAuthCode(true,(string authToken) =>
                {
                    Debug.Log("UNITYDEBUG..  Auth Token received");
                    Debug.Log("UNITYDEBUG..  playfab id" + PlayFabSettings.TitleId);

                    PlayFabClientAPI.LoginWithGoogleAccount(new LoginWithGoogleAccountRequest()
                    {
                        TitleId = PlayFabSettings.TitleId,
                        ServerAuthCode = authToken,
                        CreateAccount = true
                    }, successLoginResult =>
                    {
                        // Both new and returning accounts get the Social user name as display
                        // name, and it is also cached for DisplayName.
                        _isLogin = true;
                        if (successLoginResult.NewlyCreated)
                        {
                            Debug.Log("UNITYDEBUG..  New User Created");
                            EventSys.OnNewUserCreatedEvent.Invoke();
                        }
                        else
                        {
                            Debug.Log("UNITYDEBUG..  User exsist already");
                            EventSys.OnUserAlreadyExistEvent.Invoke();
                        }
                        _displayName = Social.localUser.userName;
                        UpdatePlayerDisplayName(Social.localUser.userName);

                        Debug.Log("UNITYDEBUG..  Login success");

                    }, errorResult =>
                    {
                        Debug.Log("Login Error");
                        _isLogin = false;
                        EventSys.OnLoginFailedEvent.Invoke();
                    });

                });
            }
            else
            {
                Debug.Log("UNITYDEBUG..  Login Failed");
                EventSys.OnLoginFailedEvent.Invoke();
            }
        });




    }

    public void UpdatePlayerStat(string nameOfStat, int value)
    {
        // When not signed in, the update is skipped and no event is raised, so callers get neither
        // success nor failure.
        if (IsLogin==true)
        {
            StatisticUpdate statUpdate = new StatisticUpdate()
            {
                Value = value,
                StatisticName = nameOfStat,
                Version = 0
            };

            List<StatisticUpdate> statUpdateList = new List<StatisticUpdate>() { statUpdate };
            UpdatePlayerStatisticsRequest updateStatListReq = new UpdatePlayerStatisticsRequest
            {
                Statistics = statUpdateList
            };

            PlayFabClientAPI.UpdatePlayerStatistics(updateStatListReq, result =>
            {
                EventSys.OnUpdateStatSucessEvent.Invoke();
            }, error =>
            {
                EventSys.OnUpdateStatFailedEvent.Invoke();
            });
        }
    }
    public void GetLeaderboard(string stat)
    {
        {
            // Cleared before the request, so IsLeaderboardReady is false until this call's list
            // has been delivered.
            _isLeaderboardReady=false;
            EventSys.OnLeaderboardCallEvent.Invoke();


            List<PlayerData> playersdata = new List<PlayerData>();
            // Asks for the first 100 ranks from position 0, with origination and display name in
            // each profile; these are the profile fields that PlayerData reads below.
            GetLeaderboardRequest request = new GetLeaderboardRequest()
            {
                MaxResultsCount=100,
                StatisticName = stat,
                StartPosition =0,
                ProfileConstraints = new PlayerProfileViewConstraints()
                {
                    ShowOrigination=true,
                    ShowDisplayName =true
                }

            };
            PlayFabClientAPI.GetLeaderboard(request, result =>
            {
           
                // A null leaderboard raises the empty event instead of a ready event, and the
                // ready flag stays false.
                if(result.Leaderboard==null)
                {
                    EventSys.OnLeaderboardEmptyEvent.Invoke();
                }
                else
                {
                    foreach (var entry in result.Leaderboard)
                    {
                        PlayerData playerData = new PlayerData();
                        // Profile is read directly, as the request asks for it through
                        // ProfileConstraints; a missing Origination reads as Unknown.
                        playerData.DisplayName = entry.Profile.DisplayName;
                        playerData.Position = entry.Position;
                        playerData.PlayerFabId = entry.PlayFabId;
                        playerData.Origination = entry.Profile.Origination.GetValueOrDefault();
                        playerData.Score = entry.StatValue;
                        playersdata.Add(playerData);
                
                    }
                    // The list is handed to listeners before the flag is set, so a listener that
                    // reads IsLeaderboardReady during the event still sees false.
                    EventSys.OnLeaderboardReadyEvent.Invoke(stat,playersdata);
                    _isLeaderboardReady = true;

                }
            }, error =>
            {

                Debug.Log(error.ErrorMessage);

                EventSys.OnLeaderboardFailedToLoadEvent.Invoke();
            });
        }
      
    }


    public void SaveUserCustomData(string key,string value)
    {
        // Sends a single key and value per call.
        UpdateUserDataRequest request = new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>()
            {
                {key,value}
            }

        };

        PlayFabClientAPI.UpdateUserData(request, result =>
        {
            EventSys.OnUserCustomDataSendSuccesEvent.Invoke();
        }, error =>
        {
            EventSys.OnUserCustomDataSendFailedEvent.Invoke();
        });
    }

    public void GetUserCustomData(string key)
    {
        GetUserDataRequest request = new GetUserDataRequest()
        {
            PlayFabId=_playFabUserIdentifier,
            Keys=null
        };

        PlayFabClientAPI.GetUserData(request, result =>
        {
            // If data exists but the key is missing, no event is raised at all, so callers get
            // neither success nor the empty event.
            if (result.Data == null || result.Data.Count==0)
            {
               
                EventSys.OnUserCustomDataEmptyEvent.Invoke();
            }
            else
            {
                foreach(var pair in result.Data)
                {
                    if(pair.Key==key)
                    {
                        string customdata = pair.Value.Value;
                        EventSys.OnGetUserCustomDataRecievingSuccesEvent.Invoke(customdata);
                        break;
                    }
                  
                }
            }

            
        }, error =>
        {
            EventSys.OnUserCustomDataRecievingFailedEvent.Invoke();
        });
    }

    public void SignInWithGameCenter()
    {
        Social.localUser.Authenticate(success => {
            // Goes on when authentication reports success or the local user is already
            // authenticated, and passes the Game Center player id to PlayFab.
            if (success || Social.localUser.authenticated)
            {
                LoginWithGameCenter(Social.localUser.id);

            }
            else
            {

                EventSys.OnLoginFailedEvent.Invoke();
            }
        });
    }
    private void LoginWithGameCenter(string id)
    {

        LoginWithGameCenterRequest request = new LoginWithGameCenterRequest()
        {
            TitleId = OnlineServicesSettingsAsset.TitleId,
            CreateAccount = true,
            PlayerId = id,

        };
        PlayFabClientAPI.LoginWithGameCenter(request, result =>
        {
            _isLogin = true;
            // As with the custom-ID login, only a returning account is renamed, here to the Social
            // user name.
            if (result.NewlyCreated)
            {
                EventSys.OnNewUserCreatedEvent.Invoke();
            }
            else
            {
                EventSys.OnUserAlreadyExistEvent.Invoke();
                UpdatePlayerDisplayName(Social.localUser.userName);
            }


        }, error =>
        {
            EventSys.OnLoginFailedEvent.Invoke();

        });
    }

    private void UpdatePlayerDisplayName(string name)
    {
        // A null name skips the request; both the success and the failure of the rename are
        // ignored.
        if(name != null)
        { 
        UpdateUserTitleDisplayNameRequest request = new UpdateUserTitleDisplayNameRequest()
        {
            DisplayName=name
        };

        PlayFabClientAPI.UpdateUserTitleDisplayName(request, result =>
        {
           

        }, error =>
        {
          

        });
      }

    }
}

/// <summary>
/// One leaderboard row as built by GetLeaderboard; LeaderboardManager may replace an empty
/// DisplayName with a generated one.
/// </summary>
public class PlayerData
{
    public string DisplayName;
    public string PlayerFabId;
    /// <summary>
    /// LeaderboardManager numbers its rows itself and does not read this.
    /// </summary>
    public int Position;
    public int Score;
    public LoginIdentityProvider Origination;
}
