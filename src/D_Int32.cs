/// <summary>
/// Wraps one int with implicit conversions to and from int, so it is used like an int; ToString
/// prints the plain number.
/// </summary>
public struct D_Int32
{
    private int m_value;

    public static implicit operator D_Int32(int value)
    {
        D_Int32 _result;
        _result.m_value = value;
        return _result;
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
