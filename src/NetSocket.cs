using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

// on GUI_Mgr: hands the server's replies out on the main thread, each frame
public class NetSocket : MonoBehaviour
{
    void Update()
    {
        Net_ST.I.Update_Socket();
    }
}
