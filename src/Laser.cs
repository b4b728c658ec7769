/*
 * Drives one beam hazard that drops near the kube, grows wide, holds, retracts, then waits and
 * repeats. update is a per-frame state machine: spawning waits and picks a position and type,
 * falling grows the height, widening grows the width while shifting colour toward the type's
 * colour, damaging holds for a set time, and shortening and lifting undo the growth. During
 * widening, damaging and shortening, touching the kube applies the type's effect: red costs health
 * and green restores it. load fills every tuning value and must run before set or update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace Kinetic_Kube_S_Xbox
{
    public class Laser
    {
        public enum LaserType { red, purple, green };
        public enum State { spawning, spawned, falling, widening, damaging, shortening, lifting };
        #region random
        /// <summary>
        /// Static, so every Laser shares one generator for positions, types and wait lengths.
        /// </summary>
        static Random random = new Random();
        #endregion
        #region fields
        /// <summary>
        /// alpha pulses between minAlpha and maxAlpha through fade(); on means it is currently
        /// decreasing.
        /// </summary>
        public struct AlphaStruct
        {
            public float alpha;
            public bool on;
            public int maxAlpha, minAlpha, fadeInt;
        }
        public struct Dimensions
        {
            public int maxWidth, minWidth;
        }
        /// <summary>
        /// fallSpeed is pixels of height per frame while falling or lifting, widenSpeed is width
        /// steps per frame, timer counts frames in the damaging state up to timerCap, and
        /// colorChanger is how many units each colour channel may move per frame.
        /// </summary>
        public struct Stats
        {
            public int fallSpeed, widenSpeed, timer, timerCap, colorChanger;
        }
        public struct RedLaser
        {
            public Color color;
            public float damagePerFrame;
        }
        public struct PurpleLaser
        {
            public Color color;
            public int pointsPerFrame;
        }
        public struct GreenLaser
        {
            public Color color;
            public int pointsPerFrame, healthPerFrame;
        }
        /// <summary>
        /// spawnTimer counts frames up to spawnCap before a beam appears; minSpawn and maxSpawn
        /// bound the random cap chosen after each cycle, and leftOfKube and rightOfKube shape the
        /// random offset from the kube's centre.
        /// </summary>
        public struct SpawnStruct
        {
            public int spawnTimer, spawnCap, minSpawn, maxSpawn, leftOfKube, rightOfKube;
        }
        public Texture2D whiteTexture;
        public Rectangle laserRect;
        public Color color, baseColor;
        /// <summary>
        /// Fractional red damage carried between frames; set() clears it.
        /// </summary>
        public float damage;
        int randomHolder;
        /// <summary>
        /// While true the damaging state never times out, so a beam set up for the how-to screen
        /// stays on until set() is called.
        /// </summary>
        public bool locked = false;
        #endregion
        #region structs
        public AlphaStruct alphaStruct;
        public Dimensions dimensions;
        public Stats stats;
        public RedLaser redLaser;
        public PurpleLaser purpleLaser;
        public GreenLaser greenLaser;
        public SpawnStruct spawn;
        public State state;
        public LaserType laserType;
        #endregion
        #region methods
        #region Load
        public void load(ContentManager content)
        {
            // Starting at 255, above maxAlpha, the first fade calls pull alpha down from full at 4
            // per frame until it reaches 150, then it climbs back to 220, and so on.
            alphaStruct.alpha = 255;
            alphaStruct.on = true;
            alphaStruct.maxAlpha = 220;
            alphaStruct.minAlpha = 150;
            alphaStruct.fadeInt = 4;
            dimensions = new Dimensions();
            dimensions.maxWidth = 370;
            dimensions.minWidth = 5;
            stats = new Stats();
            stats.fallSpeed = 7;
            stats.timer = 0;
            stats.timerCap = 90;
            stats.widenSpeed = 2;
            stats.colorChanger = 15;
            spawn = new SpawnStruct();
            spawn.minSpawn = 120;
            spawn.maxSpawn = 280;
            spawn.spawnCap = 200;
            spawn.spawnTimer = 0;
            spawn.leftOfKube = 70;
            spawn.rightOfKube = 120;
            redLaser = new RedLaser();
            redLaser.color = Color.Red;
            redLaser.damagePerFrame = .5f;
            purpleLaser = new PurpleLaser();
            purpleLaser.color = Color.Purple;
            purpleLaser.pointsPerFrame = 20;
            greenLaser = new GreenLaser();
            greenLaser.color = Color.Green;
            greenLaser.healthPerFrame = 1;
            greenLaser.pointsPerFrame = 20;

            whiteTexture = content.Load<Texture2D>("whitebox");
            // Starts as a 5-pixel-wide beam of zero height; X is chosen only when a beam spawns.
            laserRect = new Rectangle(0, 0, dimensions.minWidth, 0);
            baseColor = Color.Orange;
            color = baseColor;
        }
        #endregion

        #region setHow
        /// <summary>
        /// The three how-to setups skip the animation: full width and height, the type's final
        /// colour at once, and locked so damaging lasts indefinitely. They differ only in type,
        /// colour and X (300 for red, 200 for the others).
        /// </summary>
        public void setHowToLaser()
        {
            laserType = LaserType.red;
            state = State.damaging;
            color = Color.Red;
            laserRect.Width = dimensions.maxWidth;
            laserRect.Y = 0;
            laserRect.Height = 1280;
            laserRect.X = 300;
            locked = true;
        }
        public void setHowToPurple()
        {
            laserType = LaserType.purple;
            state = State.damaging;
            color = Color.Purple;
            laserRect.Width = dimensions.maxWidth;
            laserRect.Y = 0;
            laserRect.Height = 1280;
            laserRect.X = 200;
            locked = true;
        }
        public void setHowToHealth()
        {
            laserType = LaserType.green;
            state = State.damaging;
            color = Color.Green;
            laserRect.Width = dimensions.maxWidth;
            laserRect.Y = 0;
            laserRect.Height = 1280;
            laserRect.X = 200;
            locked = true;
        }
        #endregion

        #region set
        public void set()
        {
            // Starting the timer at -120 with a cap of 100 makes the first beam after set() wait
            // 220 frames; later waits start from 0 with a random cap.
            spawn.spawnTimer = -120;
            locked = false;
            damage = 0;
            state = State.spawning;
            spawn.spawnCap = 100;
            color = baseColor;
            laserRect.Height = 0;
            laserRect.Width = dimensions.minWidth;
            laserRect.Y = 0;
        }
        #endregion

        #region update
        public void update(KineticKube kube, Music music, Game1 game1)
        {
            // Each call advances the animation by one frame; only the rect, colour, alpha and
            // timers change here, nothing is drawn.
            switch (state)
            {
                #region spawning
                case State.spawning:
                    if (spawn.spawnTimer < spawn.spawnCap)
                    {
                        // Alpha is held at full while waiting, so each new beam begins its pulse
                        // from 255.
                        alphaStruct.alpha = 255;
                        spawn.spawnTimer++;
                        if (spawn.spawnTimer >= spawn.spawnCap)
                        {
                            spawn.spawnTimer = 0;
                            state = State.spawned;
                            // X is the kube's centre minus 70, plus a roll of 1 to 119, minus half
                            // the current width (5 / 2 = 2). With a kube at X 400 and width 60 and
                            // a roll of 50: 430 - 70 + 50 - 2 = 408.
                            laserRect.X = kube.rect.X + kube.rect.Width / 2 - spawn.leftOfKube + random.Next(1, spawn.rightOfKube) - laserRect.Width / 2;
                            // The lower bound 185 is half of maxWidth: widening moves X left by
                            // 183 in total, so a beam starting at 185 ends with its left edge at
                            // 2. The upper bound 700 leaves the widened beam spanning 517 to 888.
                            if (laserRect.X < dimensions.maxWidth / 2)
                                //lowest left
                                laserRect.X = dimensions.maxWidth / 2;
                            else if (laserRect.X > 700)
                                laserRect.X = 700;

                            // Roll 1 to 20: 1 to 8 is red (40%), 9 to 14 purple (30%), 15 to 20
                            // green (30%). color returns to orange so changeColor ramps from it.
                            randomHolder = random.Next(1, 21);
                            {
                                color = baseColor;
                                if (randomHolder <= 8)
                                    laserType = LaserType.red;
                                else if (randomHolder <= 14)
                                    laserType = LaserType.purple;
                                else if (randomHolder <= 20)
                                    laserType = LaserType.green;
                                else
                                    laserType = LaserType.green;
                            }
                        }
                    }
                    break;
                #endregion
                #region spawned
                case State.spawned:
                    // Lasts exactly one frame before falling begins.
                    state = State.falling;
                    break;
                #endregion
                #region falling
                case State.falling:
                    // Height grows 7 per frame; 183 frames take it from 0 to 1281, and the next
                    // frame switches to widening. No kube effects apply while falling.
                    if (laserRect.Height < 1280)
                        laserRect.Height += stats.fallSpeed;
                    else
                        state = State.widening;
                    break;
                #endregion
                #region widening
                case State.widening:
                    fade();
                    changeColor();
                    if (laserRect.Intersects(kube.rect))
                    {
                        damageKube(kube, game1);
                        healKube(kube);
                        purpleKube(kube, music);
                    }
                    // Each step adds 2 to the width and moves X left by 1, so the centre stays
                    // fixed. From 5, 183 steps reach 371, the first value not below 370; at two
                    // steps per frame that takes about 92 frames. Passes after the limit only set
                    // the state again.
                    for (int i = 0; i < stats.widenSpeed; ++i)
                    {
                        if (laserRect.Width < dimensions.maxWidth)
                        {
                            laserRect.Width += 2;
                            laserRect.X -= 1;
                        }
                        else
                            state = State.damaging;
                    }
                    break;
                #endregion
                #region damaging
                case State.damaging:
                    // A locked beam applies its effect each frame but never counts toward
                    // timerCap, so it never leaves this state by itself.
                    if (locked)
                    {
                        fade();
                        if (laserRect.Intersects(kube.rect))
                        {
                            damageKube(kube, game1);
                            healKube(kube);
                            purpleKube(kube, music);
                        }
                    }
                    else
                    {
                        fade();
                        if (laserRect.Intersects(kube.rect))
                        {
                            damageKube(kube, game1);
                            healKube(kube);
                            purpleKube(kube, music);
                        }
                        // After 90 frames the beam starts to shrink, and the wait before the next
                        // beam is drawn now, from 120 up to 279 frames, since Random.Next excludes
                        // its upper bound.
                        if (stats.timer < stats.timerCap)
                        {
                            stats.timer++;
                            if (stats.timer >= stats.timerCap)
                            {
                                stats.timer = 0;
                                state = State.shortening;
                                spawn.spawnCap = random.Next(spawn.minSpawn, spawn.maxSpawn);
                            }
                        }
                    }
                    break;
                #endregion
                #region shortening
                case State.shortening:
                    fade();
                    if (laserRect.Intersects(kube.rect))
                    {
                        damageKube(kube, game1);
                        healKube(kube);
                        purpleKube(kube, music);
                    }
                    // Mirror of widening: width falls by 2 and X rises by 1 per step, taking 371
                    // back down to 5 in 183 steps.
                    for (int i = 0; i < stats.widenSpeed; ++i)
                    {
                        if (laserRect.Width > dimensions.minWidth)
                        {
                            laserRect.Width -= 2;
                            laserRect.X += 1;
                        }
                        else
                            state = State.lifting;
                    }
                    break;
                #endregion
                #region lifting
                case State.lifting:
                    fade();
                    // 1281 divides by 7 exactly, so the height returns to 0 after 183 frames, with
                    // no kube effects meanwhile. The next call then returns to spawning, where
                    // spawnTimer was reset to 0 when this beam appeared.
                    if (laserRect.Height > 0)
                        laserRect.Height -= stats.fallSpeed;
                    else
                        state = State.spawning;
                    break;
                #endregion
            }
        }
        #endregion

        #region changeColor
        /// <summary>
        /// Moves each channel of color one unit toward the type's target, up to colorChanger (15)
        /// units per call, leaving matching channels alone. Orange (255,165,0) to red (255,0,0)
        /// needs 165 units of green, so 11 frames; the largest gap, orange to green, is 255 units
        /// of red and takes 17 frames, well within widening.
        /// </summary>
        public void changeColor()
        {
            if (laserType == LaserType.red)
            {
                for (int i = 0; i < stats.colorChanger; ++i)
                {
                    if (color.R > redLaser.color.R)
                        color.R -= 1;
                    else if (color.R < redLaser.color.R)
                        color.R += 1;
                    if (color.G > redLaser.color.G)
                        color.G -= 1;
                    else if (color.G < redLaser.color.G)
                        color.G += 1;
                    if (color.B > redLaser.color.B)
                        color.B -= 1;
                    else if (color.B < redLaser.color.B)
                        color.B += 1;
                }
            }
            else if (laserType == LaserType.purple)
            {
                for (int i = 0; i < stats.colorChanger; ++i)
                {
                    if (color.R > purpleLaser.color.R)
                        color.R -= 1;
                    else if (color.R < purpleLaser.color.R)
                        color.R += 1;
                    if (color.G > purpleLaser.color.G)
                        color.G -= 1;
                    else if (color.G < purpleLaser.color.G)
                        color.G += 1;
                    if (color.B > purpleLaser.color.B)
                        color.B -= 1;
                    else if (color.B < purpleLaser.color.B)
                        color.B += 1;
                }
            }
            else if (laserType == LaserType.green)
            {
                for (int i = 0; i < stats.colorChanger; ++i)
                {
                    if (color.R > greenLaser.color.R)
                        color.R -= 1;
                    else if (color.R < greenLaser.color.R)
                        color.R += 1;
                    if (color.G > greenLaser.color.G)
                        color.G -= 1;
                    else if (color.G < greenLaser.color.G)
                        color.G += 1;
                    if (color.B > greenLaser.color.B)
                        color.B -= 1;
                    else if (color.B < greenLaser.color.B)
                        color.B += 1;
                }
            }
        }
        #endregion

        #region damageKube
        /// <summary>
        /// Only red beams hurt. Each contact frame adds 0.5; every second frame the total reaches
        /// 1, one health point is removed with a strong vibration for game1.playerIndex[0], and the
        /// remainder drops back to 0. setPain runs on every contact frame.
        /// </summary>
        public void damageKube(KineticKube kube, Game1 game1)
        {
            if (laserType == LaserType.red)
            {
                damage += redLaser.damagePerFrame;
                if (damage >= 1)
                {
                    kube.healthBar.health -= (int)damage;
                    game1.setBigVibration(game1.playerIndex[0], 1);
                    damage -= 1;
                }
                kube.setPain();
            }
        }
        #endregion

        #region healKube
        /// <summary>
        /// Only green beams heal, adding 1 health per contact frame, and only while health is above
        /// zero, so a kube at 0 is not raised.
        /// </summary>
        public void healKube(KineticKube kube)
        {
            if (laserType == LaserType.green)
            {
                if (kube.healthBar.health > 0)
                    kube.healthBar.health += greenLaser.healthPerFrame;
            }
        }
        #endregion

        #region purpleKube
        public void purpleKube(KineticKube kube, Music music)
        {
            if (laserType == LaserType.purple)
            {
            }
        }
        #endregion

        #region fade
        /// <summary>
        /// Moves alpha by up to fadeInt (4) per call, toward minAlpha while on and toward maxAlpha
        /// while off. Reaching a bound flips on, and the remaining steps of that call do nothing
        /// because the direction was picked at the start.
        /// </summary>
        public void fade()
        {
            if (alphaStruct.on)
            {
                for (int i = 0; i < alphaStruct.fadeInt; ++i)
                {
                    if (alphaStruct.alpha > alphaStruct.minAlpha)
                        alphaStruct.alpha--;
                    else
                        alphaStruct.on = false;
                }
            }
            else
            {
                for (int i = 0; i < alphaStruct.fadeInt; ++i)
                {
                    if (alphaStruct.alpha < alphaStruct.maxAlpha)
                        alphaStruct.alpha++;
                    else
                        alphaStruct.on = true;
                }
            }
        }
        #endregion
        #endregion
    }
}
