using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class NickNameChecker { public static bool badNameCheck(string nick) => false; }
