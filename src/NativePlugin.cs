/*
 * Static wrappers over two native screen-size functions linked into the app binary through
 * "__Internal".
 */
using UnityEngine;
using System.Runtime.InteropServices;
public class NativePlugin{
	[DllImport ("__Internal")] private static extern int getScreenSizeX_();
	[DllImport ("__Internal")] private static extern int getScreenSizeY_();
     
    public static int getScreenSizeX(){
		return getScreenSizeX_();
	}
    public static int getScreenSizeY(){
        return getScreenSizeY_();
    }
}
