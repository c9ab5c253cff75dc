using System.Drawing;

namespace WeltaDor.Properties
{
    internal static partial class Resources
    {
        /// <summary>The bill forms' button images (插入, 删除, 搜索): blank 16×16 placeholders.</summary>
        internal static Bitmap add { get { return new Bitmap(16, 16); } }

        internal static Bitmap trash { get { return new Bitmap(16, 16); } }

        internal static Bitmap Search { get { return new Bitmap(16, 16); } }
    }
}
