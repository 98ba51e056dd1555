using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class MSG_paser
{
    public MSG_paser(string text, int start) { }
    public string NextToken() => null;
    public string GetText() => null;
    public void Skip(int count) { }
}
