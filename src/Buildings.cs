/*
 * Keeps a fixed ring of five scrolling platforms, each with its own gas particle trail, and draws
 * them. After load and set, spawn places each dead platform to the right of its predecessor, using
 * the jump figures in calcJump and the kube's speed. move then shifts every live platform left one
 * pixel at a time, checking kube collisions, and advances its gas. Platforms whose right edge has
 * passed x = 0 are marked dead by spawn and placed again later, so the same five slots are reused
 * for the whole run.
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
    public class Buildings
    {
        /// <summary>
        /// Particle pool for a platform's exhaust, held as parallel arrays indexed by particle
        /// slot; load must run before any other member, because it creates every array.
        /// </summary>
        public struct Gas
        {
            public Rectangle[] rect;
            public Color color;
            public bool[] alive;
            public Vector2[] velocity;
            /// <summary>
            /// Per-particle opacity from 255 down to 0; update ends a particle only when this
            /// reaches 0.
            /// </summary>
            public float[] alpha;
            public int minSpeed;
            public int maxSpeed;

            public int[] life;
            public int minLife;
            public int maxLife;

            /// <summary>
            /// How much alpha each particle loses per update call.
            /// </summary>
            public int fade;
            public int numGases;

            /// <summary>
            /// Sizes all arrays to numGases (50) and starts every particle dead, 30 by 30 pixels
            /// and fully opaque, with zero velocity.
            /// </summary>
            public void load(ContentManager content)
            {                
                numGases = 50;

                minLife = 20;
                maxLife = 35;

                minSpeed = 1;
                maxSpeed = 4;
                fade = 7;

                rect = new Rectangle[numGases];
                velocity = new Vector2[numGases];
                alive = new bool[numGases];
                life = new int[numGases];
                alpha = new float[numGases];
                color = Color.White;
                 
                for (int i = 0; i < numGases; i++)
                {
                    rect[i] = new Rectangle(0, 0, 30, 30);

                    velocity[i] = Vector2.Zero;
                    alive[i] = false;
                    alpha[i] = 255;
                }
            }

            /// <summary>
            /// Only clears the alive flags; position, velocity and alpha are set again when spawn
            /// reuses a slot.
            /// </summary>
            public void set()
            {
                for (int i = 0; i < numGases; i++)
                {
                    alive[i] = false;
                }
            }      

            /// <summary>
            /// Revives slot i if it is dead and reports whether it did; a live slot is left
            /// untouched and false is returned.
            /// </summary>
            public bool spawn(int i, Rectangle shipRect)
            {
                if (!alive[i])
                {
                    // Random.Next excludes its upper bound, so life is 20 to 34 and each velocity
                    // component is 1 to 3.
                    life[i] = random.Next(minLife, maxLife);

                    velocity[i].X = random.Next(minSpeed, maxSpeed);
                    velocity[i].Y = random.Next(minSpeed, maxSpeed);

                    alpha[i] = 255;
                    alive[i] = true;

                    // Emits from a fixed point relative to the rectangle passed in: 60 pixels
                    // right of its left edge and 20 pixels above its bottom.
                    rect[i].X = shipRect.X + 60;
                    rect[i].Y = shipRect.Bottom - 20;

                    return true;
                }

                return false;
            }

            /// <summary>
            /// Called once per frame for a live platform, after the platform has moved; shipRect is
            /// the platform's current rectangle.
            /// </summary>
            public void update(Rectangle shipRect)
            {
                for (int i = 0; i < numGases; i++)
                {
                    // The break means each call revives at most one particle, the lowest dead
                    // slot. Alpha falls 7 per call from 255 (3 is left after 36 calls), so a
                    // particle dies on its 37th call and about 37 of the 50 slots are ever alive
                    // at once.
                    if (spawn(i, shipRect))
                        break;
                }

                for (int i = 0; i < numGases; i++)
                {
                    if (alive[i])
                    {
                        // Both velocity components are positive, so particles drift right and down
                        // on screen.
                        rect[i].X += (int)velocity[i].X;
                        rect[i].Y += (int)velocity[i].Y;

                        // Lowers alpha one step at a time, fade times, so the particle dies the
                        // moment alpha hits 0 within this call instead of going negative.
                        for (int j = 0; j < fade; j++)
                        {
                            if (alpha[i] > 0)
                            {
                                alpha[i]--;
                            }
                            else
                            {
                                alive[i] = false;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One generator shared by every Gas and by platform placement, so they do not create
        /// generators seeded alike.
        /// </summary>
        static Random random = new Random();

        public Texture2D gasTexture;

        /// <summary>
        /// Working values for placing the next platform: topCalc and bottomCalc are Y limits, and
        /// each Low/High pair is the range that randomX is drawn from.
        /// </summary>
        public struct CalcJump
        {
            public int y;
            public int topCalc;
            public int bottomCalc;
            public int randomX;


            /// <summary>
            /// Subtracted from the new platform's Y, so a negative value moves the platform down
            /// the screen by that many pixels.
            /// </summary>
            public int forgivenessHeight;
            /// <summary>
            /// Added to the gap after the previous platform's right edge; a negative value pulls
            /// the next platform closer.
            /// </summary>
            public int extraWidth;
            public int midDecisionLow;
            public int midDecisionHigh;
            public int topDecisionLow;
            public int topDecisionHigh;
            public int lowDecisionLow;
            public int lowDecisionHigh;
        }

        /// <summary>
        /// Rebuilt by set for each run, because its ranges depend on the game mode and the kube's
        /// speed.
        /// </summary>
        public CalcJump calcJump;

        public struct PlatForm
        {
            public Texture2D texture;
            public Rectangle rect;
            public Rectangle oldRect;

            /// <summary>
            /// Gas is a struct stored inside the array element, so calls on platforms[i].gas change
            /// the stored particles; copying the platform into a local first would lose those
            /// changes.
            /// </summary>
            public Gas gas;

            public bool alive;
        }

        public PlatForm[] platforms;
        public int numPlatforms;

        /// <summary>
        /// Loads textures and creates the five platforms and their gas pools. Their positions here
        /// are placeholders that set overwrites.
        /// </summary>
        public void load(ContentManager content)
        {
            gasTexture = content.Load<Texture2D>("gas2");

            calcJump = new CalcJump();
            
            calcJump.forgivenessHeight = -14;
            calcJump.extraWidth = -70;

            numPlatforms = 5;
            platforms = new PlatForm[numPlatforms];

            for (int i = 0; i < numPlatforms; i++)
            {
                platforms[i] = new PlatForm();
                platforms[i].gas = new Gas();
                platforms[i].gas.load(content);

                // Platform textures follow a fixed order by slot, with slots 0 and 2 sharing the
                // same image.
                if (i == 0)
                {
                    platforms[i].texture = content.Load<Texture2D>("Platform\\yellow_1200 copy");
                }
                else if (i == 1)
                {
                    platforms[i].texture = content.Load<Texture2D>("Platform\\orange_600 copy");
                }
                else if (i == 2)
                {
                    platforms[i].texture = content.Load<Texture2D>("Platform\\yellow_1200 copy");
                }
                else if (i == 3)
                {
                    platforms[i].texture = content.Load<Texture2D>("Platform\\red_1000 copy");
                }
                else if (i == 4)
                {
                    platforms[i].texture = content.Load<Texture2D>("Platform\\purple_800 copy");
                }

                // Each platform is drawn at 85% of its texture's size, and that scaled rectangle
                // is also what collisions use.
                platforms[i].rect = new Rectangle(200, 200, (int)(platforms[i].texture.Width * .85f), (int)(platforms[i].texture.Height * .85f));
                platforms[i].oldRect = platforms[i].oldRect;
                platforms[i].alive = false;
            }
        }

        private bool checkBack = false;

        /// <summary>
        /// Starts a run: kills every platform and its gas, puts platform 0 at (600, 400), then
        /// fills calcJump for the current mode. Must follow load and come before spawn.
        /// </summary>
        public void set(Game1 game1)
        {
            calcJump.extraWidth = -70;
            // Replaces the -14 set in load, so platforms are placed 40 pixels lower than the raw
            // formula gives.
            calcJump.forgivenessHeight = -40;

            for (int i = 0; i < numPlatforms; i++)
            {
                platforms[i].alive = false;
                platforms[i].gas.set();
            }

            platforms[0].alive = true;
            platforms[0].rect.Y = 400;
            platforms[0].rect.X = 600;
            platforms[0].oldRect = platforms[0].rect;
            if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic ||
                game1.gameState.generalState == GameState.GeneralState.tutorial)
            {
                // Ranges scale with kube speed; at speed 10, 10 * 1.29 = 12.9 truncates to 12, so
                // the mid range draws 0 to 11.
                calcJump.midDecisionHigh = (int)(game1.kube.speed * 1.29f);
                calcJump.midDecisionLow = 0;

                calcJump.lowDecisionHigh = game1.kube.speed;
                calcJump.lowDecisionLow = 0;

                calcJump.topDecisionHigh = (int)(game1.kube.speed * 1.29f);
                calcJump.topDecisionLow = game1.kube.speed;
                
                // Platforms whose Y is at or above this line (smaller Y) make the next one take
                // the top range. The other kinetic modes add 350 instead of 250, so this zone is
                // larger there.
                calcJump.topCalc = platforms[0].rect.Height + 250 + game1.kube.rect.Height;
                // Platforms at or below this Y take the low range; with a 40-pixel-high platform
                // this is 650 - 190 = 460.
                calcJump.bottomCalc = 650 - (platforms[0].rect.Height + 150);
            }
            else if (game1.gameState.generalState == GameState.GeneralState.singlePlayerJump ||
                     game1.gameState.generalState == GameState.GeneralState.multiKinetic)
            {
                calcJump.midDecisionHigh = (int)(game1.kube.speed * 1.29f);
                calcJump.lowDecisionLow = game1.kube.speed;

                calcJump.lowDecisionHigh = game1.kube.speed;
                calcJump.lowDecisionLow = 0;

                calcJump.topDecisionHigh = (int)(game1.kube.speed * 1.29f);
                calcJump.topDecisionLow = game1.kube.speed;

                calcJump.topCalc = platforms[0].rect.Height + 350 + game1.kube.rect.Height;
                calcJump.bottomCalc = 650 - (platforms[0].rect.Height + 150);
            }
        }

        /// <summary>
        /// Walks the five slots in order, placing dead platforms after the previous slot and
        /// killing those fully off the left edge. The slot before 0 is slot 4, so the chain wraps.
        /// </summary>
        public void spawn(Game1 game1)
        {
            for (int i = 0; i < numPlatforms; i++)
            {
                // Set when a non-last platform dies below; undoing the loop increment here
                // revisits that same slot at once, so it is placed again in the same call.
                if (checkBack)
                {
                    checkBack = false;
                    i--;
                }

                if (!platforms[i].alive)
                {
                    if (i != 0)
                    {
                        // Previous platform is in the middle band: any randomX from the mid range.
                        if (platforms[i - 1].rect.Y > calcJump.topCalc &&
                            platforms[i - 1].rect.Y < calcJump.bottomCalc)
                        {
                            calcJump.randomX = random.Next(calcJump.midDecisionLow, calcJump.midDecisionHigh);
                            // Y = prevY + r² - speed² - forgiveness and X = prevRight + extraWidth
                            // + speed² + r*speed. At speed 10, r 5 and the set values, Y = prevY +
                            // 25 - 100 + 40 = prevY - 35 and X = prevRight - 70 + 100 + 50 =
                            // prevRight + 80.
                            platforms[i].rect.Y = platforms[i - 1].rect.Y + calcJump.randomX * calcJump.randomX -
                                                    game1.kube.speed * game1.kube.speed - calcJump.forgivenessHeight;
                            platforms[i].rect.X = calcJump.extraWidth + platforms[i - 1].rect.Right +
                                                    game1.kube.speed * game1.kube.speed + calcJump.randomX * game1.kube.speed;

                            platforms[i].alive = true;
                        }
                        else
                        {
                            // Previous platform is high: r is at least speed, so r² - speed² is
                            // never negative and the next platform sits at or below it.
                            if (platforms[i - 1].rect.Y <= calcJump.topCalc)
                            {
                                calcJump.randomX = random.Next(calcJump.topDecisionLow, calcJump.topDecisionHigh);
                                platforms[i].rect.Y = platforms[i - 1].rect.Y + calcJump.randomX * calcJump.randomX -
                                                        game1.kube.speed * game1.kube.speed - calcJump.forgivenessHeight;
                                platforms[i].rect.X = calcJump.extraWidth + platforms[i - 1].rect.Right +
                                                        game1.kube.speed * game1.kube.speed + calcJump.randomX * game1.kube.speed;

                                platforms[i].alive = true;
                            }
                            else
                            {
                                // Previous platform is low: r is below speed, so r² - speed² is
                                // negative and the next platform tends to sit higher.
                                if (platforms[i - 1].rect.Y >= calcJump.bottomCalc)
                                {
                                    calcJump.randomX = random.Next(calcJump.lowDecisionLow, calcJump.lowDecisionHigh);
                                    platforms[i].rect.Y = platforms[i - 1].rect.Y + calcJump.randomX * calcJump.randomX -
                                                            game1.kube.speed * game1.kube.speed - calcJump.forgivenessHeight;
                                    platforms[i].rect.X = calcJump.extraWidth + platforms[i - 1].rect.Right +
                                                            game1.kube.speed * game1.kube.speed + calcJump.randomX * game1.kube.speed;

                                    platforms[i].alive = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Slot 0 is placed after the last slot, using the same three bands as
                        // above.
                        if (i == 0)
                        {
                            if (platforms[numPlatforms - 1].rect.Y > calcJump.topCalc &&
                                platforms[numPlatforms - 1].rect.Y < calcJump.bottomCalc)
                            {
                                calcJump.randomX = random.Next(calcJump.midDecisionLow, calcJump.midDecisionHigh);
                                platforms[i].rect.Y = platforms[numPlatforms - 1].rect.Y + calcJump.randomX * calcJump.randomX -
                                                        game1.kube.speed * game1.kube.speed - calcJump.forgivenessHeight;
                                platforms[i].rect.X = calcJump.extraWidth + platforms[numPlatforms - 1].rect.Right +
                                                        game1.kube.speed * game1.kube.speed + calcJump.randomX * game1.kube.speed;

                                platforms[i].alive = true;
                            }
                            else
                            {
                                if (platforms[numPlatforms - 1].rect.Y <= calcJump.topCalc)
                                {
                                    calcJump.randomX = random.Next(calcJump.topDecisionLow, calcJump.topDecisionHigh);
                                    platforms[i].rect.Y = platforms[numPlatforms - 1].rect.Y + calcJump.randomX * calcJump.randomX -
                                                            game1.kube.speed * game1.kube.speed - calcJump.forgivenessHeight;
                                    platforms[i].rect.X = calcJump.extraWidth + platforms[numPlatforms - 1].rect.Right +
                                                            game1.kube.speed * game1.kube.speed + calcJump.randomX * game1.kube.speed;

                                    platforms[i].alive = true;
                                }
                                else
                                {
                                    if (platforms[numPlatforms - 1].rect.Y >= calcJump.bottomCalc)
                                    {
                                        calcJump.randomX = random.Next(calcJump.lowDecisionLow, calcJump.lowDecisionHigh);
                                        platforms[i].rect.Y = platforms[numPlatforms - 1].rect.Y + calcJump.randomX * calcJump.randomX -
                                                                game1.kube.speed * game1.kube.speed - calcJump.forgivenessHeight;
                                        platforms[i].rect.X = calcJump.extraWidth + platforms[numPlatforms - 1].rect.Right +
                                                                game1.kube.speed * game1.kube.speed + calcJump.randomX * game1.kube.speed;

                                        platforms[i].alive = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A live platform counts as gone once its right edge is at or left of x = 0.
                    if (i < numPlatforms - 1)
                    {
                        if (platforms[i].rect.Right <= 0)
                        {
                            platforms[i].alive = false;
                            checkBack = true;
                        }
                    }
                    else
                    {
                        if (platforms[i].rect.Right <= 0)
                        {
                            platforms[i].alive = false;
                            // The last slot has no later iteration to use checkBack, so it steps i
                            // back directly and is placed again on the next pass.
                            i--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls each live platform left by kube.speed pixels, one pixel per step, so a contact
        /// is caught on the exact step it begins. Returns true as soon as the main kube runs into a
        /// platform, skipping the remaining platforms and gas updates for that call.
        /// </summary>
        public bool move(Game1 game1)
        {
            for (int i = 0; i < numPlatforms; i++)
            {
                for (int j = 0; j < game1.kube.speed; j++)
                {
                    if (platforms[i].alive)
                    {
                        platforms[i].oldRect = platforms[i].rect;
                        platforms[i].rect.X -= 1;

                        // Only a new overlap counts, meaning touching now but not one pixel
                        // earlier; a kube already resting on the platform does not trigger it.
                        if (platforms[i].rect.Intersects(game1.kube.rect) &&
                            !platforms[i].oldRect.Intersects(game1.kube.rect))
                        {
                            game1.kube.speed = 0;
                            game1.kube.healthBar.health = 0;

                            return true;
                        }

                        // The purple kube's hit zeroes its own health but also the main kube's
                        // speed. The inner loop re-reads kube.speed, so no platform moves further
                        // this call.
                        if (game1.gameState.generalState == GameState.GeneralState.multiKinetic)
                        {
                            if (platforms[i].rect.Intersects(game1.purpleKube.rect) &&
                                !platforms[i].oldRect.Intersects(game1.purpleKube.rect))
                            {
                                game1.kube.speed = 0;
                                game1.purpleKube.healthBar.health = 0;
                            }
                        }

                        if (game1.kube.state == KineticKube.State.onFloor)
                        {
                            // Overlap just ended while the kube stood on the floor: the platform
                            // has slid out from under it, so it starts falling.
                            if (!platforms[i].rect.Intersects(game1.kube.rect) &&
                                platforms[i].oldRect.Intersects(game1.kube.rect))
                            {
                                game1.kube.liftOff(game1, 0);
                            }
                        }

                        if (game1.gameState.generalState == GameState.GeneralState.multiKinetic)
                        {
                            if (game1.purpleKube.state == PurpleKube.State.onFloor)
                            {
                                if (!platforms[i].rect.Intersects(game1.purpleKube.rect) &&
                                    platforms[i].oldRect.Intersects(game1.purpleKube.rect))
                                {
                                    game1.purpleKube.liftOff(game1, 0);
                                }
                            }
                        }
                    }
                }

                // Gas is advanced once per frame, after all of this platform's steps, so it emits
                // from the platform's final position.
                if (platforms[i].alive)
                {
                    platforms[i].gas.update(platforms[i].rect);
                }
            }

            return false;
        }

        /// <summary>
        /// Draws each live platform and then its live particles, so gas appears on top of its
        /// platform.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < numPlatforms; i++)
            {
                if (platforms[i].alive)
                {
                    spriteBatch.Draw(platforms[i].texture, platforms[i].rect, Color.White);

                    for (int j = 0; j < platforms[i].gas.numGases; j++)
                    {
                        if (platforms[i].gas.alive[j])
                        {
                            // Scaling the colour by alpha/255 fades each particle; 255 is opaque
                            // white and 0 is invisible.
                            spriteBatch.Draw(gasTexture, platforms[i].gas.rect[j], platforms[i].gas.color * (platforms[i].gas.alpha[j] / 255f));
                        }
                    }
                }
            }
        }
    }
}
