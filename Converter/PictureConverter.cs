/*
 * Turns a System.Drawing image into an OLE picture through AxHost's protected static conversion
 * helper.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Converter
{
    internal class PictureConverter : AxHost
    {
        /// <summary>
        /// Private, so the class is never instantiated.
        /// </summary>
        private PictureConverter() : base(null) {}   // prevents default constructor 

        public static stdole.IPictureDisp ToPictureDisp(Image image)
        {
            return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
        }
    }
}
