using UnityEngine;

namespace ELNOVO.util
{
    /// <summary>
    /// Captures part of what a camera sees, for the share image.
    /// </summary>
    public class ScreenCaptureMgr
    {
        public static ScreenCaptureMgr Inst = new ScreenCaptureMgr();

        /// <summary>
        /// Renders _camera into a screen-sized render texture and copies _rect of it into a new
        /// texture of the rect's size.
        /// </summary>
        public Texture2D GetPartialScreenshot(CaptureMethod _method, Rect _rect, Camera _camera)
        {
            RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
            _camera.targetTexture = rt;
            _camera.Render();

            RenderTexture.active = rt;
            Texture2D tex = new Texture2D((int)_rect.width, (int)_rect.height);
            tex.ReadPixels(_rect, 0, 0);
            tex.Apply();

            _camera.targetTexture = null;
            RenderTexture.active = null;
            Object.Destroy(rt);

            return tex;
        }
    }
}
