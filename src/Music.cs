/*
 * Tracks which of two looping songs the media player holds, menu or action, and whether it is
 * playing, paused or stopped. It moves between those states through MediaPlayer calls. songState
 * is the one shared record: each play, pause and stop method switches on it to decide whether to
 * resume, restart, change song or do nothing, then writes the new state. Every media call sits in
 * a try with an empty catch, so a call that throws raises nothing and leaves songState as it was.
 * musicOn gates only the two play methods, and the switch methods toggle it and then pause or play
 * to match. load must run first to load both songs and turn on repeating.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Kinetic_Kube_S_Xbox
{
    public class Music
    {
        //SONG ENUM
        public enum SongState
        {
            /// <summary>
            /// never means nothing has been started since load. Every stop and pause method ignores
            /// it, and either play method can start from it.
            /// </summary>
            never,
            menuPlaying, menuStopped, menuPaused,
            actionPlaying, actionStopped, actionPaused
        };

        /// <summary>
        /// Set to never by load. It records what this class last asked of MediaPlayer, not what the
        /// player reports, so a failed call leaves it unchanged.
        /// </summary>
        public SongState songState;
        public Song menuSong, actionSong;

        //MUSC
        public float volumeFloat;

        //MUSIC OPTIONS
        public bool musicOn = true; //MUSIC ON AND OFF
        public bool soundOn = true; //SOUND ON OR OFF

        //LOAD YOUR SONGS
        public void load(ContentManager content)
        {
            // Both songs come from the content pipeline. Load throws if an asset is missing, and
            // load has no try around it.
            menuSong = content.Load<Song>("Music\\060810_2");
            actionSong = content.Load<Song>("Music\\Virtuoso_Is_BACK!!!!!!!!!!!");

            // Volume is kept on a 0–100 scale; setVolume divides it by 100, so 70 becomes 0.7.
            // Changing the field has no effect until setVolume runs, and load does not call it.
            volumeFloat = 70;

            songState = SongState.never;

            // Set once for the player, so whichever song is started loops until it is stopped or
            // paused.
            MediaPlayer.IsRepeating = true;
        }

        //METHODS
        public void playMenu()
        {
            try
            {
                // With music off, nothing plays and songState is left as it was, so a later call
                // with music on picks up from the recorded state.
                if (musicOn)
                {
                    switch (songState)
                    {
                        case SongState.never:
                            {
                                MediaPlayer.Play(menuSong);
                                songState = SongState.menuPlaying;
                                break;
                            }
                        // Already playing the menu song: making no call means repeated playMenu
                        // calls do not restart it.
                        case SongState.menuPlaying:
                            break;
                        // Only a paused menu song resumes where it left off. From never, a stop or
                        // any action state, the menu song starts from the beginning.
                        case SongState.menuPaused:
                            {
                                MediaPlayer.Resume();
                                songState = SongState.menuPlaying;
                                break;
                            }
                        case SongState.menuStopped:
                            {
                                MediaPlayer.Play(menuSong);
                                songState = SongState.menuPlaying;
                                break;
                            }
                        case SongState.actionStopped:
                            {
                                MediaPlayer.Play(menuSong);
                                songState = SongState.menuPlaying;
                                break;
                            }
                        case SongState.actionPlaying:
                            {
                                MediaPlayer.Play(menuSong);
                                songState = SongState.menuPlaying;
                                break;
                            }
                        case SongState.actionPaused:
                            {
                                MediaPlayer.Play(menuSong);
                                songState = SongState.menuPlaying;
                                break;
                            }
                    }
                }
            }
            catch
            {
            }
        }
        //STOP MENU
        public void stopMenu()
        {
            try
            {
                // Stops from any playing or paused state and records menuStopped, whichever song
                // was loaded. never and menuStopped need no call.
                switch (songState)
                {
                    case SongState.never:
                        break;
                    case SongState.menuPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.menuPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.menuStopped:
                        break;
                    case SongState.actionStopped:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.actionPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.actionPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                }
            }
            catch
            {
            }
        }
        //PAUSE MENU
        public void pauseMenu()
        {
            try
            {
                // Only a playing menu song is really paused. If the action song is loaded, even
                // paused or stopped, the player is stopped and marked menuStopped, so a later
                // playMenu starts the menu song rather than resuming the action song.
                switch (songState)
                {
                    case SongState.never:
                        break;
                    case SongState.menuPlaying:
                        {
                            MediaPlayer.Pause();
                            songState = SongState.menuPaused;
                            break;
                        }
                    case SongState.menuPaused:
                        break;
                    case SongState.menuStopped:
                        break;
                    case SongState.actionStopped:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.actionPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.actionPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                }
            }
            catch
            {
            }
        }
        //PLAY ACTION MUSIC
        public void playAction()
        {
            try
            {
                if (musicOn)
                {
                    // Every state except actionPaused calls Play, including actionPlaying, which
                    // starts the action song again from its beginning. Only a paused action song
                    // resumes.
                    switch (songState)
                    {
                        case SongState.never:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.menuPlaying:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.menuPaused:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.menuStopped:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.actionStopped:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.actionPlaying:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.actionPaused:
                            {
                                MediaPlayer.Resume();
                                songState = SongState.actionPlaying;
                                break;
                            }
                    }
                }
            }
            catch
            {
            }
        }
        //STOP ACTION
        public void stopAction()
        {
            try
            {
                // Stops whatever is loaded and records actionStopped; never and menuStopped make
                // no call. After it, playAction starts the action song from the beginning.
                switch (songState)
                {
                    case SongState.never:
                        break;
                    case SongState.menuPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.menuPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.menuStopped:
                        break;
                    case SongState.actionStopped:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.actionPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.actionPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                }
            }
            catch
            {
            }
        }
        //SET VOLUME
        public void setVolume()
        {
            try
            {
                // MediaPlayer.Volume takes 0 to 1, so the 0–100 field is scaled here. If setting
                // it throws, the catch swallows the error and the previous volume stays.
                MediaPlayer.Volume = volumeFloat / 100;
            }
            catch
            {
            }
        }
        //PAUSE ACTION
        public void pauseAction()
        {
            try
            {
                // Pauses only a playing action song. If the menu song is loaded, it is stopped and
                // the state becomes actionStopped, so the next playAction starts the action song
                // instead of resuming the menu song. menuStopped makes no call because nothing is
                // playing.
                switch (songState)
                {
                    case SongState.never:
                        break;
                    case SongState.menuPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.menuPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.menuStopped:
                        {
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.actionStopped:
                        break;
                    case SongState.actionPlaying:
                        {
                            MediaPlayer.Pause();
                            songState = SongState.actionPaused;
                            break;
                        }
                    case SongState.actionPaused:
                        break;
                }
            }
            catch
            {
            }
        }

        //SWITCH SOUND ... TURN ON AND OFF
        public void switchSound()
        {
            // Only flips soundOn; no audio call is made here.
            if (soundOn)
            {
                soundOn = false;
            }
            else
            {
                soundOn = true;
            }
        }

        //SWITCH MUSIC
        public void switchMusicMenu()
        {
            //Toggles the Music Variable
            if (musicOn)
            {
                // musicOn is cleared first, so any playMenu call while music is off does nothing.
                // pauseMenu itself does not check the flag.
                musicOn = false;
                //Pause Song
                pauseMenu();
            }
            else
            {
                // Set before playMenu, because playMenu skips everything while musicOn is false. A
                // menu song that the toggle paused resumes where it stopped.
                musicOn = true;
                //Play
                playMenu();
            }
        }
        /// <summary>
        /// Same toggle for in-game music. Off pauses a playing action song, and on resumes it
        /// through playAction's actionPaused case.
        /// </summary>
        public void switchMusicAction()
        {
            //Toggles the Music Variable
            if (musicOn)
            {
                musicOn = false;
                //Pause Song
                pauseAction();
            }
            else
            {
                musicOn = true;
                //Play
                playAction();
            }
        }
    }
}
