// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Storage (the Xbox 360 storage device), which MonoGame does not have,
// and for the storage device selector that XNA games of its day ran as a game component.
// The machine has one device: a folder under the user's data folder, or where BEATBLOX_SAVE_DIR points.
// Like the console's selector, a prompt is answered on the next update; when the folder can't be made,
// the selection is reported cancelled.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        readonly string root;

        internal StorageDevice(string root)
        {
            this.root = root;
        }

        public bool IsConnected
        {
            get { return Directory.Exists(root); }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(Directory.CreateDirectory(System.IO.Path.Combine(root, titleName)).FullName);
        }
    }

    public class StorageContainer : IDisposable
    {
        public string Path { get; private set; }

        internal StorageContainer(string path)
        {
            Path = path;
        }

        public void Dispose()
        {
        }
    }

    public class StorageDeviceManager : GameComponent
    {
        bool prompting;

        public StorageDevice Device { get; private set; }

        public PlayerIndex Player { get; set; }

        public event EventHandler DeviceSelectorCanceled;

        public StorageDeviceManager(Game game)
            : base(game)
        {
        }

        public void PromptForDevice()
        {
            prompting = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (prompting)
            {
                prompting = false;
                string root = Environment.GetEnvironmentVariable("BEATBLOX_SAVE_DIR");
                if (string.IsNullOrEmpty(root))
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "BeatBlox");
                try
                {
                    Device = new StorageDevice(Directory.CreateDirectory(root).FullName);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
                {
                    if (DeviceSelectorCanceled != null)
                        DeviceSelectorCanceled(this, EventArgs.Empty);
                }
            }
            base.Update(gameTime);
        }
    }
}
