/*
 * Runs one scrolling obstacle made of a top and a bottom blocker separated by a fixed vertical
 * gap. spawn places both at x 1280 and picks a vertical pattern. update slides them left each
 * frame while bouncing them between two random heights or holding them level, and draw shows them
 * while active. Whenever a blocker overlaps a living plane, update pushes the plane, drains its
 * health, calls setBigVibration for that player and plays that plane's grinding sound. The pattern
 * state, constants, controller and random source are static, so all Blockers instances share them;
 * callers run load once, then spawn, then update each frame until it returns true.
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
    public class Blockers
    {
        static private Random random = new Random();
        /// <summary>
        /// Holds the 0–99 roll that spawn compares against the chance thresholds.
        /// </summary>
        static private int randomHolder;
        /// <summary>
        /// Both parts are structs, so spawn and update change them in place through these fields;
        /// copying one into a local would move only the copy.
        /// </summary>
        public TopBlocker top;
        public BottomBlocker bottom;
        /// <summary>
        /// Static, so the speed, turn heights and straight timer set by spawn are what update reads
        /// on any instance.
        /// </summary>
        public static Controller controller;
        public static Constants constants;
        /// <summary>
        /// Drives both update and draw: none hides the pair and makes update report finished, and
        /// the other values choose the vertical motion.
        /// </summary>
        public static State state;
        public enum State { down, up, straight, none };
        /// <summary>
        /// Must run before spawn or update: it loads both textures, which size the rectangles, and
        /// fills the constants spawn reads.
        /// </summary>
        public void load(ContentManager content)
        {
            top = new TopBlocker();
            top.load(content);
            bottom = new BottomBlocker();
            bottom.load(content);
            constants = new Constants();
            constants.load();
            controller = new Controller();
           
        }
        /// <summary>
        /// Puts the pair into the finished state; draw then shows nothing, and update still runs
        /// its horizontal pass, collisions included, before returning true.
        /// </summary>
        public void set()
        {
            state = State.none;
        }
        /// <summary>
        /// Passes this instance's blocker fields by ref so the shared controller can reposition
        /// them in place.
        /// </summary>
        public void spawn(Game1 game1)
        {

            controller.spawn(ref top, ref bottom, game1);
            
        }
        /// <summary>
        /// Per-spawn motion values: speed copied from the constants, smallY and largeY as the turn
        /// points for up and down movement, and a frame counter for the straight state with its
        /// cap.
        /// </summary>
        public struct Controller
        {
            public Vector2 speed;
            public int smallY;
            public int largeY;
            public int straightTimer;
            public int straightTimerCap;
            public int heightBetween;
            public void spawn(ref TopBlocker top,ref BottomBlocker bottom, Game1 game1)
            {
                speed.X = Blockers.constants.xSpeed;
                speed.Y = Blockers.constants.ySpeed;

                // Next(0, 720) yields 0–719, and subtracting the height puts the top part's lower
                // edge at that value; for a roll of 300 the top's Bottom is 300.
                top.rect.Y = Blockers.random.Next(0, 720) - top.rect.Height;
                top.rect.X = 1280;

              
                // Fixed opening between the parts: with the top's Bottom at 300 the bottom part
                // starts at y 500.
                heightBetween = 200;
               
                bottom.rect.Y = top.rect.Bottom + heightBetween;
                bottom.rect.X = top.rect.X;

                // With the loaded constants largeY falls in 500–639 and smallY in 120–159; down
                // turns up once the bottom part's Y reaches largeY, and up turns down once the top
                // part's Bottom reaches smallY.
                largeY = Blockers.random.Next(constants.maxY - 100, constants.maxY + 40);
                smallY = Blockers.random.Next(constants.minY, constants.minY + 40);
                straightTimer = 0;
                // Between 20 and 199 frames; straightTimer counts up to this in the straight
                // state.
                straightTimerCap = Blockers.random.Next(constants.minTime, constants.maxTime);
                Blockers.randomHolder = Blockers.random.Next(0, 100);
                // Roll 0–99 against cumulative thresholds: 0–40 gives down (41 values), 41–80 up
                // (40 values), 81–99 straight (19 values). upChance must stay above downChance or
                // up can never be chosen.
                if (Blockers.randomHolder <= constants.downChance)
                {
                    Blockers.state = State.down;
                }
                else if (Blockers.randomHolder <= constants.upChance)
                {
                    Blockers.state = State.up;
                }
                else
                {
                    Blockers.state = State.straight;
                }
            }
        }
        /// <summary>
        /// Tuning values filled by load; downChance and upChance are cumulative cut-offs out of
        /// 100, not separate probabilities.
        /// </summary>
        public struct Constants
        {
            public int xSpeed;
            public int ySpeed;
            public int downChance;
            public int upChance;
            public int straightChance;
            public int minY;
            public int maxY;
            public int minTime;
            public int maxTime;
            public void load()
            {
                // Bounds for the straight timer cap; Random.Next excludes the upper bound, so 200
                // itself is never drawn.
                minTime = 20;
                maxTime = 200;
                // Pixels per frame; update moves one pixel at a time this many times so each
                // intermediate position is collision-tested.
                xSpeed = 5;
                ySpeed = 4;
                downChance = 40;
                upChance = 80;
                straightChance = 100 + 1;
                // Base values for the turn points; spawn adds a random offset to each.
                maxY = 600;
                minY = 120;

            }
        }
        /// <summary>
        /// Returns true once the pair is in the none state and false while it is still active.
        /// </summary>
        public bool update(Game1 game1)
        {
            // Stepping pixel by pixel means a plane is pushed and damaged once per step: with
            // xSpeed 5 an overlapping plane moves left up to 5 pixels and loses up to 5 health in
            // one frame.
            for (int i = 0; i < Blockers.controller.speed.X; i++)
            {
                top.rect.X -= 1;
                bottom.rect.X -= 1;
                for (int j = 0; j < game1.planes.numPlanes; j++)
                {
                    // Planes that are not alive are not tested; their grinding sound is stopped
                    // instead.
                    if (game1.planes.player[j].state == Planes.PlaneState.alive)
                    {
                        // The top part is tested first, so a plane touching both parts is handled
                        // once per step, through the top.
                        if (top.rect.Intersects(game1.planes.player[j].rect))
                        {
                            // The sound is started only on the last step of the frame, so the play
                            // call runs once per frame rather than once per pixel.
                            if (i ==Blockers.controller.speed.X-1)
                            {

                                // Sounds exist for player indices 0–3; a plane with a higher index
                                // still takes damage but makes no sound.
                                if (j == 0)
                                {
                                    game1.sounds.block.grindingOne.playWhenNotPlaying(game1.music);

                                }
                                else if (j == 1)
                                {
                                    game1.sounds.block.grindingTwo.playWhenNotPlaying(game1.music);
                                }
                                else if (j == 2)
                                {
                                    game1.sounds.block.grindingThree.playWhenNotPlaying(game1.music);
                                }
                                else if (j == 3)
                                {
                                    game1.sounds.block.grindingFour.playWhenNotPlaying(game1.music);
                                }
                            }
                            game1.planes.spawnRandomBulletParticles(j, game1);
                            // Moves the plane with the blocker, so a plane caught in front is
                            // carried along for as long as it overlaps.
                            game1.planes.player[j].rect.X -= 1;
                            game1.planes.player[j].healthBar.health -= 1;
                            game1.setBigVibration(game1.playerIndex[j], 1f);
                        }
                        else if (bottom.rect.Intersects(game1.planes.player[j].rect))
                        {
                            if (i ==Blockers.controller.speed.X-1)
                            {

                                if (j == 0)
                                {
                                    game1.sounds.block.grindingOne.playWhenNotPlaying(game1.music);

                                }
                                else if (j == 1)
                                {
                                    game1.sounds.block.grindingTwo.playWhenNotPlaying(game1.music);
                                }
                                else if (j == 2)
                                {
                                    game1.sounds.block.grindingThree.playWhenNotPlaying(game1.music);
                                }
                                else if (j == 3)
                                {
                                    game1.sounds.block.grindingFour.playWhenNotPlaying(game1.music);
                                }
                            }
                            game1.planes.player[j].rect.X -= 1;
                            game1.planes.spawnRandomBulletParticles(j, game1);
                            game1.planes.player[j].healthBar.health -= 1;
                            game1.setBigVibration(game1.playerIndex[j], 1f);
                        }
                    }
                    else
                    {
                        if (j == 0)
                        {
                            game1.sounds.block.grindingOne.stop();

                        }
                        else if (j == 1)
                        {
                            game1.sounds.block.grindingTwo.stop();
                        }
                        else if (j == 2)
                        {
                            game1.sounds.block.grindingThree.stop();
                        }
                        else if (j == 3)
                        {
                            game1.sounds.block.grindingFour.stop();
                        }
                    }
                }
                // Once the top part has fully left the screen, every blocker sound stops and the
                // state becomes none; the remaining steps of this loop still run, and the switch
                // below then returns true.
                if (top.rect.Right <= 0)
                {
                    game1.sounds.block.moving.stop();
                    game1.sounds.block.grindingOne.stop();
                    game1.sounds.block.grindingTwo.stop();
                    game1.sounds.block.grindingThree.stop();
                    game1.sounds.block.grindingFour.stop();
                    Blockers.state = Blockers.State.none;
                    
                }
            }
            // Vertical motion also runs one pixel per step, speed.Y times per frame (4 with the
            // loaded constants).
            switch (Blockers.state)
            {
                case Blockers.State.down:
                      for (int i = 0; i < Blockers.controller.speed.Y; i++)
                {
                    top.rect.Y += 1;
                    bottom.rect.Y += 1;
                    for (int j = 0; j < game1.planes.numPlanes; j++)
                    {
                        if (game1.planes.player[j].state == Planes.PlaneState.alive)
                        {
                            // Only the top part is tested while descending. An overlapping plane
                            // is pushed 2 pixels down per 1-pixel step, so it moves ahead of the
                            // blocker, and it loses 1 health per step; unlike the horizontal pass,
                            // the sound call runs on every step and there is no vibration.
                            if (top.rect.Intersects(game1.planes.player[j].rect))
                            {
                                if (j == 0)
                                {
                                    game1.sounds.block.grindingOne.playWhenNotPlaying(game1.music);

                                }
                                else if (j == 1)
                                {
                                    game1.sounds.block.grindingTwo.playWhenNotPlaying(game1.music);
                                }
                                else if (j == 2)
                                {
                                    game1.sounds.block.grindingThree.playWhenNotPlaying(game1.music);
                                }
                                else if (j == 3)
                                {
                                    game1.sounds.block.grindingFour.playWhenNotPlaying(game1.music);
                                }
                                game1.planes.spawnRandomBulletParticles(j, game1);
                                game1.planes.player[j].rect.Y += 2;
                                game1.planes.player[j].healthBar.health -= 1;

                            }
                        }
                        else
                        {
                            if (j == 0)
                            {
                                game1.sounds.block.grindingOne.stop();

                            }
                            else if (j == 1)
                            {
                                game1.sounds.block.grindingTwo.stop();
                            }
                            else if (j == 2)
                            {
                                game1.sounds.block.grindingThree.stop();
                            }
                            else if (j == 3)
                            {
                                game1.sounds.block.grindingFour.stop();
                            }
                        }
                    }
                    // At the lower turn point the state flips to up. This break leaves only the
                    // for loop and the break after it leaves the switch, so at most speed.Y pixels
                    // move this frame.
                    if (bottom.rect.Y >= Blockers.controller.largeY)
                    {
                        Blockers.state = Blockers.State.up;
                        break;
                    }
                   
                }
                      break;
                case Blockers.State.up:
                for (int i = 0; i < Blockers.controller.speed.Y; i++)
                {
                    top.rect.Y -= 1;
                    bottom.rect.Y -= 1;

                    for (int j = 0; j < game1.planes.numPlanes; j++)
                    {
                        if (game1.planes.player[j].state == Planes.PlaneState.alive)
                        {
                            // Mirror of the down case: only the bottom part is tested, and planes
                            // are pushed 2 pixels up per step.
                            if (bottom.rect.Intersects(game1.planes.player[j].rect))
                            {
                                if (j == 0)
                                {
                                    game1.sounds.block.grindingOne.playWhenNotPlaying(game1.music);

                                }
                                else if (j == 1)
                                {
                                    game1.sounds.block.grindingTwo.playWhenNotPlaying(game1.music);
                                }
                                else if (j == 2)
                                {
                                    game1.sounds.block.grindingThree.playWhenNotPlaying(game1.music);
                                }
                                else if (j == 3)
                                {
                                    game1.sounds.block.grindingFour.playWhenNotPlaying(game1.music);
                                }
                                
                                game1.planes.spawnRandomBulletParticles(j, game1);
                                game1.planes.player[j].rect.Y -= 2;
                                game1.planes.player[j].healthBar.health -= 1;
                            }
                        }
                        else
                        {
                            if (j == 0)
                            {
                                game1.sounds.block.grindingOne.stop();

                            }
                            else if (j == 1)
                            {
                                game1.sounds.block.grindingTwo.stop();
                            }
                            else if (j == 2)
                            {
                                game1.sounds.block.grindingThree.stop();
                            }
                            else if (j == 3)
                            {
                                game1.sounds.block.grindingFour.stop();
                            }
                        }
                    }
                    // Upper turn point: once the top part's lower edge is at or above smallY, the
                    // motion reverses to down.
                    if (top.rect.Bottom <= Blockers.controller.smallY)
                    {
                        Blockers.state = Blockers.State.down;
                        break;
                    }
                    
                }

                      break;
                case Blockers.State.straight:
                // The straight state does not move vertically; the timer counts to its cap and
                // wraps to 0, and nothing here leaves this state, so the pair stays level until it
                // leaves the screen.
                if (Blockers.controller.straightTimer < Blockers.controller.straightTimerCap)
                {
                    Blockers.controller.straightTimer++;
                }
                else
                {
                    Blockers.controller.straightTimer = 0;
                }
                      break;
                // Reached when the pair left the screen during this frame's horizontal pass or was
                // already set to none.
                case Blockers.State.none:
                return true;
            }
            // A plane whose X is past both parts' right edges is behind the obstacle, so its
            // grinding sound is stopped.
            for (int i = 0; i < game1.planes.numPlanes; i++)
            {
                if (game1.planes.player[i].rect.X > bottom.rect.Right && game1.planes.player[i].rect.X > top.rect.Right)
                {
                    if (i == 0)
                    {
                        game1.sounds.block.grindingOne.stop();

                    }
                    else if (i == 1)
                    {
                        game1.sounds.block.grindingTwo.stop();
                    }
                    else if (i == 2)
                    {
                        game1.sounds.block.grindingThree.stop();
                    }
                    else if (i == 3)
                    {
                        game1.sounds.block.grindingFour.stop();
                    }
                }
            }
            return false;
        }
        public struct TopBlocker
        {
            public Texture2D texture;
            public Rectangle rect;
            /// <summary>
            /// Sizes the rectangle to the texture at the origin; spawn sets the real position.
            /// </summary>
            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>(@"Blockers\topBlocker");
                rect.X = 0;
                rect.Y = 0;
                rect.Width = texture.Width;
                rect.Height = texture.Height;
            }
        }
        public struct BottomBlocker
        {
            public Texture2D texture;
            public Rectangle rect;
            /// <summary>
            /// Same sizing as the top part; spawn places this part below the top by the gap.
            /// </summary>
            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>(@"Blockers\bottomBlocker");
                rect.X = 0;
                rect.Y = 0;
                rect.Width = texture.Width;
                rect.Height = texture.Height;
            }
        }
        /// <summary>
        /// Nothing is drawn in the none state, whether it came from set or from the pair leaving
        /// the screen.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            if(Blockers.state != State.none){
            spriteBatch.Draw(top.texture, top.rect, Color.White);
            spriteBatch.Draw(bottom.texture, bottom.rect, Color.White);
            
            }
        }

    }
}
