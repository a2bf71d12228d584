/*
 * Pins projectiles that enter its trigger. For a collider tagged bullet it clears the Arrow's
 * Rotate flag and, after a brief wait, makes the Rigidbody on the collider's parent kinematic so
 * physics no longer moves it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Target : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "bullet")
        {
            StartCoroutine(Hit(col.transform.parent.GetComponent<Rigidbody>()));
            col.GetComponent<Arrow>().Rotate = false;
        }


    }

    private IEnumerator Hit( Rigidbody rigid)
    {
        yield return new WaitForSeconds( 0.0001f );
        rigid.isKinematic = true;
        yield return new WaitForSeconds(2);
    }


}
