// Stand-in for the engine's immediate-mode GUI (UnityEngine.GUI): buttons clicked by label through the
// player's `click`, and boxes recorded so a caller can read what the last OnGUI phase drew.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        internal static bool _clicked;
        static int _frame = -1;
        static readonly List<string> _boxes = new List<string>();
        static GUI() { Engine.OnReset += () => { _boxes.Clear(); _frame = -1; _clicked = false; }; }
        static void Begin() { if (_frame != Time.frameCount) { _frame = Time.frameCount; _boxes.Clear(); } }

        /// <summary>Stand-in only: the labels of the boxes drawn in the last frame's OnGUI phase.</summary>
        public static IReadOnlyList<string> Boxes => _frame == Time.frameCount ? _boxes.ToArray() : new string[0];

        public static bool Button(Rect position, string text)
        {
            Begin();
            if (Engine._pendingGuiClick == null || text != Engine._pendingGuiClick) return false;
            _clicked = true;
            return true;
        }
        public static void Box(Rect position, string text) { Begin(); _boxes.Add(text); }
    }
}
