// Working replacement for XNA's Microsoft.Xna.Framework.Storage, which MonoGame lacks. The one
// storage device is this machine's disk and is chosen at once; a container is a folder named after
// the container under the user's data folder (LocalApplicationData, which follows XDG_DATA_HOME),
// and its files are real files. Only the members the game calls.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        /// <summary>
        /// There is nothing to choose: the callback runs at once with a completed result.
        /// </summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            IAsyncResult result = new StorageResult(state, new StorageDevice());
            if (callback != null) callback(result);
            return result;
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((StorageResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.Create), displayName);
            Directory.CreateDirectory(folder);
            IAsyncResult result = new StorageResult(state, new StorageContainer(folder));
            if (callback != null) callback(result);
            return result;
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((StorageResult)result).Value;
        }

        class StorageResult : IAsyncResult
        {
            public StorageResult(object state, object value) { AsyncState = state; Value = value; }
            public object Value { get; private set; }
            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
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
