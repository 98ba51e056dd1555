/*
 * Receives server messages: Net_ST calls Event with each reply's type and a parser positioned at
 * its body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public interface MonoBehaviour_Event
{
    void Event(MSG_TYPE _msg_type, MSG_paser _msg);
}
