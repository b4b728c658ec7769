/*
 * Keeps three high-score records on a storage device the player picks: single kinetic scores, jump
 * scores and single survival scores, each serialized to XML in its own file inside one container.
 * chooseADevice starts the asynchronous device selector, and SetDevice stores its result. The Load
 * and Save methods are then polled; each works only while its own waiting flag is set and clears
 * that flag when done or when no device is connected. canSave is a shared latch: it turns true
 * when selection starts and false on any storage failure. A false latch blocks further loads and
 * saves until chooseADevice runs again.
 */
using System;
using System.Collections.Generic;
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
    public class StorageManager
    {
        //Saving/Loading Data
        StorageDevice device;
        string containerName = "Ralbevik";
        string SKfile = "singleKineticFile.sav";
        string Jumpfile = "jumpFile.sav";
        string SingleSurvivalFile = "SingleSurvivalFile.sav";
        bool canSave = false;
        /// <summary>
        /// Set only by chooseADevice. The loads read IsCompleted on it only after canSave is true,
        /// and canSave is only raised there, so a null result is never read.
        /// </summary>
        IAsyncResult globalResult;
        /// <summary>
        /// The save flags start false and this class only clears them, so a save runs after a
        /// caller sets one.
        /// </summary>
        public bool waitingToSave = false;
        public bool waitingToSaveJump = false;
        public bool waitinToLoadSK = false;
        public bool waitinToLoadJump = false;
        public bool waitinToSaveSingleSurvival = false;
        public bool waitinToLoadSingleSurvival = false;
        /// <summary>
        /// Skips the box while the guide is already visible. Any exception from the guide is
        /// swallowed, so reporting a failure cannot itself throw into the caller's catch block.
        /// </summary>
        public void showSavingDisabled(Game1 game1)
        {
            try
            {
                if (!Guide.IsVisible)
                {
                    List<String> buttons = new List<string>();
                    buttons.Add("OK");
                    Guide.BeginShowMessageBox("Saving has been disabled", "Saving has been disabled.\r\n\r\n" +
                        "Reasons : \r\n1. You are not signed into an account\r\n" +
                        "2. You have removed the memory unit\r\n\r\n" +
                        "If you would like to try again, please press B at the main menu to retry.\r\n\r\n" +
                        "My apologies.",
                        buttons, 0, MessageBoxIcon.Error, null, null);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Only arms the three load flags, so each file is read once a device has been chosen.
        /// </summary>
        public void loadContent(ContentManager content)
        {
            waitinToLoadSK = true;
            waitinToLoadJump = true;
            waitinToLoadSingleSurvival = true;
        }

        /// <summary>
        /// Runs only while the guide is hidden and canSave is false. canSave is raised and device
        /// cleared before the selector opens, so loads wait on globalResult instead of using an old
        /// device. All three load flags are armed again to read from the new device. If opening the
        /// selector throws, canSave drops back so a later call can retry.
        /// </summary>
        public void chooseADevice(PlayerIndex index)
        {
            try
            {
                if (!(Guide.IsVisible || canSave))
                {
                    canSave = true;
                    device = null;
                    globalResult = StorageDevice.BeginShowSelector(index, new AsyncCallback(SetDevice), null);
                    waitinToLoadSK = true;
                    waitinToLoadJump = true;
                    waitinToLoadSingleSurvival = true;
                }
            }
            catch
            {
                canSave = false;
            }
        }

        /// <summary>
        /// A null result leaves device null, which the loads and saves treat like a disconnected
        /// device, clearing their flags.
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
        /// Polled while its flag is set. Until canSave is true, the selector is done and the guide
        /// is hidden, it does nothing but still runs the two expstore calls at the end. A missing
        /// file clears the flag and returns early, skipping those calls. A read replaces
        /// score.singleSurvivalScores as a whole before rewriteSingleSurvival runs. Any exception
        /// disables saving and shows the error box.
        /// </summary>
        public void LoadGameSingleSurvival(Score score, Game1 game1)
        {
            if (waitinToLoadSingleSurvival)
            {
                try
                {
                    if (canSave && globalResult.IsCompleted)
                    {
                        if (!Guide.IsVisible)
                        {
                            if (device != null && device.IsConnected)
                            {
                                IAsyncResult result = device.BeginOpenContainer(containerName, null, null);
                                // Blocks the calling thread until the container opens, so
                                // EndOpenContainer gets a finished result.
                                result.AsyncWaitHandle.WaitOne();
                                StorageContainer container = device.EndOpenContainer(result);

                                result.AsyncWaitHandle.Close();

                                if (!container.FileExists(SingleSurvivalFile))
                                {
                                    waitinToLoadSingleSurvival = false;
                                    container.Dispose();

                                    return;
                                }
                                Stream stream = container.OpenFile(SingleSurvivalFile, FileMode.Open);

                                XmlSerializer serializer = new XmlSerializer(typeof(Score.SingleSurvivalScore));
                                // finally closes the stream and container even when the XML fails
                                // to deserialize. The exception then reaches the outer catch and
                                // the flag stays set.
                                try
                                {
                                    score.singleSurvivalScores = (Score.SingleSurvivalScore)serializer.Deserialize(stream);
                                }
                                finally
                                {
                                    stream.Close();
                                    container.Dispose();
                                }
                                waitinToLoadSingleSurvival = false;
                                score.rewriteSingleSurvival();
                            }
                            else
                            {
                                waitinToLoadSingleSurvival = false;
                            }
                        }
                    }
                }
                catch
                {
                    canSave = false;
                    showSavingDisabled(game1);
                }

                // Runs on each poll while the flag is set, whether or not a load happened on this
                // call.
                game1.multiSurvival.preGame.expstore.setFromLoading(game1);
                game1.singleSurvival.preGame.expstore.setFromLoading(game1);
            }
        }

        /// <summary>
        /// Same polling and blocking steps as the survival load, but for the jump file.
        /// equipment.decideFromLoading runs after every poll except when the missing-file return
        /// skips it.
        /// </summary>
        public void LoadGameJump(Score score, Game1 game1)
        {
            if (waitinToLoadJump)
            {
                try
                {
                    if (canSave && globalResult.IsCompleted)
                    {
                        if (!Guide.IsVisible)
                        {
                            if (device != null && device.IsConnected)
                            {
                                IAsyncResult result = device.BeginOpenContainer(containerName, null, null);
                                result.AsyncWaitHandle.WaitOne();
                                StorageContainer container = device.EndOpenContainer(result);

                                result.AsyncWaitHandle.Close();

                                if (!container.FileExists(Jumpfile))
                                {
                                    waitinToLoadJump = false;
                                    container.Dispose();

                                    return;
                                }
                                Stream stream = container.OpenFile(Jumpfile, FileMode.Open);

                                XmlSerializer serializer = new XmlSerializer(typeof(Score.JumpHighScore));
                                try
                                {
                                    score.jumpHighScores = (Score.JumpHighScore)serializer.Deserialize(stream);
                                }
                                finally
                                {
                                    stream.Close();
                                    container.Dispose();
                                }
                                waitinToLoadJump = false;
                                score.rewriteJump();
                            }
                            else
                            {
                                waitinToLoadJump = false;
                            }
                        }
                    }
                }
                catch
                {
                    canSave = false;
                    showSavingDisabled(game1);
                }
                game1.singleJump.equipment.decideFromLoading(game1);
            }
        }
        /// <summary>
        /// Same steps for the single kinetic file. Here preGame.set is reached on every path: the
        /// missing-file return calls it itself, the catch calls it, and the end of the block calls
        /// it again, so the catch path calls it twice.
        /// </summary>
        public void LoadGameSK(Score score, Game1 game1)
        {
            if (waitinToLoadSK)
            {
                try
                {
                    if (canSave && globalResult.IsCompleted)
                    {
                        if (!Guide.IsVisible)
                        {
                            if (device != null && device.IsConnected)
                            {
                                IAsyncResult result = device.BeginOpenContainer(containerName, null, null);
                                result.AsyncWaitHandle.WaitOne();
                                StorageContainer container = device.EndOpenContainer(result);

                                result.AsyncWaitHandle.Close();

                                if (!container.FileExists(SKfile))
                                {
                                    waitinToLoadSK = false;
                                    container.Dispose();
                                    game1.preGame.set(game1);

                                    return;
                                }
                                Stream stream = container.OpenFile(SKfile, FileMode.Open);

                                XmlSerializer serializer = new XmlSerializer(typeof(Score.HighScores));
                                try
                                {
                                    score.sKineticHighScores = (Score.HighScores)serializer.Deserialize(stream);
                                }
                                finally
                                {
                                    stream.Close();
                                    container.Dispose();
                                }
                                waitinToLoadSK = false;
                                score.rewrite();
                            }
                            else
                            {
                                waitinToLoadSK = false;
                            }
                        }
                    }
                }
                catch
                {
                    canSave = false;
                    showSavingDisabled(game1);
                    game1.preGame.set(game1);
                }
                // figureThingsOut runs for both survival modes after each poll, whether or not
                // anything was loaded.
                game1.multiSurvival.preGame.expstore.figureThingsOut(game1);
                game1.singleSurvival.preGame.expstore.figureThingsOut(game1);
                game1.preGame.set(game1);
            }
        }

        /// <summary>
        /// Unlike the loads, saving checks neither the selector result nor the guide; it needs only
        /// canSave and a connected device. Any existing file is deleted before CreateFile writes
        /// the XML again. With canSave false the flag stays set, and the save is tried again once
        /// canSave is true. With no device the request is dropped.
        /// </summary>
        public void SaveGameSK(Score score, Game1 game1)
        {
            if (waitingToSave)
            {
                try
                {
                    if (canSave)
                    {
                        if (device != null && device.IsConnected)
                        {
                            IAsyncResult result = device.BeginOpenContainer(containerName, null, null);
                            result.AsyncWaitHandle.WaitOne();
                            StorageContainer container = device.EndOpenContainer(result);

                            result.AsyncWaitHandle.Close();

                            if (container.FileExists(SKfile))
                            {
                                container.DeleteFile(SKfile);
                            }

                            Stream stream = null;
                            try
                            {
                                stream = container.CreateFile(SKfile);

                                XmlSerializer serializer = new XmlSerializer(typeof(Score.HighScores));
                                serializer.Serialize(stream, score.sKineticHighScores);
                            }
                            finally
                            {
                                // stream is still null if CreateFile threw, so only a stream that
                                // was opened gets closed; the container is disposed either way.
                                if (stream != null) stream.Close();

                                container.Dispose();
                            }
                            waitingToSave = false;
                        }
                        else
                        {
                            waitingToSave = false;
                        }
                    }
                }
                catch
                {
                    // The flag is left set, so the save is attempted again after a new device
                    // selection.
                    showSavingDisabled(game1);
                    canSave = false;
                }
            }
        }

        /// <summary>
        /// Same delete-then-write save, for the jump record.
        /// </summary>
        public void SaveGameJump(Score score, Game1 game1)
        {
            if (waitingToSaveJump)
            {
                try
                {
                    if (canSave)
                    {
                        if (device != null && device.IsConnected)
                        {
                            IAsyncResult result = device.BeginOpenContainer(containerName, null, null);
                            result.AsyncWaitHandle.WaitOne();
                            StorageContainer container = device.EndOpenContainer(result);

                            result.AsyncWaitHandle.Close();

                            if (container.FileExists(Jumpfile))
                            {
                                container.DeleteFile(Jumpfile);
                            }

                            Stream stream = null;
                            try
                            {
                                stream = container.CreateFile(Jumpfile);

                                XmlSerializer serializer = new XmlSerializer(typeof(Score.JumpHighScore));
                                serializer.Serialize(stream, score.jumpHighScores);
                            }
                            finally
                            {
                                if (stream != null) stream.Close();

                                container.Dispose();
                            }
                            waitingToSaveJump = false;
                        }
                        else
                        {
                            waitingToSaveJump = false;
                        }
                    }
                }
                catch
                {
                    canSave = false;
                    showSavingDisabled(game1);
                }
            }
        }

        /// <summary>
        /// Same delete-then-write save, for the single survival record.
        /// </summary>
        public void SaveGameSingleSurvival(Score score, Game1 game1)
        {
            if (waitinToSaveSingleSurvival)
            {
                try
                {
                    if (canSave)
                    {
                        if (device != null && device.IsConnected)
                        {
                            IAsyncResult result = device.BeginOpenContainer(containerName, null, null);
                            result.AsyncWaitHandle.WaitOne();
                            StorageContainer container = device.EndOpenContainer(result);

                            result.AsyncWaitHandle.Close();

                            if (container.FileExists(SingleSurvivalFile))
                            {
                                container.DeleteFile(SingleSurvivalFile);
                            }

                            Stream stream = null;
                            try
                            {
                                stream = container.CreateFile(SingleSurvivalFile);

                                XmlSerializer serializer = new XmlSerializer(typeof(Score.SingleSurvivalScore));
                                serializer.Serialize(stream, score.singleSurvivalScores);
                            }
                            finally
                            {
                                if (stream != null) stream.Close();

                                container.Dispose();
                            }
                            waitinToSaveSingleSurvival = false;
                        }
                        else
                        {
                            waitinToSaveSingleSurvival = false;
                        }
                    }
                }
                catch
                {
                    canSave = false;
                    showSavingDisabled(game1);
                }
            }
        }
    }
}
