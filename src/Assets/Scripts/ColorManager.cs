using UnityEngine;
using System.Collections.Generic;

public class ColorManager : MonoBehaviour {
    private static readonly float colorSaturation = 0.9f;	// Saturation value for the HSV color system
    private static readonly float colorValue = 0.8f;	// Color value for the HSV color system
    
	public static readonly List<Color> pastelColorList = new List<Color> {
		new Color32(255, 173, 197, 255),
		new Color32(184, 243, 184, 255),
		new Color32(255, 169, 176, 255),
		new Color32(204, 209, 255, 255),
		new Color32(255, 221, 166, 255),
		new Color32(252, 158, 189, 255),
		new Color32(255, 204, 204, 255),
		new Color32(168, 200, 249, 255),
		new Color32(194, 224, 186, 255),
		new Color32(236, 175, 181, 255),
		new Color32(235, 219, 196, 255),
		new Color32(187, 209, 232, 255),
		new Color32(248, 229, 208, 255),
		new Color32(200, 238, 157, 255),
		new Color32(169, 226, 197, 255),
		new Color32(198, 214, 247, 255),
		new Color32(255, 189, 189, 255),
		new Color32(145, 151, 181, 255),
		new Color32(152, 223, 216, 255),
		new Color32(247, 185, 217, 255),
		new Color32(171, 149, 212, 255),
		new Color32(221, 221, 255, 255),
		new Color32(255, 221, 221, 255),
		new Color32(157, 221, 233, 255),
		new Color32(255, 175, 204, 255)
	};  // List of colors in pastel color for various object
    
    public static Color getColorFromHue(float colorHue) {	// Get color from the hue value
        return Color.HSVToRGB(colorHue, colorSaturation, colorValue);	// Return converted color from the HSV values
    }
}
