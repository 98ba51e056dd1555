/*
 * Lists publisher identifiers; the names are used as they stand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public enum PublisherType { Pelnono, Garrono, Lanlarel, Beltenex, Beltenexmolpay, Linevungle }
