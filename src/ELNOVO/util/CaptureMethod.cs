namespace ELNOVO.util
{
    /// <summary>
    /// How ScreenCaptureMgr takes a picture: render the camera into a texture, in the same frame.
    /// </summary>
    public enum CaptureMethod
    {
        RenderToTex_Synch
    }
}
