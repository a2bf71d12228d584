/*
 * Spins its object about the Y axis at Speed degrees per second.
 */
using UnityEngine;

public class RoateFruit : MonoBehaviour 
{

    

	public float Speed;
	


	void Update () {

		transform.Rotate( 0,Time.deltaTime * Speed, 0 );

	}
}
