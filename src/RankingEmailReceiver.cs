using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

// the main menu's mail box: the count of the mails read from the server goes to STD.I.m_myNewMail
public class RankingEmailReceiver : MonoBehaviour, MonoBehaviour_Event
{
    public void LoadMailList(int start, int count)
    {
        Net_ST.I.Call_MailList(this, start, count);
    }

    // MAIL_LIST|count|from|title|...
    public void Event(MSG_TYPE _msg_type, MSG_paser _msg)
    {
        if (_msg_type == MSG_TYPE.MAIL_LIST)
        {
            STD.I.m_myNewMail = _msg.NextToken();
        }
    }
}
