/*
 * Serializable struct wrapping a single int array, m_nbuycheck.
 */
using System;

[Serializable]
public struct CharacterCheck
{
    public int[] m_nbuycheck;
}
