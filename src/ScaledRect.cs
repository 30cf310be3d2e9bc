/*
 * Scales a rectangle laid out for a 1280 by 800 screen to the current screen: x 640 on a 1920-wide
 * screen becomes 960.
 */
using UnityEngine;

public class ScaledRect {
	
	public static float customWidth = 1280;
	public static float customHeight = 800;
	public static Rect scaledRect(float x, float y, float width, float height)
    {
		x = x * Screen.width/customWidth;
        y = y * Screen.height/customHeight;
        width = width * Screen.width/customWidth;
        height = height * Screen.height/customHeight;
        Rect selfRect = new Rect(x,y,width,height);
        return selfRect;
    }
	
}
