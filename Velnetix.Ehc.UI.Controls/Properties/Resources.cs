using System;
using System.Drawing;
using System.IO;

namespace Velnetix.Ehc.UI.Controls.Properties
{
    /// <summary>
    /// Images of the hover control strip, embedded as PNG files from the project's Resources
    /// folder. No art exists for them: each is a blank placeholder of its button's size.
    /// </summary>
    internal class Resources
    {
        private const string RESOURCE_PREFIX = "Velnetix.Ehc.UI.Controls.Resources.";

        internal static Bitmap H_Copy_P { get { return GetBitmap("H_Copy_P"); } }
        internal static Bitmap H_Copy_H { get { return GetBitmap("H_Copy_H"); } }
        internal static Bitmap H_Copy_N { get { return GetBitmap("H_Copy_N"); } }
        internal static Bitmap H_Search_P { get { return GetBitmap("H_Search_P"); } }
        internal static Bitmap H_Search_H { get { return GetBitmap("H_Search_H"); } }
        internal static Bitmap H_Search_N { get { return GetBitmap("H_Search_N"); } }
        internal static Bitmap H_unPin_P { get { return GetBitmap("H_unPin_P"); } }
        internal static Bitmap H_unPin_H { get { return GetBitmap("H_unPin_H"); } }
        internal static Bitmap H_unPin_N { get { return GetBitmap("H_unPin_N"); } }
        internal static Bitmap H_Pin_P { get { return GetBitmap("H_Pin_P"); } }
        internal static Bitmap H_Pin_H { get { return GetBitmap("H_Pin_H"); } }
        internal static Bitmap H_Pin_N { get { return GetBitmap("H_Pin_N"); } }
        internal static Bitmap H_Close_P { get { return GetBitmap("H_Close_P"); } }
        internal static Bitmap H_Close_H { get { return GetBitmap("H_Close_H"); } }
        internal static Bitmap H_Close_N { get { return GetBitmap("H_Close_N"); } }

        /// <summary>
        /// A new bitmap on each read, as a generated resource class gives; it holds no stream.
        /// </summary>
        private static Bitmap GetBitmap(string name)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(RESOURCE_PREFIX + name + ".png"))
            using (Bitmap image = new Bitmap(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
