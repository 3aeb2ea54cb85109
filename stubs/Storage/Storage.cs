// Stand-in for XNA 4.0's Microsoft.Xna.Framework.Storage, which MonoGame does not have: only the
// members the game calls. There is one storage device, the local disk; the selector completes at
// once with it. Each container is a folder under RootFolder (by default the user's local
// application data) and its files are plain files in that folder.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        static readonly StorageDevice device = new StorageDevice();

        /// <summary>The folder that holds the containers; a test may point it elsewhere.</summary>
        internal static string RootFolder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), AppDomain.CurrentDomain.FriendlyName);

        StorageDevice() { }

        /// <summary>True while the drive that holds the root folder is there.</summary>
        public bool IsConnected { get { return Directory.Exists(Path.GetPathRoot(Path.GetFullPath(RootFolder))); } }

        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return Completed(device, callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        /// <summary>Opens the container folder of that name, creating it when it is not there yet.</summary>
        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return Completed(new StorageContainer(Directory.CreateDirectory(Path.Combine(RootFolder, displayName)).FullName), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return ((Task<StorageContainer>)result).Result;
        }

        static Task<T> Completed<T>(T value, AsyncCallback callback, object state)
        {
            TaskCompletionSource<T> source = new TaskCompletionSource<T>(state);
            source.SetResult(value);
            if (callback != null)
                callback(source.Task);
            return source.Task;
        }
    }

    public sealed class StorageContainer
    {
        readonly string folder;

        internal StorageContainer(string folder) { this.folder = folder; }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        /// <summary>Creates the file, or empties it when it is already there.</summary>
        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }
    }
}
