using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

[Serializable] public struct CharacterCheck { public int[] m_nbuycheck; }
