/*
 * Runs the countdown on the continue screen and shows game over when it runs out. OnEnable resets
 * the timer and the two continue buttons. Update counts down unless one of the pause flags or the
 * global pause is set, pulses the number each second, and calls ShowGameOver on the "Drill" player
 * once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ContinueUI : MonoBehaviour
{
	private float retryTime;

	public UILabel retryLabel;

    private int nowCount;

	public GameObject gameOverUI;

    public GameObject starButton;
    public GameObject watchButton;

    public UILabel starPrice;

    public UILabel ContinueCount;

    [NonSerialized]
	public bool pause;

	[NonSerialized]
	public bool gameExitPause;

	public bool poorPause;

    private bool showIntersitial;

    private bool resetStage;

    void OnEnable()
	{
        showIntersitial = false;
        retryTime = 10.9f;
		pause = false;
        watchButton.SetActive(true);
        starButton.SetActive(true);

        if(!Net_ST.I.IsConnect())
        {
            // When offline and short of gems for the star price, the star button is hidden and the
            // video button is centered.
            if (Net_ST.I.INVEN_GEM < Amazing_STM.Instance.m_pStarCost)
            {
                starButton.SetActive(false);

                watchButton.transform.localPosition = new Vector3(0f, watchButton.transform.localPosition.y);

            }
        }
        starPrice.text = string.Empty + Amazing_STM.Instance.m_pStarCost;
	}
   
	private void Update()
	{
		if (pause || gameExitPause || poorPause || Amazing_STM.Instance.isPause)
		{
			return;
		}
		retryTime -= Time.deltaTime;
        retryLabel.transform.localScale += new Vector3(1f, 1f, 0f) * Time.deltaTime / 2f;
        // The label grows by 0.5 per second and snaps back to scale 1 whenever the whole-second
        // value changes; starting from 10.9, the first number shown is 10.
        if (Mathf.FloorToInt(retryTime) != nowCount)
        {
            nowCount = Mathf.FloorToInt(retryTime);
            retryLabel.text = nowCount.ToString();
            retryLabel.transform.localScale = Vector3.one;
        }

        if (retryTime <= 0.5f)
		{
			// Setting pause stops further countdown, so ShowGameOver is called only once;
			// VideoFalse clears the flag.
			pause = true;
			GameObject.Find("Drill").GetComponent<BrickMove>().ShowGameOver();
		}

    }
    public void CountFast()
    {
        retryTime -= 1;
    }
    public void VideoFalse()
    {
        pause = false;
    }
}
