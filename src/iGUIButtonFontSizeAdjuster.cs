/*
 * On Start, gives the button a font of global size times FontSizeFactor; 15 × 1.5 truncates to 22.
 */
using UnityEngine;

[AddComponentMenu("iGUI Helper/iGUIButton/Fontsize Adjuster")]
public class iGUIButtonFontSizeAdjuster : MonoBehaviour
{
	public float FontSizeFactor = 1f;
	
	private iGUI.iGUIButton _button;
	
	private void Start()
	{
		_button = gameObject.GetComponent<iGUI.iGUIButton>();
		AdjustFontSize();
	}
	
	private void AdjustFontSize()
	{
		int size = (int)(FontsManager.CurrentGlobalFontSize * FontSizeFactor);
		_button.style.font = FontsManager.GetFont(size);
	}
}
