/*
 * On Start, gives the label a font of global size times FontSizeFactor; 15 × 1.5 truncates to 22.
 */
using UnityEngine;

[AddComponentMenu("iGUI Helper/iGUILabel/Fontsize Adjuster")]
public class iGUILabelFontSizeAdjuster : MonoBehaviour
{
	public float FontSizeFactor = 1f;

	private iGUI.iGUILabel _label;
	
	private void Start()
	{
		_label = gameObject.GetComponent<iGUI.iGUILabel>();
		AdjustFontSize();
	}
	
	private void AdjustFontSize()
	{
		int size = (int)(FontsManager.CurrentGlobalFontSize * FontSizeFactor);
		_label.style.font = FontsManager.GetFont(size);
	}
}
