/*
 * Receives network events and does nothing with any of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ScriptNet : MonoBehaviour_Event
{
    public void Event(MSG_TYPE _msg_type, MSG_paser _msg) { }
}
