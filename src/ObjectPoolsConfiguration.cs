/*
 * Asset listing prefabs for pooling, each paired with the number of instances the pool keeps
 * ready.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "PoolingSystem/PoolConfigurationAsset", fileName = "ObjectPoolsConfig")]
public class ObjectPoolsConfiguration : ScriptableObject {
	public List<PoolInfo> Pools;
}

[System.Serializable]
public class PoolInfo
{
    public GameObject Prefab;
    public int NumberToKeepReady;
}
