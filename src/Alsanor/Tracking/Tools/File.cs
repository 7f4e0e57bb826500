/*
 * Writes text by first writing it to a temporary file next to the target, then moving that file
 * into place. Files are deleted only if they exist.
 */
using System.IO;

namespace Alsanor.Tracking.Tools
{
    public static class File
    {
        public static void SafeWriteAllText(string path, string data, string tmpExtension = ".tmp")
        {
            var tmpPath = path + tmpExtension;
            SafeDelete(tmpPath);
            try
            {
                System.IO.File.WriteAllText(tmpPath, data);
                // The target must be gone before the move, because File.Move throws when the
                // destination already exists.
                SafeDelete(path);
                System.IO.File.Move(tmpPath, path);
            }
            catch (System.Exception ex)
            {
                // On any failure the temporary file is removed before the exception goes to the
                // caller.
                SafeDelete(tmpPath);
                throw ex;
            }
        }

        public static void SafeDelete(string path)
        {
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
        }
    }
}
