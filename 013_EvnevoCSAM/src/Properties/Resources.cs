/*
 * The images that the dialogs and SendFile name from Properties.Resources. The images themselves
 * are blank placeholders (Resources/*.png, embedded in the assembly); each property loads a copy.
 */
using System.Drawing;

namespace Evnevo.CSAM.Properties
{
    internal class Resources
    {
        private static Bitmap Load(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("Evnevo.CSAM.Resources." + name + ".png"))
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        internal static Bitmap chiphelp => Load("chiphelp");
        internal static Bitmap IconCAB => Load("IconCAB");
        internal static Bitmap IconPDF => Load("IconPDF");
        internal static Bitmap IconNone => Load("IconNone");
        internal static Bitmap SadbLogoImg => Load("SadbLogoImg");
        internal static Bitmap SadbTitleImg => Load("SadbTitleImg");
    }
}
