using UnityEngine;
using System.Collections.Generic;
using iGUI;

public class FontsManager : MonoBehaviour
{
    /// <summary>
    /// Sorted by size, so the closest-size search can stop at the first larger key. It is null
    /// until Start runs.
    /// </summary>
    private static SortedList<int, Font> FontsList; //Define a SIZE => FONT mapping
    private iGUIRoot _root;
    private GUISkin _skin;

    public int[] InspectorFontsSizes;
    public Font[] InspectorFonts;
    public static bool AutoAdjustIGUIRootFontSize = true;
    public static int CurrentGlobalFontSize
    {
        get;
        private set;
    }

    void Awake()
    {
        // Kept across scenes so OnLevelWasLoaded can resize each new scene's skin.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        FontsList = new SortedList<int, Font>();
        for (int i = 0; i < InspectorFontsSizes.Length; i++)
        {
            // Both arrays are paired by index and must match in length; a repeated size makes Add
            // throw.
            FontsList.Add(InspectorFontsSizes[i], InspectorFonts[i]);
        }  
    }
	
    /// <summary>
    /// Returns a font with a specific size, 
    /// retrieved from the FontsList using SIZE as KEY. 
    /// 
    /// If the size is not present, then
    /// returns a new empty font
    /// </summary>
    public static Font GetFont(int size)
    {
        // When no entry matches, this new empty font is returned.
        Font font = new Font();
        //First, adjust the wanted Font size to the closest available choice
        size = GetClosestAvailableFontSize(size);
        
        if (FontsList.ContainsKey(size))
        {
            FontsList.TryGetValue(size, out font);
        }
        else
        {
            Debug.LogWarning("Desired FontSize (" + size + ") not in List");
        }
        return font;
    }
	
    /// <summary>
    /// Returns the size in <CODE>FontsList</CODE> that is closest to the desired size
    /// </summary>
    /// <param name="size"></param>
    private static int GetClosestAvailableFontSize(int size)
    {
        // An empty list returns 0.
        int closest = 0;
        foreach (int i in FontsList.Keys)
        {
            if (i > size)
            {
                //Find the closest one
                int diff1 = Mathf.Abs(i - size);
                int diff2 = Mathf.Abs(closest - size);

                // With sizes 12, 16, 20 and a request of 15, 16 is chosen (1 away, against 3). A
                // tie picks the larger size; a request beyond every key gets the largest.
                if (diff1 <= diff2) { closest = i; }
                break;
            }
            closest = i;
        }
        return closest;
    }

    /// <summary>
    /// Modifies the size of the Unity GUISkin uses in the current game scene. 
    /// 
    /// Changing the skin of the iGUIRoot to a manually created one will
    /// crash the application.
    /// 
    /// This method gets the iGUIRoot from the scene,
    /// modifies its skin font size USING the FontsList.
    /// 
    /// <strong>Note: HorizontalLayout / VerticalLayout elements MIGHT
    /// depend on for size positionning the font size of the skin. Changing the size of
    /// the skin could break them.
    /// </strong>
    /// </summary>
    private void AdjustRootFontSize()
    {
        GameObject iGUIRootObj = GameObject.Find("iGUI Root");
        if (iGUIRootObj == null) {return;}
        _root = iGUIRootObj.GetComponent<iGUIRoot>();

        if (_root != null)
        {
            _skin = _root.guiSkin;
            // Scales 15 points at 480 pixels wide: a 960-pixel screen gives 30, then the closest
            // available size is used.
            CurrentGlobalFontSize = (int)(Screen.width / 480.0f * 15.0f);
            _skin.font = GetFont(CurrentGlobalFontSize);
        }
        else
        {
            Debug.LogWarning("No iGUI Root found");
        }
    }

    void OnLevelWasLoaded()
    {
        // Static, so turning it off affects every later scene load.
        if (AutoAdjustIGUIRootFontSize)
        {
            AdjustRootFontSize();
        }

    }
}
