/*
 * On Start, finds a skin style through iGUIStyleFinder and assigns it to the button.
 */
using UnityEngine;

[AddComponentMenu("iGUI Helper/iGUIButton/Style Changer")]
public class iGUIButtonStyleChanger : iGUIStyleFinder
{
	private iGUI.iGUIButton _button;

	private void Start()
	{
		FindStyle();
		
		_button = gameObject.GetComponent<iGUI.iGUIButton>();
		_button.style = Style;
	}
}
