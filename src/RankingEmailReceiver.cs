using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

// the main menu's mail box: the mails read from the server are kept for the mail view, their count goes to
// STD.I.m_myNewMail and the menu's mail-count label
public class RankingEmailReceiver : MonoBehaviour, MonoBehaviour_Event
{
    List<string[]> m_mails = new List<string[]>();

    public void LoadMailList(int start, int count)
    {
        Net_ST.I.Call_MailList(this, start, count);
    }

    // the opened mail view: one row a mail (sender, title) under its grid, from its row template
    public void Show_MailList(GameObject _popup)
    {
        if (_popup == null)
        {
            return;
        }

        Transform _grid = _popup.transform.Find("Grid");
        for (int i = 0; i < m_mails.Count; i++)
        {
            GameObject _row = Instantiate(_popup.transform.Find("Row").gameObject);
            _row.name = "Mail_" + i;
            _row.transform.parent = _grid;
            _row.transform.Find("Label_From").GetComponent<UILabel>().text = m_mails[i][0];
            _row.transform.Find("Label_Title").GetComponent<UILabel>().text = m_mails[i][1];
            _row.SetActive(true);
        }
        _grid.GetComponent<UIGrid>().Reposition();
    }

    // MAIL_LIST|count|from|title|...
    public void Event(MSG_TYPE _msg_type, MSG_paser _msg)
    {
        if (_msg_type == MSG_TYPE.MAIL_LIST)
        {
            STD.I.m_myNewMail = _msg.NextToken();
            GetComponent<SceneMain>().m_MailCount.text = STD.I.m_myNewMail;

            m_mails.Clear();
            for (int i = int.Parse(STD.I.m_myNewMail); i > 0; i--)
            {
                m_mails.Add(new string[] { _msg.NextToken(), _msg.NextToken() });
            }
        }
    }
}
