/*
 * Plays a short video in a panel that grows open, with a countdown of its remaining seconds, then
 * fades in a buy screen and waits for a button choice. After a purchase attempt it polls trial
 * status and ends on a thank-you screen that fades out. A caller starts a sequence with one of the
 * set methods, then calls updateConversion and draw each frame; updateConversion returns true once
 * the thank-you screen has faded away. The nested structs share the static VideoPlayer, so only
 * one video plays at a time, and they share the static alpha, so the fade level carries from one
 * screen to the next. pauseGame goes up when a Kinetic sequence starts and comes down when the
 * player declines, when trial mode is still on at a check, or when the thank-you fade ends.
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

namespace Kinetic_Kube_S_Xbox
{
    /// <summary>
    /// Owns one instance of each nested screen struct and steps through the State enum
    /// (VideoPlaying, MakeADecision, CheckingTrial, ThankYou) in updateConversion; draw picks the
    /// image for the current step.
    /// </summary>
    public class TheTheater
    {
        /// <summary>
        /// Set true by every Kinetic set method; set false by the decline path in purchase, by
        /// checkTrial while trial mode is still on, and at the end of the thank-you fade, including
        /// through game1.theTheater from inside the nested structs.
        /// </summary>
        public bool pauseGame = false;
        public string testString = "X to buy now\r\nY to buy later\r\n\r\n\r\n\r\nPlease sign in with an account that can purchase games.";

        public SpriteFont font;
        public TutorialStruct tutorialStruct;
        public KineticStruct kineticStruct;
        public DecisionStruct decisionStruct;
        public CheckStruct checkStruct;
        public ThankYou thankYou;
        /// <summary>
        /// Picks which video content updateConversion advances and draw renders while state is
        /// VideoPlaying; of its values, only Tutorials and Kinetic lead to any work in those
        /// methods.
        /// </summary>
        public TheaterState theaterState;
        /// <summary>
        /// Current step of the conversion sequence; the set methods put it at VideoPlaying, and
        /// updateConversion moves it forward one step at a time.
        /// </summary>
        public State state;
        /// <summary>
        /// Full 1280x720 target used by the buy, check and thank-you overlays.
        /// </summary>
        public static Rectangle fullRect = new Rectangle(0, 0, 1280, 720);
        /// <summary>
        /// Fade level on a 0 to 255 scale, drawn as Color.White * (alpha / 255). A Kinetic video
        /// sets it to 0 when it stops, solveAlpha raises it by fader each frame, and the thank-you
        /// screen lowers it back to 0. Starting from 0 with fader 5, it reaches 255 after 51 steps,
        /// and solveAlpha first reports done on the 52nd call.
        /// </summary>
        public static float alpha = 255;
        public static int fader = 5;

        /// <summary>
        /// One player shared by all video structs through static access; a Play or Stop from any of
        /// them replaces whatever was running before.
        /// </summary>
        public static VideoPlayer videoPlayer = new VideoPlayer();

        /// <summary>
        /// Must run before any set or update method, because every video, texture and rectangle
        /// used later is filled here. Each struct is assigned to its field first and load is then
        /// called on the field, so load changes the stored struct itself; calling it on a local
        /// copy would leave the field empty.
        /// </summary>
        public void load(ContentManager content) 
        {
            font = content.Load<SpriteFont>("VideoFont");
            tutorialStruct = new TutorialStruct();
            tutorialStruct.load(content);
            kineticStruct = new KineticStruct();
            kineticStruct.load(content);
            decisionStruct = new DecisionStruct();
            decisionStruct.load(content);
            checkStruct = new CheckStruct();
            checkStruct.load(content);
            thankYou = new ThankYou();
            thankYou.load(content);
        }

        #region set functions

        //This function sets up the video to play w/ the tutorials
        public void setTutorials(Boolean soundOn)
        {
            // Resets the countdown from the video's length, then starts playback; playKineticVideo
            // also mutes the player.
            theaterState = TheaterState.Tutorials;
            tutorialStruct.setKineticDuration();
            tutorialStruct.playKineticVideo();
            state = State.VideoPlaying;
        }

        //This function sets up the video to play after someone plays
        public void setKineticTrial(Boolean soundOn)
        {
            // The duration is set before playTrialVideo, which stops the player and starts the
            // pop-out; the trial video itself starts later in updatePop, once the panel is fully
            // open. Setting state to VideoPlaying routes the next updateConversion calls to
            // updateKinetic.
            pauseGame = true;
            theaterState = TheaterState.Kinetic;
            kineticStruct.setTrialDuration();
            kineticStruct.playTrialVideo();
            state = State.VideoPlaying;
            if(soundOn)
            {
                videoPlayer.IsMuted = false;
            }
            else
            {
                videoPlayer.IsMuted = true;
            }
        }

        /// <summary>
        /// Same sequence as the trial setup, except that playEpicMode calls Play on the epic video
        /// right away instead of leaving the first Play to updatePop.
        /// </summary>
        public void setKineticEpic(Boolean soundOn)
        {
            pauseGame = true;
            theaterState = TheaterState.Kinetic;
            kineticStruct.setEpicDuration();
            kineticStruct.playEpicMode();
            state = State.VideoPlaying;
            if (soundOn)
            {
                videoPlayer.IsMuted = false;
            }
            else
            {
                videoPlayer.IsMuted = true;
            }
        }

        /// <summary>
        /// Same sequence as the trial setup, using the survival video and its duration.
        /// </summary>
        public void setSurvivalVideo(Boolean soundOn)
        {
            pauseGame = true;
            theaterState = TheaterState.Kinetic;
            kineticStruct.setSurvivalDuration();
            kineticStruct.playSurvivalVideo();
            state = State.VideoPlaying;
            if (soundOn)
            {
                videoPlayer.IsMuted = false;
            }
            else
            {
                videoPlayer.IsMuted = true;
            }
        }

        /// <summary>
        /// Same sequence as the trial setup, using the bomb video and its duration.
        /// </summary>
        public void setBombVideo(Boolean soundOn)
        {
            pauseGame = true;
            theaterState = TheaterState.Kinetic;
            kineticStruct.setBombDuration();
            kineticStruct.playBombVideo();
            state = State.VideoPlaying;
            if (soundOn)
            {
                videoPlayer.IsMuted = false;
            }
            else
            {
                videoPlayer.IsMuted = true;
            }
        }

        /// <summary>
        /// Same sequence as the trial setup, using the multi-kinetic video and its duration.
        /// </summary>
        public void setMultiKineticVideo(Boolean soundOn)
        {
            pauseGame = true;
            theaterState = TheaterState.Kinetic;
            kineticStruct.setMultiKineticDuration();
            kineticStruct.playMultiKinetic();
            state = State.VideoPlaying;
            if (soundOn)
            {
                videoPlayer.IsMuted = false;
            }
            else
            {
                videoPlayer.IsMuted = true;
            }
        }
        #endregion

        #region update functions
        /// <summary>
        /// This function updates the tutorials
        /// </summary>
        public void updateTutorials(Game1 game1, GameTime gameTime)
        {
            // When the player reports Stopped, the tutorial video restarts and the countdown
            // resets, so the tutorial loops for as long as this is called.
            if (tutorialStruct.updateVideo(gameTime))
            {
                tutorialStruct.playKineticVideo();
                tutorialStruct.setKineticDuration();
            } 
        }

        /// <summary>
        /// This function handles updating the toolkit during the kinetic state.
        /// It returns true if the sequence has completed
        /// </summary>
        public Boolean updateKinetic(Game1 game1, GameTime gameTime)
        {
            // During popping it only grows the panel, and never reports completion, even though
            // the play methods left the player stopped. Each video state returns true on the first
            // frame the player reports Stopped; updatePop calls Play in the same frame it leaves
            // popping.
            switch(kineticStruct.state)
            {
                case(KineticEnum.popping):
                    {
                        kineticStruct.updatePop();
                        break;
                    }
                case(KineticEnum.trial):
                    {
                        if(kineticStruct.updateVideo(gameTime))
                        {
                            return true;
                        }
                        break;   
                    }
                case(KineticEnum.epic):
                    {
                        if(kineticStruct.updateVideo(gameTime))
                        {
                            return true;
                        }
                        break;
                    }
                case(KineticEnum.survival):
                    {
                        if(kineticStruct.updateVideo(gameTime))
                        {
                            return true;
                        }
                        break;
                    }
                case(KineticEnum.bomb):
                    {
                        if(kineticStruct.updateVideo(gameTime))
                        {
                            return true;
                        }
                        break;
                    }
                case(KineticEnum.multikinetic):
                    {
                        if(kineticStruct.updateVideo(gameTime))
                        {
                            return true;
                        }
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// Advances the sequence by at most one step per call and returns true only on the frame
        /// the thank-you fade finishes; every other path returns false.
        /// </summary>
        public bool updateConversion(Game1 game1, GameTime gameTime) 
        {
            switch(state)
            {
                    //*****************************************************************
                    //If the video is playing, this state checks to see if it is done
                    //*****************************************************************
                case(State.VideoPlaying):
                    {
                        switch(theaterState)
                        {
                            case(TheaterState.Tutorials):
                                {
                                    break;
                                }
                            case(TheaterState.Kinetic):
                                {
                                    // updateVideo already set alpha to 0 on this frame, so the buy
                                    // screen drawn in MakeADecision starts fully transparent and
                                    // fades in.
                                    if(updateKinetic(game1, gameTime))
                                    {
                                        state = State.MakeADecision;
                                    }
                                    break;
                                }
                            case(TheaterState.Survival):
                                {
                                    break;
                                }
                            case(TheaterState.Bomb):
                                {
                                    break;
                                }
                            case(TheaterState.MultiKinetic):
                                {
                                    break;
                                }
                        }
                        break;
                    }
                    //***************************************************************************
                    //This state is waiting for the user to make a decision. X for buy, Y for later
                    //***************************************************************************
                case(State.MakeADecision):
                    {
                        // purchase returns true only after the marketplace has been opened; the
                        // check timer is then reset so that checkTrial waits its full interval
                        // before reading trial status.
                        if(decisionStruct.purchase(game1))
                        {
                            state = State.CheckingTrial;
                            checkStruct.set();
                        }
                            break;
                    }
                    //***********************************************************
                    //Check if the user bought the game, if so, move on to thanks
                    //***********************************************************
                case(State.CheckingTrial):
                    {
                        // checkTrial returns true only once trial mode is off; a jingle then plays
                        // and the thank-you screen is reset so that it waits for a new A press.
                        if (checkStruct.checkTrial(game1))
                        {
                            game1.sounds.ralbevik.radio.play(game1.music);
                            state = State.ThankYou;
                            thankYou.set();
                        }
                        break;
                    }
                case (State.ThankYou):
                    {
                        // update returns true only after the A press and a complete fade to 0.
                        if (thankYou.update(game1))
                        {
                            pauseGame = false;
                            return true;
                        }
                        break;
                    }
            }
            return false;
        }
        #endregion
        #region draw functions
        /// <summary>
        /// Draws the tutorials.
        /// </summary>
        public void drawTutorials(SpriteBatch spriteBatch)
        {
            // Draws the current tutorial frame, taken from a 720x480 source region and scaled into
            // a fixed 497x267 rectangle. No countdown is drawn here.
            spriteBatch.Draw(tutorialStruct.texture, tutorialStruct.rect, tutorialStruct.sourceRect, Color.White);

        }

        /// <summary>
        /// Draws the toolkit encoded video with the durration countdown.
        /// </summary>
        public void drawKinetic(SpriteBatch spriteBatch)
        {
            // Every state first draws the pop-out box in black as the backdrop. During popping
            // only that box is drawn; in the video states the current frame goes on top, followed
            // by the outlined countdown. Survival uses hdRect and hdSourceRect, which match that
            // video's own size; the other states draw the 720x480 encodedRect region into rect.
            switch(kineticStruct.state)
            {
                case(KineticEnum.popping):
                    {
                        spriteBatch.Draw(kineticStruct.popOut.texture, kineticStruct.popOut.rect, Color.Black);
                        break;
                    }
                case(KineticEnum.trial):
                    {
                        spriteBatch.Draw(kineticStruct.popOut.texture, kineticStruct.popOut.rect, Color.Black);
                        spriteBatch.Draw(kineticStruct.texture, kineticStruct.rect, kineticStruct.encodedRect, Color.White);
                        // Eight black copies are drawn first so that the white text drawn next has
                        // a dark outline.
                        drawTextBackground(spriteBatch, kineticStruct.timePosition, kineticStruct.durationString);
                        spriteBatch.DrawString(font, kineticStruct.durationString, kineticStruct.timePosition, Color.White);
                        break;
                    }
                case (KineticEnum.epic):
                    {
                        spriteBatch.Draw(kineticStruct.popOut.texture, kineticStruct.popOut.rect, Color.Black);
                        spriteBatch.Draw(kineticStruct.texture, kineticStruct.rect, kineticStruct.encodedRect, Color.White);
                        drawTextBackground(spriteBatch, kineticStruct.timePosition, kineticStruct.durationString);
                        spriteBatch.DrawString(font, kineticStruct.durationString, kineticStruct.timePosition, Color.White);
                        break;
                    }
                case (KineticEnum.multikinetic):
                    {
                        spriteBatch.Draw(kineticStruct.popOut.texture, kineticStruct.popOut.rect, Color.Black);
                        spriteBatch.Draw(kineticStruct.texture, kineticStruct.rect, kineticStruct.encodedRect, Color.White);
                        drawTextBackground(spriteBatch, kineticStruct.timePosition, kineticStruct.durationString);
                        spriteBatch.DrawString(font, kineticStruct.durationString, kineticStruct.timePosition, Color.White);
                        break;
                    }
                case (KineticEnum.survival):
                    {
                        spriteBatch.Draw(kineticStruct.popOut.texture, kineticStruct.popOut.rect, Color.Black);
                        spriteBatch.Draw(kineticStruct.texture, kineticStruct.hdRect, kineticStruct.hdSourceRect, Color.White);
                        drawTextBackground(spriteBatch, kineticStruct.timePosition, kineticStruct.durationString);
                        spriteBatch.DrawString(font, kineticStruct.durationString, kineticStruct.timePosition, Color.White);
                        break;
                    }
                case (KineticEnum.bomb):
                    {
                        spriteBatch.Draw(kineticStruct.popOut.texture, kineticStruct.popOut.rect, Color.Black);
                        spriteBatch.Draw(kineticStruct.texture, kineticStruct.rect, kineticStruct.encodedRect, Color.White);
                        drawTextBackground(spriteBatch, kineticStruct.timePosition, kineticStruct.durationString);
                        spriteBatch.DrawString(font, kineticStruct.durationString, kineticStruct.timePosition, Color.White);
                        break;
                    }

            }
        }

        /// <summary>
        /// This function handles the drawing of the video
        /// </summary>
        public void draw(SpriteBatch spriteBatch, Game1 game1)
        {
            // While a video plays, the content comes from theaterState; every later step draws a
            // single full-screen image over the whole 1280x720 area.
            if(state == State.VideoPlaying)
            {
                switch(theaterState)
                {
                    case(TheaterState.Tutorials):
                        {
                            drawTutorials(spriteBatch);
                            break;
                        }
                    case(TheaterState.Kinetic):
                        {
                            drawKinetic(spriteBatch);
                            break;
                        }
                    case(TheaterState.Survival):
                        {
                            break;
                        }
                    case(TheaterState.Bomb):
                        {
                            break;
                        }
                    case(TheaterState.MultiKinetic):
                        {
                            break;
                        }
                }
            }
            else if (state == State.MakeADecision)
            {
                // The buy screen uses alpha, so it fades in from 0 while solveAlpha is stepping it
                // up.
                spriteBatch.Draw(decisionStruct.buyScreen, fullRect, Color.White * (alpha / 255));
            }
            else if (state == State.CheckingTrial)
            {
                // The check screen is drawn fully opaque, at any alpha.
                spriteBatch.Draw(checkStruct.texture, fullRect, Color.White);
            }
            else if (state == State.ThankYou)
            {
                // The first thank-you image is used only while single-player Kinetic is in its
                // playing state; every other case gets the second image. Both fade with alpha.
                if(game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic
                   && game1.singleKinetic.state == SingleKinetic.State.playing)
                {

                    spriteBatch.Draw(thankYou.texture, fullRect, Color.White * (alpha / 255));
                }
                else
                {
                    
                    spriteBatch.Draw(thankYou.texture2, fullRect, Color.White * (alpha / 255));
                }
            }
        }

        #endregion
        #region hud function
        /// <summary>
        /// Draws the text in black at eight offsets around the position to build an outline.
        /// Tracing the position (x, y) through the steps gives (x-2, y), (x-1, y-1), (x-1, y+1),
        /// (x+2, y), (x+1, y-1), (x+1, y+1), (x, y+2) and (x, y-2). Vector2 is a struct passed by
        /// value, so the caller's position stays unchanged.
        /// </summary>
        public void drawTextBackground(SpriteBatch spriteBatch, Vector2 back, String text)
        {
            back.X -= 2;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.X += 1;
            back.Y -= 1;

            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y += 2;

            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y -= 1;
            back.X += 3;

            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y -= 1;
            back.X -= 1;

            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y += 2;

            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y += 1;
            back.X -= 1;

            spriteBatch.DrawString(font, text, back, Color.Black);

            back.Y -= 4;

            spriteBatch.DrawString(font, text, back, Color.Black);
        }
        #endregion
        /// <summary>
        /// Holds the tutorial video, its on-screen placement and a countdown of whole seconds that
        /// is advanced by game time.
        /// </summary>
        public struct TutorialStruct
        {
            public Video kineticVideo;
            public String durationString;
            public int currentDuration;
            public double elapsedTime;

            public Texture2D texture;
            public Rectangle rect;
            public Rectangle sourceRect;
            public Vector2 timePosition;

            public TimeSpan t;

            public void load(ContentManager content)
            {
                // The video is loaded here but starts only when playKineticVideo is called.
                kineticVideo = content.Load<Video>("Videos\\fullGameOnly720x480");
                timePosition = new Vector2(790, 350);
                rect = new Rectangle(390, 155, 497, 267);
                sourceRect = new Rectangle(0, 0, 720, 480);
            }

            /// <summary>
            /// Starts playback muted and grabs the first frame, so that a draw before the next
            /// update has a texture.
            /// </summary>
            public void playKineticVideo()
            {
                videoPlayer.Play(kineticVideo);
                videoPlayer.IsMuted = true;
                texture = videoPlayer.GetTexture();
            }

            /// <summary>
            /// GetTexture is called every frame because it returns the current frame of the playing
            /// video; the result is true once the player reports Stopped.
            /// </summary>
            public bool updateVideo(GameTime gameTime)
            {
                texture = videoPlayer.GetTexture();
                subtractTime(gameTime);
                if (videoPlayer.State == MediaState.Stopped)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Takes the video length truncated to whole seconds and shows only the seconds
            /// component as two digits. For example, a 75.6 s video gives 75, which is TimeSpan
            /// 1:15, so the display reads 15.
            /// </summary>
            public void setKineticDuration()
            {
                elapsedTime = 0;
                currentDuration = (int)kineticVideo.Duration.TotalSeconds;
                t = TimeSpan.FromSeconds(currentDuration);
                durationString = string.Format("{0:D2}", t.Seconds);
            }

            /// <summary>
            /// Adds up frame time and removes at most one second per call, keeping the leftover
            /// fraction. At 0.016 s per frame, the 63rd frame brings the total to 1.008, so the
            /// count drops by one and 0.008 is carried forward.
            /// </summary>
            public void subtractTime(GameTime gameTime)
            {
                elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;
                if (elapsedTime >= 1)
                {
                    currentDuration--;
                    elapsedTime--;
                    t = TimeSpan.FromSeconds(currentDuration);
                    durationString = string.Format("{0:D2}", t.Seconds);
                }
            }

        }

        /// <summary>
        /// Holds the Kinetic-mode videos, the pop-out panel that opens before each one, the layout
        /// rectangles and the same whole-second countdown as the tutorial struct; state is the
        /// current phase and nextState is the video that follows popping.
        /// </summary>
        public struct KineticStruct
        {
            public PopOutVideo popOut;

            public Video trialOver;
            public Video epicMode;
            public Video survival;
            public Video bomb;
            public Video multiKinetic;
            public KineticEnum state;
            public KineticEnum nextState;
            public String durationString;

            public int currentDuration;
            public double elapsedTime;

            public Texture2D texture;
            public Rectangle rect;
            public Rectangle hdRect;
            public Rectangle encodedRect;
            public Rectangle sourceRect;
            public Rectangle hdSourceRect;
            public Vector2 timePosition;

            public TimeSpan t;

            public void load(ContentManager content)
            {
                // The trial and epic fields load the same asset, so both phases show the same
                // video.
                trialOver = content.Load<Video>("Videos\\fullGameOnly720x480");
                epicMode = content.Load<Video>("Videos\\fullGameOnly720x480");
                survival = content.Load<Video>("Videos\\finalSurvival2");
                // The survival video gets its own source and target rectangles at its native size,
                // so it is drawn unscaled.
                hdSourceRect = new Rectangle(0, 0, survival.Width, survival.Height);
                hdRect = hdSourceRect;

                bomb = content.Load<Video>("Videos\\bomb720x480black"); 
                multiKinetic = content.Load<Video>("Videos\\multikinetic720x480");
                timePosition = new Vector2(790, 350);
                // Centres the trial video on the 1280x720 screen; for example, a 720x480 video
                // gives rect (280, 120, 720, 480).
                rect = new Rectangle(640 - (trialOver.Width / 2), 360 - (trialOver.Height / 2), trialOver.Width, trialOver.Height);
                // Keeps the full width and trims 61 pixels from the top and from the bottom; a
                // 480-high video gives a 358-high region starting at row 61.
                sourceRect = new Rectangle(0, 61, trialOver.Width, trialOver.Height - 122);

                // Centres the survival rectangle inside rect. For example, with rect (280, 120,
                // 720, 480) and a 1280x720 video, X = 280 + (360 - 640) = 0 and Y = 120 + (240 -
                // 360) = 0.
                hdRect.X = rect.X + ((rect.Width/2) - (hdRect.Width/2));
                hdRect.Y = rect.Y + ((rect.Height/2) - (hdRect.Height/2));

                popOut = new PopOutVideo();
                // The panel is sized from rect, so it frames the centred video with a margin.
                popOut.load(content, rect.Width, rect.Height);
                encodedRect = new Rectangle(0, 0, 720, 480);
            }

            /// <summary>
            /// Opens the panel from zero height and records which video follows; the player is
            /// stopped so that no earlier video keeps drawing while the panel grows. updatePop
            /// starts the trial video once the panel is fully open.
            /// </summary>
            public void playTrialVideo()
            {
                popOut.set(true);
                state = KineticEnum.popping;
                nextState = KineticEnum.trial;
                videoPlayer.Stop();
            }

            /// <summary>
            /// Same as playTrialVideo, with survival queued as the next state.
            /// </summary>
            public void playSurvivalVideo()
            {
                popOut.set(true);
                state = KineticEnum.popping;
                nextState = KineticEnum.survival;
                videoPlayer.Stop();
            }

            /// <summary>
            /// Same as playTrialVideo, with bomb queued as the next state.
            /// </summary>
            public void playBombVideo()
            {
                popOut.set(true);
                state = KineticEnum.popping;
                nextState = KineticEnum.bomb;
                videoPlayer.Stop();
            }

            /// <summary>
            /// Same as playTrialVideo, with multikinetic queued as the next state.
            /// </summary>
            public void playMultiKinetic()
            {
                popOut.set(true);
                state = KineticEnum.popping;
                nextState = KineticEnum.multikinetic;
                videoPlayer.Stop();
            }

            /// <summary>
            /// Resets the countdown to the trial video's whole-second length, shown as two digits
            /// of the seconds component, the same way as in TutorialStruct.
            /// </summary>
            public void setTrialDuration()
            {
                elapsedTime = 0;
                currentDuration = (int)trialOver.Duration.TotalSeconds;
                t = TimeSpan.FromSeconds(currentDuration);
                durationString = string.Format("{0:D2}", t.Seconds);
            }

            public void setSurvivalDuration()
            {
                elapsedTime = 0;
                currentDuration = (int)survival.Duration.TotalSeconds;
                t = TimeSpan.FromSeconds(currentDuration);
                durationString = string.Format("{0:D2}", t.Seconds);
            }

            public void setBombDuration()
            {
                elapsedTime = 0;
                currentDuration = (int)bomb.Duration.TotalSeconds;
                t = TimeSpan.FromSeconds(currentDuration);
                durationString = string.Format("{0:D2}", t.Seconds);
            }

            public void setMultiKineticDuration()
            {
                elapsedTime = 0;
                currentDuration = (int)multiKinetic.Duration.TotalSeconds;
                t = TimeSpan.FromSeconds(currentDuration);
                durationString = string.Format("{0:D2}", t.Seconds);
            }

            /// <summary>
            /// Grows the panel one frame's worth. On the frame the panel finishes, the phase
            /// switches to nextState and the matching video starts, and the first frame is grabbed
            /// so that drawKinetic has a texture on that same frame.
            /// </summary>
            public void updatePop()
            {
                if (popOut.update(true))
                {
                    state = nextState;

                    if (nextState == KineticEnum.trial)
                    {
                        videoPlayer.Play(trialOver);
                    }
                    else if (nextState == KineticEnum.survival)
                    {
                        videoPlayer.Play(survival);
                    }
                    else if (nextState == KineticEnum.multikinetic)
                    {
                        videoPlayer.Play(multiKinetic);
                    }
                    else if (nextState == KineticEnum.epic)
                    {
                        videoPlayer.Play(epicMode);
                    }
                    else if (nextState == KineticEnum.bomb)
                    {
                        videoPlayer.Play(bomb);
                    }
                    texture = videoPlayer.GetTexture();
                }
            }

            /// <summary>
            /// Queues the epic phase behind the pop-out like the other play methods, but calls Play
            /// on the epic video and grabs its texture right away.
            /// </summary>
            public void playEpicMode()
            {
                popOut.set(true);
                nextState = KineticEnum.epic;
                state = KineticEnum.popping;
                videoPlayer.Play(epicMode);
                texture = videoPlayer.GetTexture();
            }

            public void setEpicDuration()
            {
                elapsedTime = 0;
                currentDuration = (int)epicMode.Duration.TotalSeconds;
                t = TimeSpan.FromSeconds(currentDuration);
                durationString = string.Format("{0:D2}", t.Seconds);
            }
            /// <summary>
            /// This function is used during regular play. It updates the video
            /// and the text durration. Also checks if the video is over, return true.
            /// </summary>
            public Boolean updateVideo(GameTime gameTime)
            {
                // Setting alpha to 0 on the frame the video stops prepares the buy screen that
                // follows to fade in from fully transparent.
                texture = videoPlayer.GetTexture();
                subtractTime(gameTime);
                if (videoPlayer.State == MediaState.Stopped)
                {
                    alpha = 0;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Same one-second-per-call countdown as TutorialStruct.subtractTime.
            /// </summary>
            public void subtractTime(GameTime gameTime)
            {
                elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;
                if (elapsedTime >= 1)
                {
                    currentDuration--;
                    elapsedTime--;
                    t = TimeSpan.FromSeconds(currentDuration);
                    durationString = string.Format("{0:D2}", t.Seconds);
                }
            }

        }

        /// <summary>
        /// A white box that opens vertically around the screen's centre line, y = 360; it is drawn
        /// tinted black behind the Kinetic videos.
        /// </summary>
        public struct PopOutVideo
        {
            public Texture2D texture;
            public Rectangle rect;
            public int maxWidth;
            public int maxHeight;
            public int fullScreenWidth;
            public int fullScreenHeight;
            public int speed;
            public int fullScreenSpeed;
            Boolean go;

            /// <summary>
            /// Adds 10 to both sizes, giving a 5-pixel margin on each side of a centred video. For
            /// example, a 720-wide rect gives a width of 730 and X = 640 - 365 = 275, five pixels
            /// left of the video's X of 280.
            /// </summary>
            public void load(ContentManager content, int width, int height)
            {
                texture = content.Load<Texture2D>("whitebox");
                rect = new Rectangle(0, 0, 0, 0);
                maxWidth = width + 10;
                maxHeight = height + 10;
                rect.Width = maxWidth;
                rect.X = 640 - (rect.Width / 2);
                speed = 4;
                fullScreenSpeed = 8;
                fullScreenWidth = 730;
                fullScreenHeight = 414;
            }

            /// <summary>
            /// Must be called before each opening, because it puts the box back at zero height on
            /// the centre line; without it, update would report done at once after the first use.
            /// </summary>
            public void set(Boolean fullScreen)
            {
                fullScreen = false;
                if (!fullScreen)
                {
                    rect.X = 640 - (rect.Width / 2);
                    rect.Width = maxWidth;
                }
                else
                {
                    rect.Width = fullScreenWidth;
                }
                rect.Height = 0;
                rect.Y = 360;
            }

            /// <summary>
            /// Each step adds 2 to the height and moves Y up by 1, so the box stays centred on y =
            /// 360; speed steps run per call. With maxHeight 490, the height reaches 488 after 61
            /// calls, the 62nd call adds one step to reach 490 and then returns true, and the box
            /// then spans y = 115 to 605.
            /// </summary>
            public Boolean update(Boolean fullScreen)
            {
                go = false;
                fullScreen = false;
                if (!fullScreen)
                {
                    for (int i = 0; i < speed; i++)
                    {
                        if (rect.Height < maxHeight)
                        {
                            rect.Height += 2;
                            rect.Y -= 1;
                        }
                        else
                        {
                            go = true;
                            break;
                        }
                    }
                }
                else if (fullScreen)
                {
                    for (int i = 0; i < fullScreenSpeed; i++)
                    {
                        if (rect.Height < fullScreenHeight)
                        {
                            rect.Height += 2;
                            rect.Y -= 1;
                        }
                        else
                        {
                            go = true;
                            break;
                        }
                    }
                }
                return go;
            }
        }

        /// <summary>
        /// Shows the buy screen and turns controller presses into either opening the marketplace
        /// (X) or declining and ending the Kinetic run (Y).
        /// </summary>
        public struct DecisionStruct
        {
            public Texture2D buyScreen;

            public void load(ContentManager content)
            {
                buyScreen = content.Load<Texture2D>("Trial\\buyScreen");
            }

            /// <summary>
            /// Raises alpha by fader until it reaches 255; it returns true only on a call that
            /// finds alpha already at or above 255, after clamping it to exactly 255.
            /// </summary>
            public Boolean solveAlpha()
            {
                if (alpha < 255)
                {
                    alpha += fader;
                }
                else
                {
                    alpha = 255;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Ignores input until the fade-in completes. Each button acts only on the frame it
            /// goes from released in oldPad to pressed in pad, so holding a button triggers it
            /// once. It returns true only when the marketplace has been opened; every other path,
            /// including the decline, returns false.
            /// </summary>
            public Boolean purchase(Game1 game1)
            {
                if (solveAlpha())
                {
                    if(game1.pad[0].Buttons.X == ButtonState.Pressed && game1.oldPad[0].Buttons.X == ButtonState.Released)
                    {
                        try
                        {
                            SignedInGamer gamer;
                            // The gamer is looked up on controller playerIndex[0]. Any exception
                            // from this lookup or the privilege check goes to the outer catch,
                            // which shows the same message box.
                            gamer = Gamer.SignedInGamers[game1.playerIndex[0]];
                            if(gamer.Privileges.AllowPurchaseContent)
                            {
                                Guide.ShowMarketplace(game1.playerIndex[0]);
                                return true;   
                            }
                            try
                            {
                                // The box is shown only while the guide is hidden, and any
                                // exception from showing it is swallowed, so a press made while
                                // the guide is already open does nothing.
                                if(!Guide.IsVisible)
                                {
                                    List<String> choices = new List<String>();
                                    choices.Add("OK");
                                    Guide.BeginShowMessageBox(
                                        "Can't purchase with this account.",
                                                                            "Please Sign in with a Live account that can purchase items on CONTROLLER "
                                                                            + game1.playerIndex[0].ToString() + ".",
                                                                            choices, 0, MessageBoxIcon.Alert, null, null);
                                }
                            }
                            catch
                            {
                            }
                            
                        }
                        catch
                        {
                            try
                            {
                                if(!Guide.IsVisible)
                                {
                                    List<String> choices = new List<String>();
                                    choices.Add("OK");
                                    Guide.BeginShowMessageBox(
                            "Can't purchase with this account.",
                                                                                "Please Sign in with a Live account that can purchase items on CONTROLLER "
                                                                                + game1.playerIndex[0].ToString() + ".",
                                                                                choices, 0, MessageBoxIcon.Alert, null, null);
                                }
                            }
                            catch 
                            {
                            }
                        }
                    }
                    else if(game1.pad[0].Buttons.Y == ButtonState.Pressed && game1.oldPad[0].Buttons.Y == ButtonState.Released)
                    {
                        // Declining resumes the game. In single-player Kinetic during play, it
                        // also records the best enemiesBeaten and runs the high-score check before
                        // returning to preGame.
                        game1.theTheater.pauseGame = false;

                        if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic
                            && game1.singleKinetic.state == SingleKinetic.State.playing)
                        {
                            if (game1.singleKinetic.enemiesBeaten > game1.score.sKineticHighScores.enemiesBeaten)
                            {
                                game1.score.sKineticHighScores.enemiesBeaten = game1.singleKinetic.enemiesBeaten;
                            }
                            // The result is stored on singleKinetic. Values 1 and 2 each add a
                            // different celebration sound, and all three values handled here send
                            // the mode back to preGame.
                            game1.singleKinetic.stateDecision = game1.score.sKineticCheckHighScores(game1.singleKinetic.currentScore, game1);
                            if (game1.singleKinetic.stateDecision == 0)
                            {
                                game1.singleKinetic.state = SingleKinetic.State.preGame;
                            }
                            else if (game1.singleKinetic.stateDecision == 1)
                            {
                                game1.sounds.score.clapping.playSoundEffectLoud(game1.music);
                                game1.singleKinetic.state = SingleKinetic.State.preGame;
                            }
                            else if (game1.singleKinetic.stateDecision == 2)
                            {
                                game1.sounds.score.cheer.playSoundEffectLoud(game1.music);
                                game1.singleKinetic.state = SingleKinetic.State.preGame;
                            }

                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Shows the checking screen and polls the trial status on a frame timer while the guide is
        /// closed.
        /// </summary>
        public struct CheckStruct
        {
            public Texture2D texture;
            public int timer;
            public int timerCap;

            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>("Trial\\checkTrialScreen");
            }

            public void set()
            {
                timer = 0;
                // The cap is counted in calls to checkTrial, not in seconds.
                timerCap = 120;
            }

            /// <summary>
            /// Counts only while the guide is hidden. After set(), the first 120 calls raise timer
            /// to 120 and the 121st call resets it and reads IsTrialMode. If trial mode is still
            /// on, the game resumes with the same high-score handling as a decline, without the
            /// playing-state condition, and false is returned. Otherwise trialOn is cleared and
            /// true is returned.
            /// </summary>
            public Boolean checkTrial(Game1 game1)
            {
                if (!Guide.IsVisible)
                {
                    if (timer < timerCap)
                    {
                        timer++;
                    }
                    else
                    {
                        timer = 0;
                        if (Guide.IsTrialMode)
                        {
                            game1.theTheater.pauseGame = false;

                            if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic)
                            {
                                if (game1.singleKinetic.enemiesBeaten > game1.score.sKineticHighScores.enemiesBeaten)
                                {
                                    game1.score.sKineticHighScores.enemiesBeaten = game1.singleKinetic.enemiesBeaten;
                                }
                                game1.singleKinetic.stateDecision = game1.score.sKineticCheckHighScores(game1.singleKinetic.currentScore, game1);
                                if (game1.singleKinetic.stateDecision == 0)
                                {
                                    game1.singleKinetic.state = SingleKinetic.State.preGame;
                                }
                                else if (game1.singleKinetic.stateDecision == 1)
                                {
                                    game1.sounds.score.clapping.playSoundEffectLoud(game1.music);
                                    game1.singleKinetic.state = SingleKinetic.State.preGame;
                                }
                                else if (game1.singleKinetic.stateDecision == 2)
                                {
                                    game1.sounds.score.cheer.playSoundEffectLoud(game1.music);
                                    game1.singleKinetic.state = SingleKinetic.State.preGame;
                                }
                            }
                            return false;
                        }
                        else
                        {
                            game1.trialOn = false;
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Shows one of two thank-you images, waits for A, then fades alpha down to 0.
        /// </summary>
        public struct ThankYou
        {
            public Texture2D texture;
            public Texture2D texture2;
            public Boolean fadeaway;
            public int timer;
            public int timerCap;

            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>("Trial\\thankYouScreen");
                texture2 = content.Load<Texture2D>("Trial\\thankYouScreen2");
            }

            /// <summary>
            /// Clears fadeaway so that update waits for a new A press before fading.
            /// </summary>
            public void set()
            {
                timer = 0;
                timerCap = 120;
                fadeaway = false;
            }

            /// <summary>
            /// Before the A press, this only watches for the press, edge-detected against oldPad.
            /// After it, alpha drops by fader each call; from 255 with fader 5 it reaches 0 after
            /// 51 calls, and the 52nd call clears pauseGame and returns true.
            /// </summary>
            public Boolean update(Game1 game1)
            {
                if (fadeaway)
                {
                    if (alpha > 0)
                    {
                        alpha -= fader;
                    }
                    else
                    {
                        alpha = 0;
                        game1.theTheater.pauseGame = false;
                        return true;
                    }
                }
                else
                {
                    if(game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
                    {
                        fadeaway = true;
                    }
                }                
                return false;
            }
        }

        /// <summary>
        /// popping is the panel-opening phase that comes before any video; updatePop maps each
        /// other value to the video it plays.
        /// </summary>
        public enum KineticEnum
        {
            popping, trial, epic, survival, bomb, multikinetic,
        }

        /// <summary>
        /// Steps of the conversion sequence, in the order updateConversion moves through them.
        /// </summary>
        public enum State
        {
            VideoPlaying, MakeADecision, CheckingTrial, ThankYou, None,
        }

        /// <summary>
        /// Content selector used while state is VideoPlaying; draw and updateConversion do work
        /// only for Tutorials and Kinetic.
        /// </summary>
        public enum TheaterState
        {
            Tutorials, Kinetic, Survival, Bomb, MultiKinetic,
        }
    }
}
