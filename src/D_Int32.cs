using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public struct D_Int32
{
    public static implicit operator D_Int32(int value) => default;
    public static implicit operator int(D_Int32 value) => 0;
    public override string ToString() => null;
}
