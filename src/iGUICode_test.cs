/*
 * Holds references to one button, one panel and the root element. It publishes the most recently
 * awakened instance through getInstance, which returns null until Awake has run.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

public class iGUICode_test : MonoBehaviour {

	[HideInInspector] public iGUI.iGUIButton button1;
	[HideInInspector] public iGUI.iGUIPanel panel1;
	[HideInInspector] public iGUI.iGUIRoot root1;
	
// Use this for shared initialization	
	void Awake(){
		instance = this;
	}
	
	// Manager
	private static iGUICode_test instance;
	
	public static iGUICode_test getInstance(){
		return instance;
	}
	
}
