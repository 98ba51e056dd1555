using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

[Serializable] public struct CharacterSelectCheck { public int[] m_nSelectCheck; }
