/*
 * Switches between the first two scenes in build order: from build index 0 it loads index 1, and
 * from index 1 it loads index 0, both asynchronously.
 */
using UnityEngine;

public class RestartScrpt : MonoBehaviour
{
	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}
    public void restartGame()
    {
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)
        {
            Application.LoadLevelAsync(1);
        }

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)
        {
            Debug.Log("safda");
            Application.LoadLevelAsync(0);
        }
    }
}
