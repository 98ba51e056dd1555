using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class CsvParser { public string[][] Parse(System.IO.TextReader reader) => null; }
