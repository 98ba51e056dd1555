/*
 * A popup moves from CREATED to READY_TOUCH once the shadow's TweenAlpha is no longer active and
 * enabled; only in READY_TOUCH do the back key and Close act. Close plays the popup's UIPlayTween
 * and, when a callback was given, queues it to run when that tween finishes.
 */
using UnityEngine;

// 메뉴의 작은 팝업들: 그림자가 나타나면 터치 가능, 닫힘 애니 후 삭제, 콜백이 있으면 돌려줄 값을 넘김
public class ScriptPopupBase : MonoBehaviour
{
	public enum UI_STATE
	{
		CREATED,
		READY_TOUCH,
		CLOSE_ANI,
		CLOSED,
	}

	public UI_STATE m_UI_SATATE = UI_STATE.CREATED;

	public GameObject m_sprite_shadow = null;
	public string m_Callback_return = string.Empty;
	EventDelegate m_Callback_Btn = null;

	public void Init_Callback(MonoBehaviour _sender, string _Ok_method, string _Ok_return)
	{
		// With a null sender or method no callback is set and m_Callback_return keeps its empty
		// value.
		if (_sender != null && _Ok_method != null)
		{
			m_Callback_return = _Ok_return;
			m_Callback_Btn = new EventDelegate(_sender, _Ok_method);
		}
	}

	// Use this for initialization
	void Start ()
	{
		m_UI_SATATE = UI_STATE.CREATED;
	}

	// Update is called once per frame
	void Update ()
	{
		switch (m_UI_SATATE)
		{
		case UI_STATE.CREATED:
			if (m_sprite_shadow.GetComponent<TweenAlpha> ().isActiveAndEnabled == false)
			{
				m_UI_SATATE = UI_STATE.READY_TOUCH;
			}
			break;
		}

		if (m_UI_SATATE == UI_STATE.READY_TOUCH)
		{
			if (STM.I.Is_PRESS_BACK(this))
			{
				Close();
			}
		}
	}

	public void Close()
	{
		// Makes repeated Close calls no-ops, so the callback is added to onFinished only once.
		if (m_UI_SATATE != UI_STATE.READY_TOUCH)		return;
		m_UI_SATATE = UI_STATE.CLOSE_ANI;

		GetComponent<UIPlayTween> ().Play (true);
		if ( m_Callback_Btn != null)
		{
			// Binds the callback's first argument to this popup's m_Callback_return, so the
			// sender's method receives that string.
			m_Callback_Btn.parameters[0].obj = this;
			m_Callback_Btn.parameters[0].field = "m_Callback_return";
			EventDelegate.Add(GetComponent<UIPlayTween>().onFinished, m_Callback_Btn);
		}
	}

	public void Closed()
	{
		// Does nothing unless the shadow has faded below 0.1 alpha; only then is the popup
		// destroyed.
		if (m_sprite_shadow.GetComponent<UISprite> ().alpha < 0.1f)
		{
			m_UI_SATATE = UI_STATE.CLOSED;
			Destroy (this.gameObject);
		}
	}
}
