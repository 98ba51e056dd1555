/*
 * Puts the given title on the popup's title label.
 */
using UnityEngine;

// 뽑기 팝업: 제목을 보여줌
public class ScriptPopupGacha : ScriptPopupBase
{
	public GameObject m_titleLabel = null;

	public void Init(string _title, string _type)
	{
		m_titleLabel.GetComponent<UILabel> ().text = _title;
	}
}
