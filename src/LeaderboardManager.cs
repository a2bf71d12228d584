/*
 * Builds the on-screen leaderboard from the list sent with OnLeaderboardReadyEvent, one Tab copy
 * per player under Parent. Each delivery destroys the rows kept in _tabs, then adds rows in list
 * order, either for all players or only for the first SetLeaderboardPlayer of them, and then
 * raises OnLeaderboardReadyToShow.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;
using Newtonsoft.Json;

public class LeaderboardManager : BroadcasterAndRecieverSingleton<LeaderboardManager>
{
    public Transform Parent;
    public GameObject Tab;

    /// <summary>
    /// Counts nameless players across all refreshes and is never reset here, so the second nameless
    /// player ever shown is named Unknown2.
    /// </summary>
    private int UnknownCounter;

    private List<GameObject> _tabs = new List<GameObject>();
    [Header("Set Players to Show on leaderboard ")]
    [Range(1,100)]
    public int SetLeaderboardPlayer=100;
    private List<PlayerData> _topPlayers = new List<PlayerData>();


    protected override void SubscribeToEvents()
    {
        base.SubscribeToEvents();

        // The stat key sent with the event is not used, so every leaderboard delivered replaces
        // the same rows.
        EventSys.OnLeaderboardReadyEvent.AddListener((key, value) =>
        {
            PopulateLeaderboard(value);
            EventSys.OnLeaderboardReadyToShow.Invoke();
        });
    }

    private void PopulateLeaderboard(List<PlayerData> playersdata)
    {
        DestoryTabs();

        int position = 0;

        // At exactly 100 every entry gets a row, and lower values cap the count: a setting of 10
        // with 25 entries gives 10 rows, and with 4 entries gives 4 rows.
        if (SetLeaderboardPlayer == 100)
        {
            foreach (PlayerData player in playersdata)
            {
                position++;
                SetPlayerData(position, player);
            }
        }
        else
        {
            ShowTopPlayers(playersdata);
        }
       
    }

    /// <summary>
    /// Copies the first SetLeaderboardPlayer entries, or all of them if fewer arrive.
    /// </summary>
    private void TopPlayerList(List<PlayerData> playersdata)
    {
        _topPlayers.Clear();
        for(int i = 0; i < playersdata.Count; i++)
        {
            if (i < SetLeaderboardPlayer)
            {
                _topPlayers.Add(playersdata[i]);
            }
            else
            {
                break;
            }
        }
       
    }

    private void ShowTopPlayers(List<PlayerData> playersdata)
    {
        int position = 0;
        TopPlayerList(playersdata);

        for (int i=0;i< _topPlayers.Count; i++)
        {
            position++;
            // Reads from playersdata by index; _topPlayers only supplies the count, and it is a prefix of
            // playersdata, so the rows match.
            SetPlayerData(position, playersdata[i]);
        }
}

    private void SetPlayerData(int position,PlayerData player)
    {
        GameObject tab = Instantiate(Tab);

        // Position is the row count from the caller, not PlayerData.Position. Ranks 1 to 5 enable
        // a child named after the digit. From 6 on, the generic position label is enabled and
        // given the number, so rank 7 shows the text 7.
        if(position==1)
            tab.transform.Find("1").gameObject.SetActive(true);

        else if (position == 2)
            tab.transform.Find("2").gameObject.SetActive(true);

        else if (position == 3)
            tab.transform.Find("3").gameObject.SetActive(true);

        else if (position == 4)
            tab.transform.Find("4").gameObject.SetActive(true);

        else if (position == 5)
            tab.transform.Find("5").gameObject.SetActive(true);

        else
        {
             tab.transform.Find("position").gameObject.SetActive(true);
             tab.transform.Find("position").GetComponent<Text>().text = position.ToString();
        }

        // The generated name is written back into the PlayerData object, so the caller's list
        // holds it afterwards too.
        if (string.IsNullOrEmpty(player.DisplayName))
        {
            UnknownCounter++;
            player.DisplayName = "Unknown"+ UnknownCounter;
        }
        tab.transform.Find("name").GetComponent<Text>().text = player.DisplayName;
        tab.transform.Find("score").GetComponent<Text>().text = player.Score.ToString();




        // Origination is compared by its enum name; any other provider leaves both platform icons
        // inactive.
        if (player.Origination.ToString() == "GooglePlay")
        {
            tab.transform.Find("GooglePlay").gameObject.SetActive(true);
        }
        else if (player.Origination.ToString() == "GameCenter")
        {
            tab.transform.Find("GameCenter").gameObject.SetActive(true);
        }






        // Setting transform.parent keeps the world transform, so local scale and rotation are
        // reset afterwards to fit the parent's space.
        tab.transform.parent = Parent;
        tab.transform.localScale = Vector3.one;
        tab.transform.localEulerAngles = Vector3.zero;

        _tabs.Add(tab);
    }

    private void DestoryTabs()
    {
        foreach (GameObject g in _tabs)
        {
            Destroy(g);
        }
        _tabs.Clear();
    }

    public void Showfromfirst()
    {
        // Moves Parent to a fixed local y while keeping its x and z.
        Parent.localPosition= new Vector3(Parent.localPosition.x,-2360.596f,Parent.localPosition.z);
    }
}
