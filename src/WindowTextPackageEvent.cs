using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Concrete subclasses of the generic UnityEvent are declared so Unity can serialize them and show
/// them in the inspector. This one passes its own type as the argument.
/// </summary>
[System.Serializable]
public class WindowTextPackageEvent : UnityEvent<WindowTextPackageEvent>
{
}


// this event will hanlde serve call from server when user tried to get UserCustomData
[System.Serializable]
public class GetUserCustomDataRecievingSuccesEvent : UnityEvent<string>
{

}


// this event will handle when user try to get UserCustomData
[System.Serializable]
public class GetUserCustomDatacallEvent : UnityEvent<string>
{

}

// This event will handle when user try to save or update UserCustomData
[System.Serializable]
public class SaveUserCustomDatacallEvent : UnityEvent<string,string>
{

}

// This event will handle when user try to update user statistic also we can send values of that stat
[System.Serializable]
public class UpdateUserStatEvent : UnityEvent<string, int>
{

}

// this event will handle when user sucessfully get leader bord stat and player data of leader bord
[System.Serializable]
public class LeaderboardIsReadyEvent : UnityEvent<string,List<PlayerData>>
{

}

/// <summary>
/// Carries the sprite to show as a profile picture.
/// </summary>
[System.Serializable]
public class UpdateProfilePic : UnityEvent<Sprite>
{

}
/// <summary>
/// Carries an array of strings to its listeners.
/// </summary>
[System.Serializable]
public class FreindsEvent : UnityEvent<string[]>
{

}
