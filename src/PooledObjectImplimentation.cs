/*
 * Minimal pool member that only stores its source prefab; Init does nothing.
 */
using UnityEngine;

public class PooledObjectImplimentation : MonoBehaviour, IPoolObject {

	public GameObject Prefab
	{
		get;
		set;
	}


    public void Init()
    {
        
    }

}
