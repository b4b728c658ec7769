/*
 * Saves and loads one small SaveInt record as XML in a file on a storage device the player
 * chooses. chooseADevice starts the asynchronous selector and SetDevice keeps the device.
 * LoadGameFile and SaveGameFile are polled and act only while their waiting flags are set. canSave
 * turns true when selection starts and false on any failure, with no message shown.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.IO;

namespace Kinetic_Kube_S_Xbox
{
    public class saveLoadFour
    {
        //Saving/Loading Data
        StorageDevice device;
        string containerName = "ContainerStorage";
        string testFile = "TestingFile.sav";
        bool canSave = false;
        IAsyncResult globalResult;
        public bool waitingToSave = false;
        public bool waitinToLoad = false;
        public SaveInt saveInt;
        /// <summary>
        /// XmlSerializer writes and reads both public fields. The values loadContent sets stay in
        /// place until a load replaces the whole struct.
        /// </summary>
        public struct SaveInt
        {
            public int five;
            public String four;
        }
        /// <summary>
        /// Sets the default values and arms a single load.
        /// </summary>
        public void loadContent(ContentManager content)
        {
            saveInt = new SaveInt();
            saveInt.five = 30;
            saveInt.four = "20";
            waitinToLoad = true;
        }
        public void chooseADevice(PlayerIndex index)
        {
            try
            {
                if (!(Guide.IsVisible || canSave))
                {
                    canSave = true;
                    device = null;
                    globalResult = StorageDevice.BeginShowSelector(index, new AsyncCallback(SetDevice), null);
                }
            }
            catch
            {
                canSave = false;
            }
        }

        /// <summary>
        /// A null result leaves device null, and the loads and saves then skip storage.
        /// </summary>
        void SetDevice(IAsyncResult result)
        {
            try
            {
                device = StorageDevice.EndShowSelector(result);
            }
            catch
            {
                canSave = false;
            }
        }
        /// <summary>
        /// Waits for the selector to finish but does not check the guide. When the file is missing,
        /// the container is closed and the flag stays set, so each later call opens the container
        /// and checks again. On success the whole struct is replaced and the flag cleared. Any
        /// exception only clears canSave.
        /// </summary>
        public void LoadGameFile()
        {
            if (waitinToLoad)
            {
                try
                {
                    if (canSave && globalResult.IsCompleted)
                    {
                        if (device != null && device.IsConnected)
                        {
                            // Blocks until the container opens, so EndOpenContainer receives a
                            // finished result.
                            IAsyncResult result = device.BeginOpenContainer("StorageDemo", null, null);
                            result.AsyncWaitHandle.WaitOne();
                            StorageContainer container = device.EndOpenContainer(result);

                            result.AsyncWaitHandle.Close();

                            if (!container.FileExists(testFile))
                            {
                                container.Dispose();

                                return;
                            }
                            Stream stream = container.OpenFile(testFile, FileMode.Open);

                            XmlSerializer serializer = new XmlSerializer(typeof(SaveInt));
                            try
                            {
                                saveInt = (SaveInt)serializer.Deserialize(stream);
                            }
                            finally
                            {
                                stream.Close();
                                container.Dispose();
                            }
                            waitinToLoad = false;
                        }
                    }
                }
                catch
                {
                    canSave = false;
                }
            }
        }

        /// <summary>
        /// Deletes any existing file and writes saveInt again. waitingToSave starts false and is
        /// only cleared here, so a save runs after a caller sets it. With no connected device the
        /// flag stays set and the save waits for a later call.
        /// </summary>
        public void SaveGameFile()
        {
            if (waitingToSave)
            {
                try
                {
                    if (canSave)
                    {
                        if (device != null && device.IsConnected)
                        {
                            IAsyncResult result = device.BeginOpenContainer("StorageDemo", null, null);
                            result.AsyncWaitHandle.WaitOne();
                            StorageContainer container = device.EndOpenContainer(result);

                            result.AsyncWaitHandle.Close();

                            if (container.FileExists(testFile))
                            {
                                container.DeleteFile(testFile);
                            }

                            Stream stream = null;
                            try
                            {
                                stream = container.CreateFile(testFile);

                                XmlSerializer serializer = new XmlSerializer(typeof(SaveInt));
                                serializer.Serialize(stream, saveInt);
                            }
                            finally
                            {
                                // stream stays null if CreateFile threw, so only a stream that was
                                // opened is closed.
                                if (stream != null) stream.Close();

                                container.Dispose();
                            }
                            waitingToSave = false;
                        }
                    }
                }
                catch
                {
                    canSave = false;
                }
            }
        }
    }
}
