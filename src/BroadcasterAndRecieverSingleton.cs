/*
 * Offers the same accessors and Start-time subscription hook as the plain base, but is built on
 * UnitySingleton<T>. A subclass that overrides Start must call base.Start, or SubscribeToEvents
 * never runs.
 */
using UnityEngine;

public abstract class BroadcasterAndRecieverSingleton<T> : UnitySingleton<T> where T : MonoBehaviour
{
    protected EventManager EventSys
    {
        get { return EventManager.Instance; }
    }
    protected TalvaZaMonetization AdSys
    {
        get { return TalvaZaMonetization.Instance; }
    }
    protected OnlineServicesManager OnlineServices
    {
        get { return OnlineServicesManager.Instance; }
    }
    protected virtual void Start()
    {
        SubscribeToEvents();
    }
    protected virtual void SubscribeToEvents()
    {

    }
}
