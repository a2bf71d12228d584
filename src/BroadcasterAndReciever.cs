/*
 * Base MonoBehaviour that exposes the event, ad and online-service singletons through protected
 * properties, and calls the overridable SubscribeToEvents hook from Start.
 */
using UnityEngine;

public abstract class BroadcasterAndReciever : MonoBehaviour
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
