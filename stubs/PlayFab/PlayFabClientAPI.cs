// Stand-in for the PlayFab Unity SDK (PlayFab): the client calls the scripts make. Each call is
// answered by the stand-in game server (PlayFabServer) on a later frame, never inside the call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId;
    }

    /// <summary>
    /// Only the message and details; the SDK's error also carries an error code and the HTTP
    /// status.
    /// </summary>
    public class PlayFabError
    {
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;
    }

    public static class PlayFabClientAPI
    {
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Call(request.TitleId, false, server => server.Login(LoginIdentityProvider.Custom, request.CustomId, request.CreateAccount == true), resultCallback, errorCallback);
        }

        public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // The auth code itself becomes the account key, so a different code signs in to, or
            // creates, a different account; the service instead exchanges the code for the Google
            // account behind it.
            PlayFabServer.Call(request.TitleId, false, server => server.Login(LoginIdentityProvider.GooglePlay, request.ServerAuthCode, request.CreateAccount == true), resultCallback, errorCallback);
        }

        public static void LoginWithGameCenter(LoginWithGameCenterRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Call(request.TitleId, false, server => server.Login(LoginIdentityProvider.GameCenter, request.PlayerId, request.CreateAccount == true), resultCallback, errorCallback);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Call(null, true, server =>
            {
                // Only an empty name is refused here; the service also rejects names shorter than
                // 3 or longer than 25 characters, and names another player already uses.
                if (string.IsNullOrEmpty(request.DisplayName)) throw new ArgumentException("DisplayName is required");
                server.Player.DisplayName = request.DisplayName;
                return new UpdateUserTitleDisplayNameResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>Each value replaces the player's last one.</summary>
        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Call(null, true, server =>
            {
                // The service may keep the highest value or add the values up, depending on how
                // the statistic's aggregation is set; no such setting exists in this stub.
                foreach (StatisticUpdate update in request.Statistics) server.Player.Statistics[update.StatisticName] = update.Value;
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>The players that have the statistic, highest first; positions count from 0.</summary>
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Call(null, true, server =>
            {
                PlayerProfileViewConstraints show = request.ProfileConstraints ?? new PlayerProfileViewConstraints();
                var entries = server.Accounts.Where(a => a.Statistics.ContainsKey(request.StatisticName))
                    .OrderByDescending(a => a.Statistics[request.StatisticName])
                    .Skip(request.StartPosition).Take(request.MaxResultsCount ?? 10)
                    .Select((a, i) => new PlayerLeaderboardEntry
                    {
                        PlayFabId = a.PlayFabId,
                        Position = request.StartPosition + i,
                        StatValue = a.Statistics[request.StatisticName],
                        Profile = new PlayerProfileModel
                        {
                            DisplayName = show.ShowDisplayName ? a.DisplayName : null,
                            Origination = show.ShowOrigination ? a.Origination : (LoginIdentityProvider?)null
                        }
                    });
                return new GetLeaderboardResult { Leaderboard = entries.ToList() };
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Call(null, true, server =>
            {
                foreach (var pair in request.Data) server.Player.Data[pair.Key] = pair.Value;
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>The data of the given player (the signed-in one by default), all keys when Keys is null.</summary>
        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Call(null, true, server =>
            {
                PlayFabServer.Account account = request.PlayFabId == null ? server.Player : server.Accounts.FirstOrDefault(a => a.PlayFabId == request.PlayFabId);
                if (account == null) throw new ArgumentException("Account not found");
                return new GetUserDataResult
                {
                    Data = account.Data.Where(pair => request.Keys == null || request.Keys.Contains(pair.Key))
                        .ToDictionary(pair => pair.Key, pair => new UserDataRecord { Value = pair.Value })
                };
            }, resultCallback, errorCallback);
        }

        public static void GetPhotonAuthenticationToken(GetPhotonAuthenticationTokenRequest request, Action<GetPhotonAuthenticationTokenResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Call(null, true, server =>
            {
                if (string.IsNullOrEmpty(request.PhotonApplicationId)) throw new ArgumentException("PhotonApplicationId is required");
                byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(server.Player.PlayFabId + "/" + request.PhotonApplicationId));
                return new GetPhotonAuthenticationTokenResult { PhotonCustomAuthenticationToken = BitConverter.ToString(hash, 0, 16).Replace("-", "") };
            }, resultCallback, errorCallback);
        }
    }
}
