/*
 * Init hides the row template and requests the ranking; the RANKING reply rebuilds the list, and
 * any other message goes to the shared default handler.
 */
using UnityEngine;
using System.Collections.Generic;

// the weekly ranking: the players by their weekly best (score_week), and the player's own row
public class ScriptPopupMultiRanking : ScriptPopupBase, MonoBehaviour_Event
{
	public GameObject m_grid;
	public GameObject m_RowBase;
	public GameObject m_MyRow;

	private List<GameObject> m_list_row = new List<GameObject>();

	public void Init(bool isGameOver)
	{
		m_RowBase.SetActive(false);
		Net_ST.I.Call_Ranking(this);
	}

	// RANKING|my rank|my score|count|rank|nick|score|...
	public void Event(MSG_TYPE _msg_type, MSG_paser _msg)
	{
		switch (_msg_type)
		{
		case MSG_TYPE.RANKING:
			{
				// Tokens are read in a fixed order: own rank, own score, entry count, then three
				// tokens per entry.
				int _my_rank = int.Parse(_msg.NextToken());
				string _my_score = _msg.NextToken();
				int _count = int.Parse(_msg.NextToken());

				// Rows from an earlier reply are destroyed first so a repeated reply does not
				// stack rows.
				foreach (GameObject _row in m_list_row)
				{
					Destroy(_row);
				}
				m_list_row.Clear();

				for (int i = 0; i < _count; i++)
				{
					GameObject _row = Instantiate(m_RowBase);
					_row.name = "Row_" + i;
					_row.transform.parent = m_grid.transform;
					// Reparenting keeps the world scale, so local scale is reset to one to match
					// the grid.
					_row.transform.localScale = Vector3.one;
					// Arguments evaluate left to right, so the three tokens land as rank, nick,
					// score.
					SetRow(_row, _msg.NextToken(), _msg.NextToken(), _msg.NextToken());
					_row.SetActive(true);
					m_list_row.Add(_row);
				}
				m_grid.GetComponent<UIGrid>().Reposition();

				// A rank of zero or below, such as -1, shows "-"; the nick comes from the stored
				// player data rather than the message.
				SetRow(m_MyRow, _my_rank > 0 ? _my_rank.ToString() : "-", STD.I.m_myNick, _my_score);
				STD.I.PLAYING_RANK = _my_rank;
			}
			break;
		default:
			STM.I.Default_Event(this, transform, _msg_type, _msg);
			break;
		}
	}

	void SetRow(GameObject _row, string _rank, string _nick, string _score)
	{
		_row.transform.Find("Label_Rank").GetComponent<UILabel>().text = _rank;
		_row.transform.Find("Label_Nick").GetComponent<UILabel>().text = _nick;
		_row.transform.Find("Label_Score").GetComponent<UILabel>().text = _score;
	}
}
