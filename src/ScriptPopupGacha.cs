using UnityEngine;

// 뽑기 팝업: 제목을 보여줌
public class ScriptPopupGacha : MonoBehaviour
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
	public GameObject m_titleLabel = null;

	public void Init(string _title, string _type)
	{
		m_titleLabel.GetComponent<UILabel> ().text = _title;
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
		if (m_UI_SATATE != UI_STATE.READY_TOUCH)		return;
		m_UI_SATATE = UI_STATE.CLOSE_ANI;

		GetComponent<UIPlayTween> ().Play (true);
	}

	public void Closed()
	{
		if (m_sprite_shadow.GetComponent<UISprite> ().alpha < 0.1f)
		{
			m_UI_SATATE = UI_STATE.CLOSED;
			Destroy (this.gameObject);
		}
	}
}
