/*
 * Each property get builds a new blank 16×16 bitmap, so every caller receives its own instance.
 */
using System.Drawing;

namespace DorneRa.Properties
{
    /// <summary>
    /// 按钮图片（空白占位图）
    /// </summary>
    internal class Resources
    {
        internal static Bitmap ShowAll
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap ShowUnmatch
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
