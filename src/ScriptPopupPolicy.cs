/*
 * Runs a terms-agreement popup whose OK button is shown only while both agreement toggles are
 * checked. Applying or pressing back stores the matching return string and starts the closing
 * tween. The caller's method then runs when that tween finishes, with this popup's
 * m_Callback_return as its first parameter. The banner ad is hidden on Start and shown again on
 * destroy.
 */
using UnityEngine;

public class ScriptPopupPolicy : MonoBehaviour, MonoBehaviour_Event
{
	public enum UI_STATE
	{
		CREATED,
		OPEN_ANI,
		READY_TOUCH,
		CLOSE_ANI,
		CLOSED,
	}

	public UI_STATE m_UI_SATATE = UI_STATE.CREATED;

	public GameObject m_sprite_shadow = null;
	public GameObject m_toggle_apply1 = null;
	public GameObject m_toggle_apply2 = null;
	public GameObject m_buttonOk = null;
	string m_Callback_return_ok = null;
	string m_Callback_return_cancel = null;
	public string m_Callback_return = string.Empty;
	EventDelegate m_Callback_Btn = null;

	/// <summary>
	/// Only stores the handler and the two return strings. The binding happens in Close. With a
	/// null sender or method, closing calls nothing.
	/// </summary>
	public void Init_Callback(MonoBehaviour _sender, string _Ok_method, string _Ok_return, string _Cancel_return)
	{
		if (_sender != null && _Ok_method != null)
		{
			m_Callback_return_ok = _Ok_return;
			m_Callback_return_cancel = _Cancel_return;
			m_Callback_Btn = new EventDelegate(_sender, _Ok_method);
		}
	}

	void OnDestroy()
	{
		// Restores the banner hidden in Start, however the popup ends.
		G.Ads.BannerAd.SetViewStateRef (true, BannerAdPositionType.Default, -1);
	}

	// Use this for initialization
	void Start () 
	{
		G.Ads.BannerAd.SetViewStateRef (false, BannerAdPositionType.Default, -1);
		m_UI_SATATE = UI_STATE.CREATED;
		m_Callback_return = string.Empty;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Re-evaluated every frame, so unchecking either toggle hides the OK button again.
		m_buttonOk.SetActive(m_toggle_apply1.GetComponent<UIToggle>().value && m_toggle_apply2.GetComponent<UIToggle>().value);
		switch (m_UI_SATATE)
		{
		case UI_STATE.CREATED:
			if (m_sprite_shadow.GetComponent<TweenAlpha> ().isActiveAndEnabled == false)
			{
				m_UI_SATATE = UI_STATE.READY_TOUCH;
			}
			break;
		case UI_STATE.READY_TOUCH:
			break;
		}
		
		if (m_UI_SATATE == UI_STATE.READY_TOUCH)
		{
			if (STM.I.Is_PRESS_BACK(this))
			{
				Close_Back();
			}
		}
	}

	public void Event(MSG_TYPE _msg_type, MSG_paser _msg)
	{

	}

	public void Click_Apply()
	{
		if (m_UI_SATATE != UI_STATE.READY_TOUCH)		return;

		// The ok or cancel string is stored before Close, because the callback reads this field
		// when the tween finishes.
		m_Callback_return = m_Callback_return_ok;
		Close();
	}

	public void Close_Back()
	{
		if (m_UI_SATATE != UI_STATE.READY_TOUCH)		return;

		m_Callback_return = m_Callback_return_cancel;
		Close();
	}

	public void CALL_TERMS_OF_USE()
	{
		// The document is chosen by publisher type and, for some types, by whether the language is
		// "ko". Types without a case use the default.
		switch (G.BuildSettings.PublisherType)
		{
			case PublisherType.Beltenex : case PublisherType.Beltenexmolpay : Application.OpenURL("http://www.publisher-two.example/userguide.html"); break;
			case PublisherType.Lanlarel : Application.OpenURL(Net_ST.I.m_LANG == "ko" ? "http://game.publisher-three.example/agreement/service_gg.txt" : "http://game.publisher-three.example/agreement/service_gg_en.txt"); break;
			case PublisherType.Pelnono : 
			default : Application.OpenURL(Net_ST.I.m_LANG == "ko" ? "http://web.publisher-one.example/agreement/personal.txt" : "http://web.publisher-one.example/agreement/personal.txt"); break;
		}
	}

	public void CALL_PRIVACY()
	{
		switch (G.BuildSettings.PublisherType)
		{
			case PublisherType.Beltenex : case PublisherType.Beltenexmolpay : Application.OpenURL("http://www.publisher-two.example/personal.html"); break;
			case PublisherType.Lanlarel : Application.OpenURL(Net_ST.I.m_LANG == "ko" ? "http://game.publisher-three.example/agreement/personal_gg.txt" : "http://game.publisher-three.example/agreement/personal_gg_en.txt"); break;
			case PublisherType.Pelnono : 
			default : Application.OpenURL(Net_ST.I.m_LANG == "ko" ? "http://web.publisher-one.example/agreement/personal.txt" : "http://web.publisher-one.example/agreement/personal.txt"); break;
		}
	}

	void Close()
	{
		if (m_UI_SATATE != UI_STATE.READY_TOUCH)		return;
		m_UI_SATATE = UI_STATE.CLOSE_ANI;

		GetComponent<UIPlayTween> ().Play (true);
		// The callback is attached to the tween's onFinished, so the caller hears the result only
		// after the closing animation. Its method must take a parameter, which is bound to
		// m_Callback_return.
		if ( m_Callback_Btn != null)		
		{
			m_Callback_Btn.parameters[0].obj = this.gameObject.GetComponent<ScriptPopupPolicy>();
			m_Callback_Btn.parameters[0].field = "m_Callback_return";
			EventDelegate.Add(GetComponent<UIPlayTween>().onFinished, m_Callback_Btn);
		}

		Debug.Log ("약관동의 닫기 요청");
	}

	public void Closed()
	{
		// The popup is destroyed only after the shadow's alpha falls below 0.1.
		if (m_sprite_shadow.GetComponent<UISprite> ().alpha < 0.1f)
		{
			m_UI_SATATE = UI_STATE.CLOSED;
			Destroy (this.gameObject);
		}
	}
}
