using UnityEngine;

[AddComponentMenu("iGUI Helper/iGUIElement/Absolute Position to Resolution Adjuster")]
public class iGUIElementAbsolutePositionToResolutionAdjuster : MonoBehaviour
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
		
		AdjustPosition();
	}
	
	private void AdjustPosition()
	{
		// Values between -2 and 2 are treated as relative coordinates and left untouched, so
		// either axis in that range skips the whole adjustment.
		if ((_element.positionAndSize.x > -2f &&
			 _element.positionAndSize.x < 2f) ||
			(_element.positionAndSize.y > -2f &&
			 _element.positionAndSize.y < 2f))
		{
			Debug.LogWarning("Script not intended for relative Positions. Please use absolute values.");
			return;
		}
		
		
		// Example: at 960x480 the scale is (2, 1.5); the larger factor 2 is used for both x and y.
		Vector2 scale = new Vector2(Screen.width / DesignedForResolution.x, Screen.height / DesignedForResolution.y);

		// to handle small and tall screens, use the smaller scale, *and* 
		// we don't want to change some things (e.g. width it size), so handle that too: the size
		// stays as it is now, which a size adjuster on the same element may have set
		Rect positionAndSize = _originalPositionAndSize;
		positionAndSize.width = _element.positionAndSize.width;
		positionAndSize.height = _element.positionAndSize.height;
		// The comments say smaller scale, but the branch keeps the larger one.
		if (scale.x >= scale.y)
		{
			// very wide
			positionAndSize.x *= scale.x;
			positionAndSize.y *= scale.x;
		}
		else
		{
			// very tall
			positionAndSize.x *= scale.y;
			positionAndSize.y *= scale.y;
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
		AdjustPosition();
		// Refreshing the root makes the new rect take effect after a resolution change.
		_root.refresh();
	}
}
