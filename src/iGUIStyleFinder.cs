/*
 * Base for components that fetch a GUIStyle by name from the skin of the scene object "iGUI Root".
 * FindStyle leaves the result in Style for subclasses. If StyleName is empty, it builds the name
 * from the loaded scene name and the element's variable name.
 */
using UnityEngine;

[AddComponentMenu("iGUI Helper/Style Finder")]
public class iGUIStyleFinder : MonoBehaviour
{
	public string StyleName = string.Empty;
	
	protected iGUI.iGUIRoot Root;
	protected GUISkin Skin;
	protected GUIStyle Style;
	protected string UsedStyleName;
	
	private iGUI.iGUIElement _element;

	public void FindStyle()
	{		
		Style = null;
		GameObject rootGO = GameObject.Find("iGUI Root");
		if (rootGO == null)
		{
			Debug.LogError("Root not found");
			return;
		}
		
		Root = rootGO.GetComponent<iGUI.iGUIRoot>();		
		
		_element = gameObject.GetComponent<iGUI.iGUIElement>();
		
		Skin = Root.guiSkin;
		UsedStyleName = StyleName;
		
		if (string.IsNullOrEmpty(StyleName))
		{
			// e.g. scene "Menu" and variable "playButton" give "Menu_playButton".
			UsedStyleName = Application.loadedLevelName + "_" + _element.variableName;
		}
		
		if (Skin == null)
		{
			Debug.LogError("Skin is null");
			return;
		}
		
		if (Skin.FindStyle(UsedStyleName) == null)
		{
			Debug.LogError("Style not found. Searched for Stylename: " + UsedStyleName);
			return;
		}
		
		// Style stays null on any early return above, not the style of an earlier call.
		Style = Skin.FindStyle(UsedStyleName);
	}
}
