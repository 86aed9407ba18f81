/*
 * Gives UI windows an entrance animation with iTween over 0.3 seconds. expand grows an object from
 * zero scale to full size, and dropDown slides it from 1200 units above down to its local origin.
 */
using UnityEngine;

public static class WindowControl  {
    public static void expand(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
        iTween.ScaleTo(obj, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f, "delay", 0.0f));
    }
    public static void dropDown(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        obj.transform.localPosition = new Vector3(0.0f, 1200.0f, 0.0f);
        iTween.MoveTo(obj, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "delay", 0.0f, "islocal", true));
    }
}
