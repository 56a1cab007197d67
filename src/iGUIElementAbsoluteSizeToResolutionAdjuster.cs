using UnityEngine;

[AddComponentMenu("iGUI Helper/iGUIElement/Absolute Size to Resolution Adjuster")]
public class iGUIElementAbsoluteSizeToResolutionAdjuster : MonoBehaviour
{
	public Vector2 DesignedForResolution = new Vector2(480f, 320f);
	
	private Rect _originalPositionAndSize;
	private iGUI.iGUIElement _element;
	private iGUI.iGUIRoot _root;

	
	private void Start()
	{
		GameObject rootGO = GameObject.Find("iGUI Root");
		if (rootGO == null)
		{
			Debug.LogError("Root not found");
			return;
		}
		
		_root = rootGO.GetComponent<iGUI.iGUIRoot>();
		_root.resolutionChangeCallback += OnResolutionChange;

		_element = gameObject.GetComponent<iGUI.iGUIElement>();		
		
		_originalPositionAndSize = _element.positionAndSize;
		
		AdjustSize();
	}
	
	private void AdjustSize()
	{
		// Either width or height between -2 and 2 marks a relative size, and the element is then
		// left as designed.
		if ((_element.positionAndSize.width > -2f && _element.positionAndSize.width < 2f) ||
			(_element.positionAndSize.height > -2f && _element.positionAndSize.height < 2f))
		{
			Debug.LogWarning("Script not intended for relative Sizes. Please use absolute values.");
			return;
		}
		// automatically resize GUI based on resolution change
		Vector2 scale = new Vector2(Screen.width / DesignedForResolution.x, Screen.height / DesignedForResolution.y);

		// to handle small and tall screens, use the smaller scale, *and* we don't want
		// to change some things (e.g. width it size), so handle that too: the position stays as it
		// is now, which a position adjuster on the same element may have set
		Rect positionAndSize = _originalPositionAndSize;
		positionAndSize.x = _element.positionAndSize.x;
		positionAndSize.y = _element.positionAndSize.y;
		
		// The larger axis scale is used for both dimensions, keeping the aspect; e.g. 480x640
		// gives (1, 2), so a 100x50 rect becomes 200x100.
		if (scale.x >= scale.y)
		{
			// very wide
			positionAndSize.width *= scale.x;
			positionAndSize.height *= scale.x;
		}
		else
		{
			// very tall
			positionAndSize.width *= scale.y;
			positionAndSize.height *= scale.y;
		}
		
		_element.setPositionAndSize(positionAndSize);
		
		
	}
	
	private void OnDestroy()
	{
		if (_root != null)
		{
			_root.resolutionChangeCallback -= OnResolutionChange;
		}
	}
	
	private void OnResolutionChange(iGUI.iGUIElement caller)
	{
		AdjustSize();
		_root.refresh();
	}
}
