/*
 * Holds the named UnityEvents through which the game's scripts signal each other: a publisher
 * calls Invoke on a field of EventManager.Instance, and listeners add handlers to the same field.
 * Every field is created along with the component, so handlers can be added as soon as it exists.
 * Because UnitySingleton's Awake overwrites Instance, the EventManager of a newly loaded scene
 * replaces the previous one. Handlers added to the old one are not carried over, and a script that
 * kept a reference to it keeps the old events.
 */
using UnityEngine.Events;

/// <summary>
/// One in every scene, so the listeners a scene's scripts add go with that scene.
/// </summary>
public class EventManager : UnitySingleton<EventManager>
{
    // Gameplay
    public UnityEvent OnTargetHit = new UnityEvent();
    public UnityEvent OnRestartTurn = new UnityEvent();
    public UnityEvent OnMaskSelected = new UnityEvent();
    public UnityEvent OnRemoveMask = new UnityEvent();
    public UnityEvent OnGamerOver = new UnityEvent();
    public UnityEvent OnShoot = new UnityEvent();
    public UnityEvent OnTimeRunningOut = new UnityEvent();
    /// <summary>
    /// OnLevelUp passes an int to its listeners through IntEvent, unlike the plain gameplay events
    /// around it.
    /// </summary>
    public IntEvent OnLevelUp = new IntEvent();
    public UnityEvent OnWantToQuit = new UnityEvent();

    // Leaderboard
    public LeaderboardIsReadyEvent OnLeaderboardReadyEvent = new LeaderboardIsReadyEvent();
    public UnityEvent OnLeaderboardReadyToShow = new UnityEvent();
    public UnityEvent OnLeaderboardCallEvent = new UnityEvent();
    public UnityEvent OnLeaderboardEmptyEvent = new UnityEvent();
    public UnityEvent OnLeaderboardFailedToLoadEvent = new UnityEvent();

    // Sign-in, statistics and user data
    public UnityEvent OnNewUserCreatedEvent = new UnityEvent();
    public UnityEvent OnUserAlreadyExistEvent = new UnityEvent();
    public UnityEvent OnLoginFailedEvent = new UnityEvent();
    public UnityEvent OnUpdateStatSucessEvent = new UnityEvent();
    public UnityEvent OnUpdateStatFailedEvent = new UnityEvent();
    public UnityEvent OnUserCustomDataSendSuccesEvent = new UnityEvent();
    public UnityEvent OnUserCustomDataSendFailedEvent = new UnityEvent();
    public UnityEvent OnUserCustomDataEmptyEvent = new UnityEvent();
    public UnityEvent OnUserCustomDataRecievingFailedEvent = new UnityEvent();
    /// <summary>
    /// Like OnLeaderboardReadyEvent, this event has its own type and hands a payload to listeners;
    /// the rest of its group carry none.
    /// </summary>
    public GetUserCustomDataRecievingSuccesEvent OnGetUserCustomDataRecievingSuccesEvent = new GetUserCustomDataRecievingSuccesEvent();

    // Ads
    public UnityEvent OnInterstitialOpened = new UnityEvent();
    public UnityEvent OnInterstitialClosed = new UnityEvent();
    public UnityEvent OnRewardedVideoLoaded = new UnityEvent();
    public UnityEvent OnRewardedVideoNotLoaded = new UnityEvent();
    public UnityEvent OnReloadRewardedVideo = new UnityEvent();
    public UnityEvent OnShowRewardAd = new UnityEvent();
    public UnityEvent OnRewardedAdClose = new UnityEvent();
    public UnityEvent OnRewardedAdSucessfull = new UnityEvent();
    public UnityEvent OnRewardedAdLeave = new UnityEvent();
}
