/*
 * On enable, pushes every direct child piece with a random impulse, then pushes each one down half
 * a second later, and destroys the whole object five seconds after enabling.
 */
using System.Collections;
using UnityEngine;
public class BlastFruit : MonoBehaviour
{

    private void OnEnable()
    {
        BlastFruits();
        Destroy(gameObject, 5f);
    }
    public void BlastFruits()
    {
        foreach (Transform child in transform)
        {
            Rigidbody pieceRigidbody = child.GetComponent<Rigidbody>();
            // Forces scale with the fixed time step, 0.02 s by default: the sideways push is within ±500.
            pieceRigidbody.AddRelativeForce(Random.Range(-500f, 500f) * Time.fixedDeltaTime * 50, Random.Range(-300f, 500f) * Time.fixedDeltaTime * 50, 0, ForceMode.Impulse);
            StartCoroutine(AddDownwardForce(pieceRigidbody));
        }
    }
    IEnumerator AddDownwardForce(Rigidbody r)
    {
        yield return new WaitForSeconds(0.5f);
        // With the default 0.02 s step this is an impulse of -1000 along the piece's local y axis.
        r.AddRelativeForce(0, -500f * Time.fixedDeltaTime * 100, 0, ForceMode.Impulse);
    }

}
