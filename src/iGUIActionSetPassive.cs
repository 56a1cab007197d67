/*
 * When triggered, sets every target element's passive flag to ShouldBePassive.
 */
using UnityEngine;

[AddComponentMenu("iGUI Helper/iGUIAction/Set Passive")]
public class iGUIActionSetPassive : iGUI.iGUIAction
{
	public bool ShouldBePassive;

	public override void act(iGUI.iGUIElement caller)
	{
		foreach (var item in targets)
		{
			item.passive = ShouldBePassive;
		}
	}
}
