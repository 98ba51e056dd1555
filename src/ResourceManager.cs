using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ResourceManager { public IEnumerator ProcessLoadTextureFromUrl(Texture2DRequest request) => null; }
