/*
 * Holds the logo scene's root element. It publishes the most recently awakened instance through
 * getInstance, which returns null before Awake.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

public class iGUICode_SkunkLogo : MonoBehaviour {

	[HideInInspector] public iGUI.iGUIRoot root1;
	
// Use this for shared initialization	
	void Awake(){
		instance = this;
	}
	
	// Manager
	private static iGUICode_SkunkLogo instance;
	
	public static iGUICode_SkunkLogo getInstance(){
		return instance;
	}
	
}
