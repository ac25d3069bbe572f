using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SplashScript : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        // Resets any pause left from an earlier scene; WaitForSeconds uses scaled time and would
        // never finish at zero.
        Time.timeScale = 1f;
        StartCoroutine(LoadMainMenu());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator LoadMainMenu()
    {
        yield return new WaitForSeconds(1f);

        // Loads whichever scene follows this one in the build order.
        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
