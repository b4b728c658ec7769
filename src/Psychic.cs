/*
 * Manages a fixed pool of 150 falling beam sprites that a game screen spawns, moves, collides and
 * draws. load must run first to build the pool, set frees every slot, and winnerWork or
 * specialWork each revive the first free slot at a chosen horizontal position. update moves each
 * live beam down one pixel at a time and tests it against enemies or bombs held by Game1,
 * depending on the general game state. A beam that stops being active stays alive while it plays
 * its remaining frames, then dies. draw renders only live beams, using the current frame from the
 * shared texture.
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
    public class Psychic
    {
        public Texture2D texture;

        public int damage;

        public bool automatic;
        public int autoTimer;
        public int autoTimerCap;

        public int numBeams;

        /// <summary>
        /// Slots are reused in place; a slot is free whenever alive is false.
        /// </summary>
        public Beam[] beam;

        /// <summary>
        /// Beam is a value type, so every change must go through beam[i] indexing; editing a local
        /// copy would leave the pool unchanged.
        /// </summary>
        public struct Beam
        {
            public int midX;
            public Rectangle rect;
            public Rectangle sourceRect;

            /// <summary>
            /// alive means the beam is drawn and updated; active means it is still falling and can
            /// hit things. A beam that hits something stays alive but inactive while advanceFrames
            /// plays its ending frames.
            /// </summary>
            public bool alive;
            public bool active;

            public int speed;

            public int frameTimer;
            public int frameTimerCap;

            public void set()
            {
                active = false;
                alive = false;
            }

            /// <summary>
            /// Restarts the beam at its first frame, above the top of the screen. rect copies
            /// sourceRect and is scaled by 1.55, so the 13 by 100 frame that load sets becomes 20
            /// by 155. rect.X puts the right edge on x, so spawn(400) gives rect.X 380. The Y and
            /// Height of sourceRect are left unchanged.
            /// </summary>
            public void spawn(int x)
            {
                midX = x;
                sourceRect.X = 0;
                sourceRect.Width = 13;
                alive = true;
                active = true;
                rect = sourceRect;
                rect.Width = (int)(rect.Width * 1.55f);
                rect.Height = (int)(rect.Height * 1.55f);
                rect.Y = -50;
                rect.X = midX - rect.Width;
            }

            /// <summary>
            /// Steps through three frames laid side by side in the texture at X 0, 13 and 92.
            /// frameTimer counts up to frameTimerCap, and the frame changes on the call after it
            /// reaches the cap, so a cap of 4 makes each frame last five calls. Each new width is
            /// scaled by 1.55 (79 gives 122, 49 gives 75) and the right edge stays at midX. The
            /// second frame also drops 30 pixels, and the call after the last frame clears alive.
            /// </summary>
            public void advanceFrames()
            {
                if (frameTimer >= frameTimerCap)
                {
                    frameTimer = 0;

                    if (sourceRect.X == 0)
                    {
                        sourceRect.X = 13;
                        sourceRect.Width = 79;
                        rect.Width = (int)(sourceRect.Width * 1.55f);
                        rect.X = midX - rect.Width;
                        rect.Y += 30;
                    }
                    else if (sourceRect.X == 13)
                    {
                        sourceRect.X = 92;
                        sourceRect.Width = 49;
                        rect.Width = (int)(sourceRect.Width * 1.55f);
                        rect.X = midX - rect.Width;
                    }
                    else
                    {
                        alive = false;
                    }
                }
                else
                {
                    frameTimer++;
                }
            }
        }

        /// <summary>
        /// Must run before set, update or draw, since it allocates the pool. Every beam gets the 13
        /// by 100 first frame, a frame cap of 4 and a speed of 30 steps per update.
        /// </summary>
        public void load(ContentManager content)
        {
            autoTimerCap = 60;
            texture = content.Load<Texture2D>("Beam\\purpleBeam");
            damage = 12;
            numBeams = 150;
            beam = new Beam[numBeams];
            for (int i = 0; i < numBeams; i++)
            {
                beam[i] = new Beam();
                beam[i].midX = 0;
                beam[i].sourceRect = new Rectangle(0, 0, 13, 100);
                beam[i].frameTimer = 0;
                beam[i].frameTimerCap = 4;
                beam[i].speed = 30;
            }
        }

        /// <summary>
        /// Frees and deactivates every slot; beam must already exist from load.
        /// </summary>
        public void set()
        {
            autoTimer = 0;
            automatic = false;
            for (int i = 0; i < numBeams; i++)
            {
                beam[i].set();
            }
        }

        public void touch(Game1 game1)
        {
            if (automatic)
            {
            }
        }

        /// <summary>
        /// Moves each live beam down speed pixels per call, one pixel per step. With a speed of 30
        /// the hit tests run 30 times per call, so a target thinner than 30 pixels is not jumped
        /// over. The step loop breaks as soon as the beam goes inactive.
        /// </summary>
        public void update(Game1 game1)
        {
            for (int i = 0; i < numBeams; i++)
            {
                if (beam[i].alive)
                {
                    for (int j = 0; j < beam[i].speed; j++)
                    {
                        if (beam[i].active)
                        {
                            beam[i].rect.Y += 1;
                            // Enemy hits count in both kinetic modes and in the tutorial. Every
                            // hit adds 120 to both the single and the multiplayer kinetic score.
                            if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic
                                || game1.gameState.generalState == GameState.GeneralState.multiKinetic
                                || game1.gameState.generalState == GameState.GeneralState.tutorial)
                            {
                                //Enemies
                                for (int k = 0; k < game1.enemy.numEnemies; k++)
                                {
                                    if (game1.enemy.enemies[k].alive == true
                                        && game1.enemy.enemies[k].state != Enemy.State.particles)
                                    {
                                        // The break after a hit means one step damages at most one
                                        // enemy.
                                        if (beam[i].rect.Intersects(game1.enemy.enemies[k].rect))
                                        {
                                            game1.setBigVibration(game1.playerIndex[0], 0.5f);
                                            game1.enemy.enemies[k].healthbar.health -= damage;
                                            beam[i].active = false;
                                            game1.singleKinetic.currentScore += 120;
                                            game1.multiPlayerKinetic.currentScore += 120;
                                            game1.numbers.p_120.spawnOne(game1.enemy.enemies[k].rect.X, game1.enemy.enemies[k].rect.Y);
                                            break;
                                        }
                                    }
                                }
                                // Only falling bombs can be hit here. This loop has no break, so
                                // one step can explode several overlapping bombs, and it still
                                // runs after an enemy hit in the same step.
                                if (game1.gameState.generalState == GameState.GeneralState.multiKinetic)
                                {
                                    //Bombs
                                    for (int k = 0; k < game1.bombs.numBombs; k++)
                                    {
                                        if (game1.bombs.bomb[k].bombState == Bombs.BombState.falling)
                                        {
                                            if (beam[i].rect.Intersects(game1.bombs.bomb[k].rect))
                                            {
                                                beam[i].active = false;
                                                game1.multiPlayerKinetic.currentScore += 120;
                                                game1.numbers.p_120.spawnOne(game1.bombs.bomb[k].rect.X, game1.bombs.bomb[k].rect.Y);
                                                game1.bombs.bomb[k].startExplosion();
                                            }
                                        }
                                    }
                                }
                            }
                            if (game1.gameState.generalState == GameState.GeneralState.singlePlayerJump)
                            {
                                //Bombs
                                for (int k = 0; k < game1.bombs.numBombs; k++)
                                {
                                    if (game1.bombs.bomb[k].alive == true)
                                    {
                                        // In the jump mode, only bombs whose top is at Y 72 or
                                        // lower down the screen can be hit.
                                        if (game1.bombs.bomb[k].rect.Y >= 72)
                                        {
                                            if (beam[i].rect.Intersects(game1.bombs.bomb[k].rect))
                                            {
                                                game1.bombs.bomb[k].startExplosion();
                                                game1.singleJump.currentScore += 120;
                                                game1.numbers.p_120.spawnOne(game1.bombs.bomb[k].rect.X, game1.bombs.bomb[k].rect.Y);
                                                beam[i].active = false;
                                                game1.setBigVibration(game1.playerIndex[0], 0.5f);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // Past the bottom at 720 the slot is freed while active stays true, so
                            // advanceFrames is not run for it.
                            if (beam[i].rect.Y > 720)
                            {
                                beam[i].alive = false;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                // Runs in the same call as a hit, so the frame sequence starts at once. It also
                // runs for free inactive slots, but spawn resets the frame before a slot is
                // reused.
                if (!beam[i].active)
                {
                    beam[i].advanceFrames();
                }
            }
        }

        /// <summary>
        /// The generator is shared by all instances; randomInt keeps the last X picked by
        /// winnerWork or specialWork.
        /// </summary>
        static Random random = new Random();
        int randomInt;

        /// <summary>
        /// Revives only the first free slot, at a random X from 0 to 1279 (Random.Next excludes its
        /// upper bound), which becomes the beam's right edge. If all 150 slots are alive, nothing
        /// spawns. The result is 0 either way.
        /// </summary>
        public int winnerWork()
        {
            for (int i = 0; i < numBeams; i++)
            {
                if (!beam[i].alive)
                {
                    randomInt = random.Next(0, 1280);
                    beam[i].spawn(randomInt);
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Aims one new beam at the first enemy that is alive, not in the particles state, and on
        /// screen: Y above 0, X above 0 and Right below 1280. X is picked 80 pixels in from each
        /// side, so an enemy spanning 300 to 500 gives 380 to 419. Each target must be at least 160
        /// pixels wide, or the lower bound passes the upper one and Random.Next throws. With no
        /// such enemy, the beam drops at a random X from 0 to 1239.
        /// </summary>
        public int specialWork(Game1 game1)
        {
            for (int i = 0; i < numBeams; i++)
            {
                if (!beam[i].alive)
                {
                    for (int j = 0; j < game1.enemy.numEnemies; j++)
                    {
                        if (game1.enemy.enemies[j].alive == true
                            && game1.enemy.enemies[j].state != Enemy.State.particles)
                        {
                            if (game1.enemy.enemies[j].rect.Y > 0
                                && game1.enemy.enemies[j].rect.X > 0
                                && game1.enemy.enemies[j].rect.Right < 1280)
                            {
                                randomInt = random.Next(game1.enemy.enemies[j].rect.X + 80, game1.enemy.enemies[j].rect.Right - 80);
                                beam[i].spawn(randomInt);
                                return 0;
                            }
                        }
                    }
                    randomInt = random.Next(0, 1240);
                    beam[i].spawn(randomInt);
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Inactive beams that are still alive are drawn too, so their ending frames show.
        /// sourceRect picks the frame and rect scales it onto the screen.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < numBeams; i++)
            {
                if (beam[i].alive)
                {
                    spriteBatch.Draw(texture, beam[i].rect, beam[i].sourceRect, Color.White);
                }
            }
        }
    }
}
