// Stand-in for the PlayFab game server: accounts, their statistics and user data, in memory and
// kept in playfab.json in the data folder, so they live between runs. It lives on a hidden object
// kept across scene loads and answers each call on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public class PlayFabServer : MonoBehaviour
    {
        static PlayFabServer instance;
        internal List<Account> Accounts;
        internal Account Player;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playfab.json"); } }

        internal class Account
        {
            public string PlayFabId;
            public string LoginKey;
            public LoginIdentityProvider Origination;
            public string DisplayName;
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
            public Dictionary<string, string> Data = new Dictionary<string, string>();
        }

        static PlayFabServer Get()
        {
            if (instance == null)
            {
                var host = new GameObject("[PlayFab]");
                DontDestroyOnLoad(host);
                instance = host.AddComponent<PlayFabServer>();
                instance.Accounts = File.Exists(FilePath)
                    ? JsonConvert.DeserializeObject<List<Account>>(File.ReadAllText(FilePath))
                    : new List<Account>();
            }
            return instance;
        }

        /// <summary>On a later frame: checks the title and the sign-in, does the work, saves, answers.</summary>
        internal static void Call<TResult>(string titleId, bool needsPlayer, Func<PlayFabServer, TResult> work, Action<TResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer server = Get();
            server.StartCoroutine(server.Answer(titleId ?? PlayFabSettings.TitleId, needsPlayer, work, resultCallback, errorCallback));
        }

        IEnumerator Answer<TResult>(string titleId, bool needsPlayer, Func<PlayFabServer, TResult> work, Action<TResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            yield return null;
            TResult result;
            try
            {
                // The title id is only checked for being set, so any non-empty one is accepted;
                // the service answers only for a title that exists.
                if (string.IsNullOrEmpty(titleId)) throw new ArgumentException("Invalid title id");
                if (needsPlayer && Player == null) throw new InvalidOperationException("Must be logged in to call this method");
                result = work(this);
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(Accounts, Formatting.Indented));
            }
            catch (Exception e) when (e is ArgumentException || e is InvalidOperationException)
            {
                if (errorCallback != null)
                {
                    errorCallback(new PlayFabError
                    {
                        ErrorMessage = e.Message,
                        ErrorDetails = new Dictionary<string, List<string>> { { e.GetType().Name, new List<string> { e.Message } } }
                    });
                }
                yield break;
            }
            if (resultCallback != null) resultCallback(result);
        }

        /// <summary>Finds the account for that sign-in, or creates it when asked.</summary>
        internal LoginResult Login(LoginIdentityProvider provider, string id, bool createAccount)
        {
            if (string.IsNullOrEmpty(id)) throw new ArgumentException("Invalid input parameters");
            string key = provider + ":" + id;
            Account account = Accounts.FirstOrDefault(a => a.LoginKey == key);
            bool created = account == null;
            if (created)
            {
                if (!createAccount) throw new InvalidOperationException("User not found");
                // Ids count up in hex, so the third account made gets 0000000000000003; the
                // service hands out ids that are not sequential.
                account = new Account { PlayFabId = (Accounts.Count + 1).ToString("X16"), LoginKey = key, Origination = provider };
                Accounts.Add(account);
            }
            Player = account;
            return new LoginResult { PlayFabId = account.PlayFabId, NewlyCreated = created };
        }
    }
}
