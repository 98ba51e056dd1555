/*
 * A text-input popup: init_ok fills the title, instruction and text labels, clears the input and
 * can color the text red. Button_OK builds the return string, closes the popup and runs its
 * callback at once rather than after the closing tween.
 */
using UnityEngine;

public class ScriptPopupText : ScriptPopupBase {

	public GameObject m_titleLabel;
	public GameObject m_orderLabel;
	public GameObject m_textLabel;
	public GameObject m_input;

	public string m_Ok_return = null;

	private string m_return = null;
	private bool m_isMultiLine = true;
	/// <summary>
	/// Separate from the base callback, so Close does not queue it on the tween.
	/// </summary>
	private EventDelegate m_Callback_Btn = null;

	public void init_ok(MonoBehaviour _sender, string _Ok_method, string _Ok_return, string _title, string _text, string _order, bool _isMultiLine, bool _isRed)
	{
		if (_sender != null && _Ok_method != null)
		{
			m_return = _Ok_return;
			m_Callback_Btn = new EventDelegate(_sender, _Ok_method);
			// The sender's method receives this popup's m_Ok_return as its argument.
			m_Callback_Btn.parameters[0].obj = this.gameObject.GetComponent<ScriptPopupText>();
			m_Callback_Btn.parameters[0].field = "m_Ok_return";
		}
		m_isMultiLine = _isMultiLine;
		m_titleLabel.GetComponent<UILabel> ().text = _title;
		m_orderLabel.GetComponent<UILabel> ().text = _order;
		m_textLabel.GetComponent<UILabel> ().text = _text;
		if (_isRed)
		{
			m_textLabel.GetComponent<UILabel> ().color = new Color(1f, 0f, 0f);
		}
		m_input.GetComponent<UIInput> ().value = string.Empty;
	}

	// 입력한 글을 "return|입력한 글" 로 돌려줌
	public void Button_OK()
	{
		if (m_UI_SATATE != UI_STATE.READY_TOUCH)		return;

		string _text = m_input.GetComponent<UIInput> ().value;
		if (m_isMultiLine == false)
		{
			// Single-line mode removes CR and LF, so "a\r\nb" becomes "ab".
			_text = _text.Replace ("\r", string.Empty).Replace ("\n", string.Empty);
		}
		// A null m_return concatenates as empty, giving "|" plus the text.
		m_Ok_return = m_return + "|" + _text;

		// Close runs first; it moves the state out of READY_TOUCH, so a second click is ignored.
		Close ();
		if (m_Callback_Btn != null)
		{
			m_Callback_Btn.Execute ();
		}
	}
}
