using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(YieldLoadMainMenu());
    }

    /// <summary>
    /// Shows the splash for 2 scaled seconds before leaving.
    /// </summary>
    IEnumerator YieldLoadMainMenu()
    {
        yield return new WaitForSeconds(2f);                        // wait for 2 seconds
        SceneManager.LoadScene("MainMenu");                         // and then load main menu

    }
}
