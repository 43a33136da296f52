using System;
using System.Drawing;

namespace Velnetix.Ehc.UI.Controls.Properties
{
    internal class Resources
    {
        internal static Bitmap H_Copy_P { get { throw new NotImplementedException(); } }
        internal static Bitmap H_Copy_H { get { throw new NotImplementedException(); } }
        internal static Bitmap H_Copy_N { get { throw new NotImplementedException(); } }
        internal static Bitmap H_Search_P { get { throw new NotImplementedException(); } }
        internal static Bitmap H_Search_H { get { throw new NotImplementedException(); } }
        internal static Bitmap H_Search_N { get { throw new NotImplementedException(); } }
        internal static Bitmap H_unPin_P { get { throw new NotImplementedException(); } }
        internal static Bitmap H_unPin_H { get { throw new NotImplementedException(); } }
        internal static Bitmap H_unPin_N { get { throw new NotImplementedException(); } }
        internal static Bitmap H_Pin_P { get { throw new NotImplementedException(); } }
        internal static Bitmap H_Pin_H { get { throw new NotImplementedException(); } }
        internal static Bitmap H_Pin_N { get { throw new NotImplementedException(); } }
        internal static Bitmap H_Close_P { get { throw new NotImplementedException(); } }
        internal static Bitmap H_Close_H { get { throw new NotImplementedException(); } }
        internal static Bitmap H_Close_N { get { throw new NotImplementedException(); } }
    }
}
