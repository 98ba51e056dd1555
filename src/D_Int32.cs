using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public struct D_Int32
{
    int m_value;

    public static implicit operator D_Int32(int value)
    {
        D_Int32 _new;
        _new.m_value = value;
        return _new;
    }

    public static implicit operator int(D_Int32 value)
    {
        return value.m_value;
    }

    public override string ToString()
    {
        return m_value.ToString();
    }
}
