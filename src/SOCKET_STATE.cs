/*
 * Three connection states for the socket: disconnected, connecting, or ready for messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public enum SOCKET_STATE { DISCONNECT, CONNECTING, MSGREADY }
