/*
 * init_fly sets the path and callback, and takes the icon sprite from the item table's column 3 on
 * the row whose column 0 matches the id. Update then moves the icon linearly over m_fly_time
 * seconds.
 */
using UnityEngine;

// 아이템 아이콘이 시작 위치에서 끝 위치로 날아간 뒤, 끝 이벤트를 부르고 없어짐
public class ScriptFlyItem : MonoBehaviour {

	public GameObject m_sprite_icon;
	private const float m_fly_time = 0.5f;

	private Vector3 m_pos_start;
	private Vector3 m_pos_end;
	private EventDelegate m_end_ED = null;
	private float m_time = 0;

	public void init_fly(MonoBehaviour _sender, Vector3 _pos_start, Vector3 _pos_end, string _item_id, EventDelegate _end_ED)
	{
		m_pos_start = _pos_start;
		m_pos_end = _pos_end;
		m_end_ED = _end_ED;
		m_time = 0;

		int _row = STM.I.Table_FindRow ("item", 0, _item_id);
		// An id not in the table keeps the current sprite.
		if (_row >= 0)
		{
			m_sprite_icon.GetComponent<UISprite> ().spriteName = STM.I.Table_Text ("item", 3, _row);
		}
		m_sprite_icon.transform.position = m_pos_start;
	}

	// Update is called once per frame
	void Update()
	{
		m_time += Time.deltaTime;
		// Lerp clamps to the end point, so a frame reaching 0.6 s places the icon exactly at the
		// target before the callback runs.
		m_sprite_icon.transform.position = Vector3.Lerp (m_pos_start, m_pos_end, m_time / m_fly_time);

		if (m_time >= m_fly_time)
		{
			if (m_end_ED != null)
			{
				m_end_ED.Execute ();
			}
			Destroy (this.gameObject);
		}
	}
}
