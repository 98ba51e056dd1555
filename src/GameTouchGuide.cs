/*
 * Animates a touch tutorial overlay in FixedUpdate. The left and right hint groups fade in or out
 * at 4 alpha per second according to the flags set through SetLeft and SetRight. Two finger image
 * sets take turns every FingerUpdateDelay seconds, and the screen images pulse. The whole overlay
 * fades in at 2 per second after OnEnable; after End it jumps to full alpha, fades out at 3 per
 * second and deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTouchGuide : MonoBehaviour
{
	public CanvasGroup CanvasGroup;

	public CanvasGroup LeftCanvasGroup;

	public CanvasGroup RightCanvasGroup;

	public UnityEngine.UI.Image[] Fingers1;

	public UnityEngine.UI.Image[] Fingers2;

	public UnityEngine.UI.Image[] Screens;

	public float FingerUpdateDelay;

	public float ScreenMaxAlpha;

	public float ScreenAlphaDuration;

	private float _fingerUpdateTime;

	private int _fingerActiveState;

	private float _screenUpdateTime;

	private float _alpha;

	private bool _isLeft;

	private bool _isRight;

    private bool _isNextEnd;

    private void OnEnable()
	{
		CanvasGroup.alpha = 0f;
		_screenUpdateTime = 0f;
        _isNextEnd = false;
    }

	public void End()
	{
		// Starting the fade-out from 1 means it always lasts about a third of a second.
		CanvasGroup.alpha = 1f;
        _isNextEnd = true;
	}

	public void SetLeft(bool isEnable)
	{
		_isLeft = isEnable;
	}

	public void SetRight(bool isEnable)
	{
		_isRight = isEnable;
	}

	private void FixedUpdate()
	{
		int fingerIndex1;
		int fingerIndex2;
		int screenIndex;
		Color color;


		if (_isLeft)
		{
			if (LeftCanvasGroup.alpha < 1f)
			{
				LeftCanvasGroup.alpha += 4f * Time.fixedDeltaTime;
				if (LeftCanvasGroup.alpha >= 1f)
				{
					LeftCanvasGroup.alpha = 1f;
				}
			}
		}
		else if (LeftCanvasGroup.alpha > 0f)
		{
			LeftCanvasGroup.alpha -= 4f * Time.fixedDeltaTime;
			if (LeftCanvasGroup.alpha <= 0f)
			{
				LeftCanvasGroup.alpha = 0f;
			}
		}
		if (_isRight)
		{
			if (RightCanvasGroup.alpha < 1f)
			{
				RightCanvasGroup.alpha += 4f * Time.fixedDeltaTime;
				if (RightCanvasGroup.alpha >= 1f)
				{
					RightCanvasGroup.alpha = 1f;
				}
			}
		}
		else if (RightCanvasGroup.alpha > 0f)
		{
			RightCanvasGroup.alpha -= 4f * Time.fixedDeltaTime;
			if (RightCanvasGroup.alpha <= 0f)
			{
				RightCanvasGroup.alpha = 0f;
			}
		}
		// _fingerUpdateTime starts at 0, so the fingers switch on an early step; each toggle then
		// schedules the next one FingerUpdateDelay later.
		if (_fingerUpdateTime < Time.fixedTime)
		{
			for (fingerIndex1 = 0; fingerIndex1 < Fingers1.Length; fingerIndex1++)
			{
                Fingers1[fingerIndex1].gameObject.SetActive(_fingerActiveState == 0);
			}
			for (fingerIndex2 = 0; fingerIndex2 < Fingers2.Length; fingerIndex2++)
			{
                Fingers2[fingerIndex2].gameObject.SetActive(_fingerActiveState == 1);
			}
			if (_fingerActiveState == 0)
			{
				_fingerActiveState = 1;
			}
			else
			{
				_fingerActiveState = 0;
			}
			_fingerUpdateTime = Time.fixedTime + FingerUpdateDelay;
		}
		// PingPong runs the alpha from 0 up to ScreenMaxAlpha and back. The increment below makes
		// each half take ScreenAlphaDuration seconds; for example, a max of 0.5 and a duration of
		// 1 advances 0.5 per second.
		float screenAlpha = Mathf.PingPong(_screenUpdateTime, ScreenMaxAlpha);
		for (screenIndex = 0; screenIndex < Screens.Length; screenIndex++)
		{
			color = Screens[screenIndex].color;
			color.a = screenAlpha;
			Screens[screenIndex].color = color;
		}
		_screenUpdateTime += Time.fixedDeltaTime * (ScreenMaxAlpha / ScreenAlphaDuration);
        if(_isNextEnd)
        {
			if (CanvasGroup.alpha > 0f)
			{
				CanvasGroup.alpha -= 3f * Time.fixedDeltaTime;
				if (CanvasGroup.alpha <= 0f)
				{
					CanvasGroup.alpha = 0f;
					this.gameObject.SetActive(false);
				}
			}
		}
        else
        {
            if (CanvasGroup.alpha < 1f)
            {
                CanvasGroup.alpha += 2f * Time.fixedDeltaTime;
                if (CanvasGroup.alpha >= 1f)
                {
                    CanvasGroup.alpha = 1f;
                }
            }
        }
    }
}
