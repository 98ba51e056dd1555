using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

[Serializable] public class CharacterPrice { public int[] m_price; }
