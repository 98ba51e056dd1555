/*
 * Three service kinds, numbered 0 to 2 in declaration order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public enum ServiceType { Google, GameCenter, Facebook }
