/*
 * Holds shared look-and-feel values as static fields: layout sizes, colors, a text rendering hint
 * and fonts. Dialogs and controls read them, for example AuthorizationDialog's button height and
 * title font. Two font families are loaded from embedded resources during type initialization, and
 * most custom fonts are built on them. The first access to any member therefore triggers that
 * loading.
 */
using System.Drawing;
using System.Drawing.Text;
using GuardxCsLib;

namespace velletec
{
    internal static class DORLERIAStyle
    {
        /// <summary>
        /// These are filled through the out parameters of FontHelper.LoadFontFamily below and are
        /// not assigned anywhere else in this class.
        /// </summary>
        public static PrivateFontCollection pfcRegular;
        public static PrivateFontCollection pfcIcon;

        public static int panelContentHeigth = 545;
        public static int panelContentWidth = 1024;

        public static int buttonHeight = 40;
        public static int textboxHeight = 50;
        public static int comboboxHeight = 39;

        public static Color White = Color.FromArgb(255, 255, 255);
        public static Color Black = Color.FromArgb(0, 0, 0);
        public static Color BackgroundGrey = Color.FromArgb(239, 239, 239);
        public static Color DarkGrey = Color.FromArgb(0x5d, 0x5d, 0x5d);
        public static Color WatermarkGrey = Color.FromArgb(150, 150, 150);
        public static Color StateGrey = Color.FromArgb(242, 242, 242);
        public static Color StateRed = Color.FromArgb(255, 242, 242);
        public static Color WarningRed = Color.FromArgb(222, 32, 32);
        public static Color LineDrawColor = Color.FromArgb(247, 247, 247);
        public static Color BorderColor = Color.FromArgb(0xd3, 0xd3, 0xd3);
        public static Color TableBackgroundColor = Color.FromArgb(240, 240, 240);
        public static Color DataGridViewBackColorScanning = Color.FromArgb(98, 149, 172);
        public static Color DatagridViewBackColorSelected = Color.FromArgb(188, 188, 188);
        public static Color DatagridViewBackColorScanningSelected = Color.FromArgb(102, 102, 102);
        public static Color LinkForeColor = Color.FromArgb(98, 149, 172);
        public static Color CoolBlue = Color.FromArgb(98, 149, 172);
        public static Color HoverBlue = Color.FromArgb(102, 102, 102);
        public static Color LightBlue = Color.FromArgb(188, 188, 188);
        public static Color LightGrey = Color.FromArgb(242, 242, 242);
        /// <summary>
        /// Color is a struct, so this copies Black's value at initialization. It works only because
        /// Black is declared above, and later changes to Black do not reach this field.
        /// </summary>
        public static Color ProductForeColor = Black;
        public static Color TitleForeColor = Black;
        public static Color MenuColor = Color.FromArgb(88, 88, 88);
        public static Color FalsePositive = Black;

        public static TextRenderingHint ProductTextRendering = TextRenderingHint.AntiAlias;

        /// <summary>
        /// Static fields initialize in textual order, so these family fields must stay above the
        /// Font fields that use them. If they were moved below, those fonts would be constructed
        /// from a null family.
        /// </summary>
        private static FontFamily TelecomRegular = FontHelper.LoadFontFamily(Properties.Resources.A1SerifV51_Regular, out pfcRegular);

        private static FontFamily a1IconFont = FontHelper.LoadFontFamily(Properties.Resources.a1_iconfont, out pfcIcon);

        /// <summary>
        /// GraphicsUnit.Pixel makes each size a height in pixels rather than points. The final
        /// argument is the GDI character set.
        /// </summary>
        public static Font MainTitleFont = new Font(TelecomRegular, 28, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        public static Font MainHeaderFont = new Font(TelecomRegular, 25, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        public static Font DialogFont = new Font(TelecomRegular, 21, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        public static Font TitleFont = new Font(TelecomRegular, 18, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        public static Font SubTitleFont = new Font(TelecomRegular, 16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
        /// <summary>
        /// The Verdana fonts are created by family name from installed fonts, not from the embedded
        /// resources.
        /// </summary>
        public static Font ProductFont = new Font("Verdana", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        public static Font ProductFontBold = new Font("Verdana", 12, FontStyle.Bold, GraphicsUnit.Pixel, 0);
        public static Font NaviFont = new Font(TelecomRegular, 16, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        public static Font NaviStatusTxtFont = new Font(TelecomRegular, 18, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        public static Font StatusTxtFont = new Font(TelecomRegular, 18, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        public static Font ButtonFont = new Font(TelecomRegular, 16, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        public static Font ButtonFontBold = new Font(TelecomRegular, 16, FontStyle.Bold, GraphicsUnit.Pixel, 0);
        public static Font DataGridViewFont = new Font("Verdana", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        public static Font WatermarkFont = new Font("Verdana", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        public static Font WatermarkFontSmall = new Font("Verdana", 10, FontStyle.Regular, GraphicsUnit.Pixel, 0);

        public static Font BreadcrumbsFont = new Font("Verdana", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);

        /// <summary>
        /// This is the only font built on the second embedded family loaded above.
        /// </summary>
        public static Font IconFont = new Font(a1IconFont, 13, FontStyle.Regular, GraphicsUnit.Pixel, 0);

    } //end of style
} //end of namespace
