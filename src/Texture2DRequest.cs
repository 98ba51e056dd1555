/*
 * Pairs a URL, set once by the constructor, with a public Texture2D field that the constructor
 * leaves null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Texture2DRequest
{
    public Texture2DRequest(string url)
    {
        Url = url;
    }

    public string Url { get; private set; }
    public Texture2D Texture2D;
}
