/*
 * Holds the iGUI root of its scene and exposes the last awakened instance through getInstance.
 */
using UnityEngine;

public class iGUICode_Init : MonoBehaviour
{

	[HideInInspector]
	public iGUI.iGUIRoot root1;

	static iGUICode_Init instance;

	void Awake ()
	{
		instance = this;
	}

	public static iGUICode_Init getInstance ()
	{
		return instance;
	}
}
