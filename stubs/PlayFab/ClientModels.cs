// Stand-in for the PlayFab Unity SDK (PlayFab.ClientModels): the requests and results the scripts
// use.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    /// <summary>
    /// Five values only; the SDK's enum lists many more sign-in providers.
    /// </summary>
    public enum LoginIdentityProvider
    {
        Unknown,
        PlayFab,
        Custom,
        GameCenter,
        GooglePlay
    }

    public class LoginWithCustomIDRequest
    {
        public string TitleId;
        public bool? CreateAccount;
        public string CustomId;
    }

    public class LoginWithGoogleAccountRequest
    {
        public string TitleId;
        public bool? CreateAccount;
        public string ServerAuthCode;
    }

    public class LoginWithGameCenterRequest
    {
        public string TitleId;
        public bool? CreateAccount;
        public string PlayerId;
    }

    /// <summary>
    /// No session ticket here, unlike the SDK's LoginResult, which returns one along with the id.
    /// </summary>
    public class LoginResult
    {
        public string PlayFabId;
        public bool NewlyCreated;
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
        public uint? Version;
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    public class PlayerProfileViewConstraints
    {
        public bool ShowDisplayName;
        public bool ShowOrigination;
    }

    public class GetLeaderboardRequest
    {
        public string StatisticName;
        public int StartPosition;
        public int? MaxResultsCount;
        public PlayerProfileViewConstraints ProfileConstraints;
    }

    public class PlayerProfileModel
    {
        public string DisplayName;
        public LoginIdentityProvider? Origination;
    }

    public class PlayerLeaderboardEntry
    {
        public string PlayFabId;
        public int Position;
        public int StatValue;
        public PlayerProfileModel Profile;
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
    }

    public class UpdateUserDataResult
    {
    }

    public class GetUserDataRequest
    {
        public string PlayFabId;
        public List<string> Keys;
    }

    /// <summary>
    /// Only the value; the SDK's record also gives when it was last updated and its permission.
    /// </summary>
    public class UserDataRecord
    {
        public string Value;
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
    }

    public class GetPhotonAuthenticationTokenRequest
    {
        public string PhotonApplicationId;
    }

    public class GetPhotonAuthenticationTokenResult
    {
        public string PhotonCustomAuthenticationToken;
    }
}
