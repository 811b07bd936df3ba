/*
 * Static helpers that scale coordinates from an 800 by 480 reference layout to the current screen
 * size, plus an instance check for the Escape key.
 */
using UnityEngine;

public class Utils
{


    public static float getX(float valX)
    {

        // Example: valX 400 on a 1920-wide screen gives per 50 and a result of 960. percX computes
        // the same value.
        float per = ((valX / 800.0f) * 100);
        return ((per / 100.0f) * Screen.width);
    }

    public static float getY(float valY)
    {

        float per = ((valY / 480.0f) * 100);

        return ((per / 100.0f) * Screen.height);
    }

	public bool isBackKeyPressed () {
		return Input.GetKeyDown (KeyCode.Escape);
	}

    /* Screen Width Percentage */
    public static float percX(float valX)
    {
        float per = ((valX / 800.0f) * 100);
        return ((per / 100.0f) * Screen.width);
    }

    /* Screen height Percentage */
    public static float percY(float valY)
    {
        float per = ((valY / 480.0f) * 100);
        return ((per / 100.0f) * Screen.height);
    }
}
