/*
 * Spins the object about its z axis at Speed degrees per second while Rotate is on, which Start
 * sets, and once isReadyToMove is set outside, glides it toward EndPos at 20 units per second.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    [HideInInspector]
    public bool Rotate;
    [Header("Set Arrow Rotation Speed")]
    public float Speed;
    public bool isReadyToMove;
    public Vector3 EndPos;
    // Use this for initialization
    void Start()
    {
        Rotate = true;
        EventManager.Instance.OnRestartTurn.AddListener(() => { });
    }

    // Update is called once per frame
    void Update()
    {
        if (Rotate)
            transform.Rotate(new Vector3(0, 0, Speed * Time.deltaTime));
        if (isReadyToMove)
            transform.position = Vector3.MoveTowards(this.transform.position, EndPos, 20 * Time.deltaTime);
    }
}
