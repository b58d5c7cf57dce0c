// The program's resources: NoImage, the placeholder shown for an evidence image not yet downloaded
// (noimage.png, embedded next to this file).
using System.Drawing;

namespace Evnevo.VM1EX.Properties
{
    internal class Resources
    {
        internal static Bitmap NoImage
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("Evnevo.VM1EX.Properties.NoImage.png"))
                {
                    return new Bitmap(stream);
                }
            }
        }
    }
}
