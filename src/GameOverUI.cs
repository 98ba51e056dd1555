/*
 * Game over panel: each time it is enabled, it shows the current score and adds one to the
 * PlayGameCount stored in PlayerPrefs; ResetGame only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour
{
	public UILabel finalScore;

	public GameObject bestScore;

	private int m_net_highscore;

	private bool gameExitPause = true;

    void OnEnable()
    {
        finalScore.text = Amazing_STM.Instance.GetScore().ToString();

        int PlayCount = PlayerPrefs.GetInt("PlayGameCount", 0);
        PlayerPrefs.SetInt("PlayGameCount", PlayCount += 1);
    }

	private void RankCall()
	{
        
	}
	private void Update()
	{
	}

	public void GoToHome()
	{
        
    }

    public void ResetGame()
	{
        gameObject.SetActive(false);
    }
}
