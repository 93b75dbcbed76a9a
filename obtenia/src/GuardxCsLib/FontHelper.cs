using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace GuardxCsLib
{
    public static class FontHelper
    {
        [DllImport("libfontconfig.so.1")]
        private static extern IntPtr FcConfigGetCurrent();

        [DllImport("libfontconfig.so.1")]
        private static extern bool FcConfigAppFontAddFile(IntPtr config, string file);

        /// <summary>
        /// Loads an embedded font. Mono draws the glyphs of a private collection as empty boxes, so
        /// there the font file is also handed to fontconfig and the family is taken by its name.
        /// </summary>
        public static FontFamily LoadFontFamily(byte[] fontData, out PrivateFontCollection pfc)
        {
            string file = Path.Combine(Path.GetTempPath(), "font-" + fontData.Length + ".ttf");
            // Written once: velletec and the obtenia it starts share the file, and rewriting it
            // under a program that has it mapped crashes that program's text drawing.
            if (!File.Exists(file) || new FileInfo(file).Length != fontData.Length)
            {
                File.WriteAllBytes(file, fontData);
            }
            pfc = new PrivateFontCollection();
            pfc.AddFontFile(file);
            FontFamily family = pfc.Families[0];
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                FcConfigAppFontAddFile(FcConfigGetCurrent(), file);
                family = new FontFamily(family.Name);
            }
            return family;
        }
    }
}
