/*
 * Clears IsBoundryTouched when a collider tagged Bow stops touching this object's collider.
 */
using UnityEngine;

public class SideBoundary : MonoBehaviour 
{
	public bool IsBoundryTouched;
	void OnCollisionEnter( Collision col )
	{
		if( col.gameObject.tag == "Bow" )
		{
		}
	}

	void OnCollisionExit( Collision col )
	{
		if( col.gameObject.tag == "Bow" )
		{
			IsBoundryTouched = false;
		}
	}
}
