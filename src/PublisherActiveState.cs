/*
 * On Awake, sets the object's active state to IsActive, depending on whether the build's publisher
 * appears in Types.
 */
using UnityEngine;

public class PublisherActiveState : MonoBehaviour {
    public PublisherType[] Types;

    public bool InvertTypeCheck;

    public bool IsActive = true;

	void Awake() 
	{
		// Inverted mode applies IsActive only for publishers not listed, so an empty Types always
		// applies it.
		if (InvertTypeCheck)
		{
			foreach (var type in Types)
           	{
           	    if (G.BuildSettings.PublisherType == type)
				{
					return;
				}
        	}

			gameObject.SetActive (IsActive);
		} 
		else
		{
			foreach (var type in Types)
			{
				if (G.BuildSettings.PublisherType == type)
				{
					gameObject.SetActive (IsActive);
					break;
				}
			}
		}
	}
}
