/*
 * Shows a modal message popup with either one OK button or Yes/No buttons, and wires the caller's
 * handler methods to those buttons through NGUI EventDelegates. Call one of the init methods
 * first, because they attach the handlers and fill the labels. Update waits for the shadow's
 * fade-in to end before handling input, then treats the back key as a click. Close plays the
 * closing tween, and Closed destroys the object once the shadow has faded.
 */
using UnityEngine;

public class ScriptPopupOk : MonoBehaviour {

	public GameObject m_titleLabel;
	public GameObject m_textLabel;

	public GameObject m_sprite_shadow;

	public GameObject m_BtnOk;
	/// <summary>
	/// The OK handler's first parameter is bound to this field by name, so renaming it breaks that
	/// binding.
	/// </summary>
	public string m_Ok_return = null;

	public GameObject m_BtnCancel;
	public string m_Cancel_return = null;

	public GameObject m_BtnClose = null;

	private bool isyesno = false;

	public enum UI_STATE
	{
		CREATED,
		READY_TOUCH,
		CLOSE_ANI,
		CLOSED,
	}

	public UI_STATE	m_UI_SATATE = UI_STATE.CREATED;

	public void init_ok(MonoBehaviour _sender, string _Ok_method, string _Ok_return, string _title, string _text)
	{
		isyesno = false;
		if (_sender != null && _Ok_method != null)
		{
			m_Ok_return = _Ok_return;
			// The named method must take a parameter, because its first slot is rebound to this
			// component's m_Ok_return. The same delegate is added to the shadow, so tapping
			// outside the box counts as OK.
			EventDelegate cBtn = new EventDelegate(_sender, _Ok_method);
			cBtn.parameters[0].obj = this.gameObject.GetComponent<ScriptPopupOk>();
			cBtn.parameters[0].field = "m_Ok_return";
			EventDelegate.Add(m_BtnOk.GetComponent<UIButton>().onClick, cBtn);
			EventDelegate.Add(m_sprite_shadow.GetComponent<UIEventTrigger> ().onClick, cBtn);
		}
		// With the cancel button hidden, the OK button's anchors are set to symmetric offsets of
		// -115 and 115.
		m_BtnOk.GetComponent<UISprite>().leftAnchor.absolute = -115;
		m_BtnOk.GetComponent<UISprite>().rightAnchor.absolute = 115;
		m_BtnCancel.SetActive (false);
		m_titleLabel.GetComponent<UILabel> ().text = _title;
		m_textLabel.GetComponent<UILabel> ().text = _text;
	}

	/// <summary>
	/// The delegate is added unchanged, so any return value must already be set on it. _sender is
	/// not used here.
	/// </summary>
	public void init_ok(MonoBehaviour _sender, EventDelegate _ok_ED, string _title, string _text)
	{
		isyesno = false;
		if (_ok_ED != null)
		{
            EventDelegate.Add(m_BtnOk.GetComponent<UIButton>().onClick, _ok_ED);
            EventDelegate.Add(m_sprite_shadow.GetComponent<UIEventTrigger> ().onClick, _ok_ED);
		}
		m_BtnOk.GetComponent<UISprite>().leftAnchor.absolute = -115;
		m_BtnOk.GetComponent<UISprite>().rightAnchor.absolute = 115;
		m_BtnCancel.SetActive (false);
		m_titleLabel.GetComponent<UILabel> ().text = _title;
		m_textLabel.GetComponent<UILabel> ().text = _text;
	}

	public void init_yes_no(MonoBehaviour _sender, string _Yes_method, string _Yes_return, string _No_method, string _No_return, string _title, string _text)
	{
		isyesno = true;
		if (_sender != null && _Yes_method != null)
		{
			m_Ok_return = _Yes_return;
			m_Cancel_return = _No_return;
			EventDelegate cBtn = new EventDelegate(_sender, _Yes_method);
			cBtn.parameters[0].obj = this.gameObject.GetComponent<ScriptPopupOk>();
			cBtn.parameters[0].field = "m_Ok_return";
			EventDelegate.Add(m_BtnOk.GetComponent<UIButton>().onClick, cBtn);

			// Without a No method, this call adds no handler to the cancel button or the shadow.
			// In Yes/No mode a shadow tap means No, unlike init_ok, where it means OK.
			if (_No_method != null)
			{
                EventDelegate cBtnNo = new EventDelegate(_sender, _No_method);
				cBtnNo.parameters[0].obj = this.gameObject.GetComponent<ScriptPopupOk>();
				cBtnNo.parameters[0].field = "m_Cancel_return";
				EventDelegate.Add(m_BtnCancel.GetComponent<UIButton>().onClick, cBtnNo);
				EventDelegate.Add(m_sprite_shadow.GetComponent<UIEventTrigger> ().onClick, cBtnNo);
			}
		}
		m_titleLabel.GetComponent<UILabel> ().text = _title;
		m_textLabel.GetComponent<UILabel> ().text = _text;
    }

    // Use this for initialization
    void Start()
	{
		m_UI_SATATE = UI_STATE.CREATED;
	}
	
	// Update is called once per frame
	void Update()
	{
		switch (m_UI_SATATE)
		{
		case UI_STATE.CREATED:
			// Input stays ignored until the shadow's TweenAlpha is no longer active and enabled.
			if (m_sprite_shadow.GetComponent<TweenAlpha> ().isActiveAndEnabled == false)
			{
					m_UI_SATATE = UI_STATE.READY_TOUCH;
			}
			break;
		}

		if (m_UI_SATATE == UI_STATE.READY_TOUCH)
		{
			if (STM.I.Is_PRESS_BACK (this))
			{
				if (isyesno)
				{
					// SendMessage runs the button's OnClick, which fires the same onClick
					// delegates as a real tap.
					m_BtnCancel.GetComponent<UIButton> ().SendMessage ("OnClick");
				}
				else
				{
					m_BtnOk.GetComponent<UIButton> ().SendMessage ("OnClick");
				}
			}
		}
	}

	public void Button_OK()
	{

	}

	public void Button_CANCEL()
	{

	}

	public void Close()
	{
		if (m_UI_SATATE != UI_STATE.READY_TOUCH)		return;
		m_UI_SATATE = UI_STATE.CLOSE_ANI;

		GetComponent<UIPlayTween> ().Play (true);
		Debug.Log ("확인팝업 닫기 요청");
	}

	public void Closed()
	{
		// The object is destroyed only after the shadow's alpha drops below 0.1. A call made
		// earlier leaves the popup in CLOSE_ANI.
		if (m_sprite_shadow.GetComponent<UISprite> ().alpha < 0.1f)
		{
			m_UI_SATATE = UI_STATE.CLOSED;
			Destroy (this.gameObject);
		}
    }
}
