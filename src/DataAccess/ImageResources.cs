using System.Drawing;

namespace DataAccess
{
    /// <summary>
    /// The program's images. The art is not in this repository: each image is a blank placeholder.
    /// </summary>
    internal class ImageResources
    {
        internal static Bitmap bank_mellat
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
