using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Norvivex.LegoLib.Util
{
    /// <summary>
    /// Loads the pictures the configuration names (menu and tree icons), given as a path
    /// relative to the program folder such as "Images\Commands\Window.Timer.ico".
    /// </summary>
    public static class ResourceUtil
    {
        /// <summary>
        /// The picture at the path: an Icon for ".ico", otherwise a Bitmap. It is looked for as a
        /// resource of the program (the path's separators as dots) and then as a file in the
        /// program folder. Null when it is in neither place or cannot be read.
        /// </summary>
        public static object GetImageObject(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            bool isIcon = string.Equals(Path.GetExtension(path), ".ico", StringComparison.OrdinalIgnoreCase);
            try
            {
                Assembly program = Assembly.GetEntryAssembly();
                if (program != null)
                {
                    string suffix = "." + path.Replace('\\', '.').Replace('/', '.');
                    foreach (string name in program.GetManifestResourceNames())
                    {
                        if (name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                        {
                            using (Stream stream = program.GetManifestResourceStream(name))
                            {
                                return stream == null ? null : Load(stream, isIcon);
                            }
                        }
                    }
                }

                string file = Path.Combine(Application.StartupPath, path);
                if (File.Exists(file))
                {
                    using (Stream stream = File.OpenRead(file))
                    {
                        return Load(stream, isIcon);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException)
            {
                // An unreadable picture is left out, as a missing one is.
            }
            return null;
        }

        private static object Load(Stream stream, bool isIcon)
        {
            if (isIcon)
            {
                return new Icon(stream);
            }
            // A copy, so the picture does not depend on the stream that is closed after this.
            using (var image = new Bitmap(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
