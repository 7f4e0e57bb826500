/*
 * Expresses file-system operations as IO delegates. Each method returns a delegate that yields its
 * result when invoked. Actions that only have effects yield Unit, and reads and file listings
 * yield an Option around the bytes or FileInfo array.
 */
namespace Alsanor.Lambda.System
{
    public interface IOFileSystem
    {
        IO<Alsanor.Lambda.Data.Unit> CreateDirectory(global::System.IO.DirectoryInfo d);
        IO<Alsanor.Lambda.Data.Unit> RemoveDirectory(global::System.IO.DirectoryInfo d);
        IO<Alsanor.Lambda.Control.Monad.Option<global::System.IO.FileInfo[]>> GetFiles(global::System.IO.DirectoryInfo d);
        IO<Alsanor.Lambda.Control.Monad.Option<global::System.IO.FileInfo[]>> GetFiles(global::System.IO.DirectoryInfo d, string searchPattern);
        /// <summary>
        /// Like GetFiles it takes a search pattern, but it is a separate method from the plain
        /// GetFiles overloads.
        /// </summary>
        IO<Alsanor.Lambda.Control.Monad.Option<global::System.IO.FileInfo[]>> GetFilesRecursive(global::System.IO.DirectoryInfo d, string searchPattern);
        IO<Alsanor.Lambda.Data.Unit> RemoveFile(global::System.IO.FileInfo f);
        IO<Alsanor.Lambda.Control.Monad.Option<byte[]>> ReadFile(global::System.IO.FileInfo f);
        IO<Alsanor.Lambda.Data.Unit> WriteFile(global::System.IO.FileInfo f, byte[] b);
    }

    public delegate T IO<T>();
}
