// Working replacement for XNA's Microsoft.Xna.Framework.Storage, which MonoGame lacks. The one
// storage device is this machine's disk and is chosen at once; a container is a folder named after
// the container under the user's data folder (LocalApplicationData, which follows XDG_DATA_HOME),
// and its files are real files. Only the members the game calls.
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        /// <summary>
        /// There is nothing to choose: the callback runs at once with a completed result.
        /// </summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return CompletedResult.Callback(callback, state, new StorageDevice());
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.Create), displayName);
            Directory.CreateDirectory(folder);
            return CompletedResult.Callback(callback, state, new StorageContainer(folder));
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedResult)result).Value;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string folder;

        internal StorageContainer(string folder) { this.folder = folder; }

        public bool FileExists(string file) { return File.Exists(Path.Combine(folder, file)); }

        public void DeleteFile(string file) { File.Delete(Path.Combine(folder, file)); }

        public Stream CreateFile(string file) { return File.Create(Path.Combine(folder, file)); }

        public Stream OpenFile(string file, FileMode fileMode) { return File.Open(Path.Combine(folder, file), fileMode); }

        public void Dispose() { }
    }
}
