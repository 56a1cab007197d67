/*
 * On Start, finds a skin style through iGUIStyleFinder and assigns it to the label.
 */
using UnityEngine;

[AddComponentMenu("iGUI Helper/iGUILabel/Style Changer")]
public class iGUILabelStyleChanger : iGUIStyleFinder
{
	private iGUI.iGUILabel _label;

	private void Start()
	{
		FindStyle();
		_label = gameObject.GetComponent<iGUI.iGUILabel>();
		_label.style = Style;
	}
}
