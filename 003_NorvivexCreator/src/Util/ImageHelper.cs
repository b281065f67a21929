/*
 * Loads an image by copying the file's bytes into a memory stream and decoding from that, so the
 * file stream is closed before the image returns.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Norvivex.Creator.Util
{
    public static class ImageHelper
    {
        public static Image LoadImage(string image)
        {
            using (var fileStream = new FileStream(image, FileMode.Open, FileAccess.Read))
            {
                var memoryStream = new MemoryStream();
                fileStream.CopyTo(memoryStream);
                // CopyTo leaves the position at the end, so rewind before decoding.
                memoryStream.Position = 0;
                return Image.FromStream(memoryStream);
            }
        }

    }
}
