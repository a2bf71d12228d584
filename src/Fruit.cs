using UnityEngine;

public class Fruit : MonoBehaviour
{
    [Header("Pass Blast Prefab Here")]
    public GameObject BlastPrefab;

    /// <summary>
    /// Hides the model, the first child, and puts a blast in its place; SelectRandomFruit shows
    /// the model again.
    /// </summary>
    public void ShowParticle()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        GameObject blast = Instantiate(BlastPrefab);
        blast.transform.position = transform.position;
    }
}
