/*
 * Each frame, enables the button's UIPlaySound only while STD.I.OPTION_FX is on.
 */
using UnityEngine;

[RequireComponent(typeof(UIPlaySound))]
public class UIPlaySoundExtension : MonoBehaviour {

	UIPlaySound m_target;

	/// <summary>
	/// Starts true, so the component is first changed only once the option reads false.
	/// </summary>
	bool m_beforState = true;

	// Use this for initialization
	void Start () {
		m_target = GetComponent<UIPlaySound>();

		if( m_target == null ) {
			enabled = false;
			return;
		}

		Switcher();
	}
	
	// Update is called once per frame
	void Update () {
		Switcher();
	}

	void Switcher () {
		if (STD.I.OPTION_FX == m_beforState) return;

		m_beforState = STD.I.OPTION_FX;
		m_target.enabled = m_beforState;
	}
}
