using UnityEngine;

/// <summary>
/// Scene singleton: the copy in the loaded scene becomes Instance.
/// </summary>
public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    public virtual void Awake()
    {
        Instance = this as T;
    }
}
