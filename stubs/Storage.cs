// Stand-in for Microsoft.Xna.Framework.Storage (StorageDevice, StorageContainer): the Xbox 360's save storage, which
// MonoGame does not have. A small working replacement: the one device is this machine, and each container is a folder
// of real files under the user's data folder, or under the folder that KINETIC_KUBE_SAVE_DIR names (tests use that).
// As on the console, the device selector answers on a later frame, through the Guide.
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        static string Root
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("KINETIC_KUBE_SAVE_DIR");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "KineticKubeS");
                return folder;
            }
        }

        public bool IsConnected { get { return true; } }

        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Guide.Enqueue(callback, state, new StorageDevice());
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((GuideResult)result).Answer;
        }

        // Opening a container needs no screen, so it is done at once.
        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult(callback, state, new StorageContainer(Path.Combine(Root, displayName)));
            result.Complete();
            return result;
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((GuideResult)result).Answer;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode mode)
        {
            return File.Open(Path.Combine(folder, file), mode);
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(folder, file));
        }

        public void Dispose()
        {
        }
    }
}
