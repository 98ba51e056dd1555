/*
 * Shared constants: a character count of 21, which matches the 21 CharacterValue members and sizes
 * the selection slots and saved selection flags; a continue limit of 2; and a value per rocket, 0
 * for the first and 1000 for each other.
 */
using UnityEngine;


struct GOROCKET_Defines
{
    public static int nCharacterCount = 21;

    public static int nMaxContinueCount = 2;


    public enum CharacterValue
    {
        eRocket1 = 0,
        eRocket2 = 1000,
        eRocket3 = 1000,
        eRocket4 = 1000,
        eRocket5 = 1000,
        eRocket6 = 1000,
        eRocket7 = 1000,
        eRocket8 = 1000,
        eRocket9 = 1000,
        eRocket10 = 1000,
        eRocket11 = 1000,
        eRocket12 = 1000,
        eRocket13 = 1000,
        eRocket14 = 1000,
        eRocket15 = 1000,
        eRocket16 = 1000,
        eRocket17 = 1000,
        eRocket18 = 1000,
        eRocket19 = 1000,
        eRocket20 = 1000,
        eRocket21 = 1000
    }

};
