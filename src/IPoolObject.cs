/*
 * Contract for a pooled object: a settable Prefab and an Init method.
 */
using UnityEngine;

public interface IPoolObject
{
    GameObject Prefab { get; set; }

    void Init();
}
