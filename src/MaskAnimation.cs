/*
 * Holds inspector references to five mask objects and runs no logic.
 */
using UnityEngine;

public class MaskAnimation : MonoBehaviour {
    public GameObject Mask;
    public GameObject Clown;
    public GameObject CrackedMasked;
    public GameObject CatMask;
    public GameObject Mousetach;
    void Start () {

    }

}
