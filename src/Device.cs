using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class Device { public static void ShareText(string subject, string text) { } }
