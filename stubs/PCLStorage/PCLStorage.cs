// Stand-in for PCLStorage over System.IO. LocalStorage is the app's data folder: LocalStoragePath,
// which a test points at a temporary folder.
using System;
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    public enum CreationCollisionOption { GenerateUniqueName, ReplaceExisting, FailIfExists, OpenIfExists }

    public enum FileAccess { Read, ReadAndWrite }

    public interface IFile
    {
        string Path { get; }
        Task<Stream> OpenAsync(FileAccess access);
    }

    public interface IFolder
    {
        string Path { get; }
        Task<IFolder> CreateFolderAsync(string name, CreationCollisionOption option);
        Task<IFile> CreateFileAsync(string name, CreationCollisionOption option);
    }

    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
        Task<IFile> GetFileFromPathAsync(string path);
    }

    public static class FileSystem
    {
        public static string LocalStoragePath { get; set; } =
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CynoRex");

        public static IFileSystem Current { get; } = new LocalFileSystem();

        private class LocalFileSystem : IFileSystem
        {
            public IFolder LocalStorage => new LocalFolder(LocalStoragePath);

            public Task<IFile> GetFileFromPathAsync(string path) => Task.FromResult<IFile>(File.Exists(path) ? new LocalFile(path) : null);
        }
    }

    internal class LocalFolder : IFolder
    {
        public LocalFolder(string path) { Path = path; Directory.CreateDirectory(path); }

        public string Path { get; }

        public Task<IFolder> CreateFolderAsync(string name, CreationCollisionOption option)
        {
            var path = System.IO.Path.Combine(Path, name);
            // GenerateUniqueName is handled like OpenIfExists here and returns the existing
            // folder, and CreateFileAsync does the same with files. PCLStorage instead makes a new
            // item with a number added to the name.
            if (option == CreationCollisionOption.ReplaceExisting && Directory.Exists(path)) Directory.Delete(path, true);
            else if (option == CreationCollisionOption.FailIfExists && Directory.Exists(path)) throw new IOException(path + " exists");
            return Task.FromResult<IFolder>(new LocalFolder(path));
        }

        public Task<IFile> CreateFileAsync(string name, CreationCollisionOption option)
        {
            var path = System.IO.Path.Combine(Path, name);
            if (File.Exists(path) && option == CreationCollisionOption.FailIfExists) throw new IOException(path + " exists");
            if (!File.Exists(path) || option == CreationCollisionOption.ReplaceExisting) File.WriteAllBytes(path, Array.Empty<byte>());
            return Task.FromResult<IFile>(new LocalFile(path));
        }
    }

    internal class LocalFile : IFile
    {
        public LocalFile(string path) { Path = path; }

        public string Path { get; }

        public Task<Stream> OpenAsync(FileAccess access) =>
            Task.FromResult<Stream>(access == FileAccess.Read ? File.OpenRead(Path) : File.Open(Path, FileMode.Open, System.IO.FileAccess.ReadWrite));
    }
}
