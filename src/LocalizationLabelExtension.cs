/*
 * Translates the UILabel's text through STM.I.Trans at start, then again in any frame where the
 * text has changed.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LocalizationLabelExtension : MonoBehaviour {

	string m_beforText;

	UILabel m_target;

	int m_langX;

	// Use this for initialization
	void Start () {
		m_langX = STM.I.Lang_X;

		m_target = GetComponent<UILabel>();

		if( m_target == null && m_langX == 0 ) {
			enabled = false;
			return;
		}

		Localization();
	}
	
	// Update is called once per frame
	void Update () {
		Localization();
	}

	void Localization(){
		// The text still matching the last translated result means nothing new was assigned, so it
		// is not translated again.
		if( m_beforText == m_target.text ) return;
		
		m_target.text = STM.I.Trans( m_target.text );

		m_beforText = m_target.text;
	}
}
