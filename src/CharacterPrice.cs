/*
 * Serializable class wrapping a single int array, m_price.
 */
using System;

[Serializable]
public class CharacterPrice
{
    public int[] m_price;
}
