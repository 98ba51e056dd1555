using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class PathHelper { public static string persistentDataPath => null; }
