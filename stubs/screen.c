/* Stand-in for the phone's native screen functions that NativePlugin binds from "__Internal":
   the stand-in phone's screen size in points (half the 1136 x 640 pixels of Screen). */
int getScreenSizeX_(void) { return 568; }
int getScreenSizeY_(void) { return 320; }
