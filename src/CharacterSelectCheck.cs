/*
 * Serializable struct wrapping a single int array, m_nSelectCheck.
 */
using System;

[Serializable]
public struct CharacterSelectCheck
{
    public int[] m_nSelectCheck;
}
