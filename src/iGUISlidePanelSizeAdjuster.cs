using UnityEngine;

[AddComponentMenu("iGUI Helper/iGUISlidePanel/Size Adjuster")]
public class iGUISlidePanelSizeAdjuster : iGUIStyleFinder
{
	public Vector2 DesignedForResolution = new Vector2(480f, 320f);
	
	// Static like the shared skin's styles that they are read from, so that a second panel or a
	// new load of the scene does not take the sizes already scaled for its originals.
	private static Vector2 _originalWidthAndHeightSelected;
	private static Vector2 _originalWidthAndHeightNonSelected;
	
	private float _originalControlPanelHeight;
	
	private iGUI.iGUISlidePanel _slidePanel;

	private void Start()
	{
		Debug.LogError("Not working correctly atm. Don't use !");
		_slidePanel = gameObject.GetComponent<iGUI.iGUISlidePanel>();
		
		_originalControlPanelHeight = _slidePanel.controlPanelHeight;
		
		// Original sizes must be captured, once, before AdjustSize overwrites the fixed sizes on
		// the shared skin styles.
		if (_originalWidthAndHeightSelected.x == 0f)
		{
			FindOriginalWidthAndHeight();
		}
		AdjustSize();
	}
	
	private void AdjustSize()
	{
		Vector2 scale = new Vector2(Screen.width / DesignedForResolution.x, Screen.height / DesignedForResolution.y);
		
		// StyleName is overwritten here, so the inspector value is lost after Start.
		StyleName = "SlidePanelSelected";
		FindStyle();
		
		// Width and height scale independently, unlike the other adjusters, so the aspect can
		// change.
		Style.fixedWidth = _originalWidthAndHeightSelected.x * scale.x;
		Style.fixedHeight = _originalWidthAndHeightSelected.y * scale.y;
		
		_slidePanel.selectedStyle = Style;
		
		
		StyleName = "SlidePanelNonSelected";
		FindStyle();
		
		Style.fixedWidth = _originalWidthAndHeightNonSelected.x * scale.x;
		Style.fixedHeight = _originalWidthAndHeightNonSelected.y * scale.y;
		
		
		_slidePanel.nonSelectedStyle = Style;
		
		// Panel height is scaled by the horizontal factor.
		_slidePanel.controlPanelHeight = _originalControlPanelHeight * scale.x;
	}
	
	private void FindOriginalWidthAndHeight()
	{
		StyleName = "SlidePanelSelected";
		FindStyle();
		_originalWidthAndHeightSelected = new Vector2(Style.fixedWidth, Style.fixedHeight);
		
		StyleName = "SlidePanelNonSelected";
		FindStyle();
		_originalWidthAndHeightNonSelected = new Vector2(Style.fixedWidth, Style.fixedHeight);
	}
}
