/*
 * Drives the options screen and the in-game pause screen, which share one three-row cursor
 * (volume, sound, vibration) and one volume slider. load must run first to fetch the textures and
 * fix the row offsets and slider bounds, and set puts the cursor back on the volume row. Each call
 * to updateOptions or updatePause reads game1's current and previous pad snapshots, then either
 * moves the cursor or applies the current row's action. moveVolume turns the slider position into
 * game1.music's volume. drawOptions and drawPaused render the same layers, and the pause version
 * adds a final overlay.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Kinetic_Kube_S_Xbox
{
    public class Options
    {
        /// <summary>
        /// Slider knob. Only rect.X moves, and the knob's center (X + Width/2) is kept between
        /// minBounds and maxBounds, a 356-pixel span that the divisor in moveVolume depends on.
        /// </summary>
        public struct VolumeController
        {
            public Texture2D texture;
            public Rectangle rect;
            public int speed;
            public int maxBounds, minBounds;

            /// <summary>
            /// Places the knob at 915,134 and sets speed to 4 one-pixel steps per moveVolume call.
            /// If maxBounds or minBounds change without also changing 356 in moveVolume, the 0–100
            /// volume mapping stops matching the slider track.
            /// </summary>
            public void load(ContentManager content)
            {
                this.texture = content.Load<Texture2D>("Pause\\volumeControl");
                rect = new Rectangle(915, 134, texture.Width, texture.Height);
                speed = 4;
                maxBounds = 1098;
                minBounds = 742;
            }


        }

    public Texture2D pauseOverlay, background;
    public Rectangle fullRect;

    



    /// <summary>
    /// Selection marker. volumeInt, soundInt and vibrationInt are the rect.Y values for each row,
    /// and every cursor move changes state and rect.Y together so the drawn arrow matches the
    /// active row.
    /// </summary>
    public struct RedArrow
    {
        public Texture2D texture;
        public Rectangle rect;
        public RedArrowState state;
        public int volumeInt, soundInt, vibrationInt;
    }
    public RedArrow redArrow;
    /// <summary>
    /// Order matches the rows top to bottom. Down goes volume, sound, vibration and Up goes the
    /// reverse, with no wrap at either end.
    /// </summary>
    public enum RedArrowState : int { volume, sound, vibration };
    /// <summary>
    /// volumeOff, soundOff and vibrationOff are full-screen overlays, drawn only when the matching
    /// flag passed to a draw method is false.
    /// </summary>
    public Texture2D volumeOff;
    public Texture2D soundOff;
    public Texture2D vibrationOff;

    /// <summary>
    /// Runs up to speed single-pixel steps per call, so holding a direction moves the knob 4 pixels
    /// per call. Left is tested first and wins if both directions register at once, and the stick
    /// needs more than 0.1 deflection. The input is held rather than edge-detected, so the knob
    /// keeps moving for as long as the direction is held, and the volume is recomputed and
    /// setVolume called after every step.
    /// </summary>
    public void moveVolume(Game1 game1)
    {
        for (int i = 0; i < volumeController.speed; i++)
        {
            if (game1.pad[0].DPad.Left == ButtonState.Pressed || game1.pad[0].ThumbSticks.Left.X < -.1)
            {
                volumeController.rect.X -= 1;
                // Clamps X so the knob's center never passes minBounds. With an odd width, Width/2
                // truncates, and the same truncated half is used in the volume formula, so the two
                // stay consistent.
                if (volumeController.rect.X < volumeController.minBounds - volumeController.rect.Width / 2)
                {
                    volumeController.rect.X = volumeController.minBounds - volumeController.rect.Width / 2;
                }
                // Integer math maps the knob center to 0–100. A center of 742 gives 0, 1098 gives
                // 100, and 920 gives (920-742)*100/356 = 50. The division truncates before the
                // assignment, so a center of 745 gives 300/356 = 0.
                game1.music.volumeFloat = (volumeController.rect.X + volumeController.rect.Width / 2 - volumeController.minBounds) * 100 / 356;
                game1.music.setVolume();
            }
            else if (game1.pad[0].DPad.Right == ButtonState.Pressed || game1.pad[0].ThumbSticks.Left.X > .1)
            {
                volumeController.rect.X += 1;
                // Mirror of the left clamp: the center is never allowed past maxBounds.
                if (volumeController.rect.X > volumeController.maxBounds - volumeController.rect.Width / 2)
                {
                    volumeController.rect.X = volumeController.maxBounds - volumeController.rect.Width / 2;
                }
                game1.music.volumeFloat = (volumeController.rect.X + volumeController.rect.Width / 2 - volumeController.minBounds) * 100 / 356;
                game1.music.setVolume();
            }
        }
    }
    public VolumeController volumeController;
    /// <summary>
    /// Returns the cursor to the volume row. State and Y are reset together so the arrow is drawn
    /// on the row that update acts on.
    /// </summary>
    public void set()
    {
        redArrow.state = RedArrowState.volume;
        redArrow.rect.Y = redArrow.volumeInt;
    }
    /// <summary>
    /// Must run before any update or draw, because the draw methods use every texture loaded here
    /// and moveVolume relies on the bounds set by volumeController.load.
    /// </summary>
    public void load(ContentManager content)
    {
        pauseOverlay = content.Load<Texture2D>("Pause\\optionsOverlay");
        volumeController = new VolumeController();
        volumeController.load(content);
        volumeOff = content.Load<Texture2D>("Pause\\volumeOff");
        soundOff = content.Load<Texture2D>("Pause\\soundOff");
        vibrationOff = content.Load<Texture2D>("Pause\\vibrationOff");
        background = content.Load<Texture2D>("Pause\\pauseScreen");
        fullRect = new Rectangle(0, 0, 1280, 720);
        redArrow = new RedArrow();
        redArrow.texture = content.Load<Texture2D>("Pause\\redArrow");
        // The arrow's rect is full-screen, so its texture is a whole-screen layer, and the row
        // offsets shift it down by 0, 180 or 371 pixels.
        redArrow.rect = fullRect;
        redArrow.volumeInt = 0;
        redArrow.soundInt = 180;
        redArrow.vibrationInt = 371;
    }

    /// <summary>
    /// A button counts only when it is pressed in game1.pad[0] and released in game1.oldPad[0], so
    /// holding it fires once. B is tested before any row logic and leaves for the main menu. Row
    /// moves also accept game1.holdingLefttoDown/Up.
    /// </summary>
    public void updateOptions(Game1 game1)
    {
        if (game1.pad[0].Buttons.B == ButtonState.Pressed && game1.oldPad[0].Buttons.B == ButtonState.Released)
        {
            game1.gameState.generalState = GameState.GeneralState.mainMenu;
            game1.mainMenu.set();
        }
        else
        {
            switch (redArrow.state)
            {
                case RedArrowState.volume:
                    // Up does nothing on the volume row. A toggles the menu music, and the slider
                    // moves only when A is not newly pressed, so the knob stays still on the call
                    // where A fires.
                    if ((game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released) || (game1.holdingLefttoDown(0)))
                    {
                        redArrow.state = RedArrowState.sound;
                        redArrow.rect.Y = redArrow.soundInt;
                    }
                    else
                    {
                        if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
                        {
                            game1.music.switchMusicMenu();
                        }

                        else
                        {
                            this.moveVolume(game1);
                        }
                    }

                    break;
                case RedArrowState.sound:
                    if ((game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released) || (game1.holdingLefttoDown(0)))
                    {
                        redArrow.state = RedArrowState.vibration;
                        redArrow.rect.Y = redArrow.vibrationInt;
                    }
                    else
                    {
                        // Down is tested before Up, so if both register on the same call the
                        // cursor goes to vibration.
                        if ((game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released) || (game1.holdingLefttoUp(0)))
                        {
                            redArrow.state = RedArrowState.volume;
                            redArrow.rect.Y = redArrow.volumeInt;
                        }
                        else
                        {
                            if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
                            {
                                game1.music.switchSound();
                            }
                        }
                    }
                    break;
                case RedArrowState.vibration:

                    if ((game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released) || (game1.holdingLefttoUp(0)))
                    {
                        redArrow.state = RedArrowState.sound;
                        redArrow.rect.Y = redArrow.soundInt;
                    }
                    else
                    {
                        if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
                        {
                            // Flips the vibrationOn flag shared on game1, which is the same flag
                            // that the pause screen toggles.
                            if (game1.vibrationOn)
                                game1.vibrationOn = false;
                            else
                                game1.vibrationOn = true;
                        }
                    }

                    break;
            }



        }
    }

    /// <summary>
    /// Input is checked in order: B, Start, Back, then the current row. B and Start both resume by
    /// setting the state of all five mode objects to playing, whichever mode was actually paused.
    /// </summary>
    public void updatePause(Game1 game1)
    {
        if (game1.pad[0].Buttons.B == ButtonState.Pressed && game1.oldPad[0].Buttons.B == ButtonState.Released)
        {
            game1.singleKinetic.state = SingleKinetic.State.playing;
            game1.singleSurvival.state = SingleSurvival.State.playing;
            game1.singleJump.state = SingleJump.State.playing;

            game1.multiSurvival.state = MultiSurvival.State.playing;
            game1.multiPlayerKinetic.state = MultiPlayerKinetic.State.playing;
        }
        else
        {
            if (game1.pad[0].Buttons.Start == ButtonState.Pressed && game1.oldPad[0].Buttons.Start == ButtonState.Released)
            {
                game1.singleKinetic.state = SingleKinetic.State.playing;
                game1.singleSurvival.state = SingleSurvival.State.playing;
                game1.singleJump.state = SingleJump.State.playing;

                game1.multiSurvival.state = MultiSurvival.State.playing;
                game1.multiPlayerKinetic.state = MultiPlayerKinetic.State.playing;
            }
            else
            {
                // Back stops every sound before switching to the main menu, resets the menu
                // cursor, and then starts the menu music.
                if (game1.pad[0].Buttons.Back == ButtonState.Pressed && game1.oldPad[0].Buttons.Back == ButtonState.Released)
                {
                    game1.sounds.stopAllSounds();
                    game1.gameState.generalState = GameState.GeneralState.mainMenu;
                    game1.mainMenu.set();
                    game1.music.playMenu();

                }
                else
                {
                    switch (redArrow.state)
                    {
                        case RedArrowState.volume:
                            if ((game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released) || (game1.holdingLefttoDown(0)))
                            {
                                redArrow.state = RedArrowState.sound;
                                redArrow.rect.Y = redArrow.soundInt;
                            }
                            else
                            {
                                if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
                                {
                                    // On the pause screen, A on the volume row calls
                                    // switchMusicAction instead of the menu variant used by
                                    // updateOptions.
                                    game1.music.switchMusicAction();
                                }

                                else
                                {
                                    this.moveVolume(game1);
                                }
                            }

                            break;
                        case RedArrowState.sound:
                            if ((game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released) || (game1.holdingLefttoDown(0)))
                            {
                                redArrow.state = RedArrowState.vibration;
                                redArrow.rect.Y = redArrow.vibrationInt;
                            }
                            else
                            {
                                if ((game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released) || (game1.holdingLefttoUp(0)))
                                {
                                    redArrow.state = RedArrowState.volume;
                                    redArrow.rect.Y = redArrow.volumeInt;
                                }
                                else
                                {
                                    if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
                                    {
                                        // Stops current sounds, toggles sound, then plays the
                                        // forward menu sound. Because this play follows the
                                        // switch, whether it is heard depends on the new setting
                                        // inside music.
                                        game1.sounds.stopAllSounds();
                                        game1.music.switchSound();
                                        game1.sounds.menu.forward.play(game1.music);
                                    }
                                }
                            }
                            break;
                        case RedArrowState.vibration:

                            if ((game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released) || (game1.holdingLefttoUp(0)))
                            {
                                redArrow.state = RedArrowState.sound;
                                redArrow.rect.Y = redArrow.soundInt;
                            }
                            else
                            {
                                if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
                                {
                                    if (game1.vibrationOn)
                                        game1.vibrationOn = false;
                                    else
                                        game1.vibrationOn = true;
                                }
                            }

                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws the background, the arrow, any "off" overlays, then the knob. When the batch draws in
    /// call order, later layers cover earlier ones. The three flags come from the caller, not from
    /// fields of this class.
    /// </summary>
    public void drawOptions(SpriteBatch spriteBatch, bool volumeOnBool, bool soundOnBool, bool vibrationOnBool)
    {
        spriteBatch.Draw(background, fullRect, Color.White);

        spriteBatch.Draw(redArrow.texture, redArrow.rect, Color.White);


        if (!volumeOnBool)
        {
            spriteBatch.Draw(volumeOff, fullRect, Color.White);
        }

        if (!soundOnBool)
        {
            spriteBatch.Draw(soundOff, fullRect, Color.White);
        }

        if (!vibrationOnBool)
        {
            spriteBatch.Draw(vibrationOff, fullRect, Color.White);
        }
        spriteBatch.Draw(volumeController.texture, volumeController.rect, Color.White);
    }


    public void drawPaused(SpriteBatch spriteBatch, bool volumeOnBool, bool soundOnBool, bool vibrationOnBool)
    {
        spriteBatch.Draw(background, fullRect, Color.White);

        spriteBatch.Draw(redArrow.texture, redArrow.rect, Color.White);


        if (!volumeOnBool)
        {
            spriteBatch.Draw(volumeOff, fullRect, Color.White);
        }

        if (!soundOnBool)
        {
            spriteBatch.Draw(soundOff, fullRect, Color.White);
        }

        if (!vibrationOnBool)
        {
            spriteBatch.Draw(vibrationOff, fullRect, Color.White);
        }
        spriteBatch.Draw(volumeController.texture, volumeController.rect, Color.White);

        // The pause overlay is drawn last, over the whole options layout.
        spriteBatch.Draw(pauseOverlay, fullRect, Color.White);
    }
}
}
