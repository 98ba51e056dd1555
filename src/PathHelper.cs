/*
 * Exposes Unity's persistent data path through a static property.
 */
using UnityEngine;

public static class PathHelper
{
    public static string persistentDataPath
    {
        get
        {
            return Application.persistentDataPath;
        }
    }
}
