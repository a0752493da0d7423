// Stand-in for the IxvoLor screenshot helper (IxvoLor.Tools): a capture is a blank texture of the rect's size.
using UnityEngine;

namespace IxvoLor
{
    public static class Tools
    {
        public static Texture2D CaptureScreenshot2(Rect rect, bool mipmap) => new Texture2D((int)rect.width, (int)rect.height) { name = "Screenshot" };
    }
}
