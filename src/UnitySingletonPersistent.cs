using UnityEngine;

/// <summary>
/// Persistent singleton: the first copy becomes Instance and is kept across scene loads; a later
/// copy destroys its own GameObject.
/// </summary>
public class UnitySingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    public virtual void Awake()
    {
        if (Instance == null)
        {
            Instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
