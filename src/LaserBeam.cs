/*
 * Runs a repeating laser hazard: a rail slides down from above the screen, a gun moves along it to
 * a spot picked from the kube's position, and the gun fires a ray. The ray falls to the bottom of
 * the screen, widens, holds, narrows and lifts back, then the gun leaves to the right and the rail
 * slides back up. LaserBeam.update moves the rail's state machine one step per frame. While the
 * rail is down it switches on laserGunState to move the gun, step the ray's own state machine, or
 * move the gun off. While the ray is wide it hurts, heals or scores for whatever it overlaps. load
 * must run once before set, and set before update or draw.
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
    public class LaserBeam
    {
        /// <summary>
        /// One shared generator, used both for the gun's stop offset and for the ray's colour roll.
        /// </summary>
        private static Random random = new Random();

        /// <summary>
        /// The horizontal bar the gun rides on. It moves between upPosition (just above the screen)
        /// and downPosition, and uses spawnTimer to wait between cycles.
        /// </summary>
        public struct LaserRail
        {
            public Texture2D texture;
            public Rectangle rect;
            public int spawnTimer;
            public int spawnTimerCap;

            /// <summary>
            /// Set once the rail has reached downPosition. The outer update clears it when the gun
            /// has left the screen.
            /// </summary>
            public bool readyForSlide;

            public int speed;
            public int downPosition;
            public int upPosition;

            /// <summary>
            /// The rail spans the 1280-pixel screen width and starts one texture height above the
            /// top edge, so it is fully hidden.
            /// </summary>
            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>(@"LaserBeam\laserRail");
                rect = new Rectangle(0, -texture.Height, 1280, texture.Height);
                spawnTimer = 0;
                spawnTimerCap = 200;

                speed = 4;
                downPosition = 90;
                // Records the hidden start Y so that set and moveUp can return to it.
                upPosition = rect.Y;
            }
            /// <summary>
            /// Puts the rail back in hidden state with a fresh spawn wait.
            /// </summary>
            public void set()
            {
                readyForSlide = false;
                spawnTimer = 0;
                rect.Y = upPosition;
            }
            /// <summary>
            /// Counts frames and returns true on the call where spawnTimer already equals
            /// spawnTimerCap, then restarts the count. With a cap of 200 that is the 201st call
            /// after a reset.
            /// </summary>
            public bool spawn()
            {
                if (spawnTimer < spawnTimerCap)
                {
                    spawnTimer += 1;
                }
                else
                {
                    spawnTimer = 0;
                    return true;
                }

                return false;
            }
            /// <summary>
            /// Moves down one pixel per step, up to speed (4) steps per frame. It returns true only
            /// on a step that finds Y already at or past downPosition, so the frame that lands
            /// exactly on 90 still returns false, and the next frame reports arrival.
            /// </summary>
            public bool moveDown()
            {
                for (int i = 0; i < speed; i += 1)
                {
                    if (rect.Y < downPosition)
                    {
                        rect.Y += 1;
                    }
                    else
                    {
                        readyForSlide = true;
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Mirror of moveDown toward upPosition. Arrival is likewise reported on the frame
            /// after Y reaches it.
            /// </summary>
            public bool moveUp()
            {
                for (int i = 0; i < speed; i += 1)
                {
                    if (rect.Y > upPosition)
                    {
                        rect.Y -= 1;
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Outer cycle states. railDown is the only state in which the gun and the ray act.
        /// </summary>
        public enum LaserRailState
        {
            railUp,
            railMovingDown,
            railDown,
            railMovingUp,
        }

        /// <summary>
        /// The gun that rides the rail. Its indicator rectangle is kept equal to the gun's own
        /// rectangle whenever the gun moves.
        /// </summary>
        public struct LaserGun
        {
            public Texture2D texture;
            public Rectangle rect;
            public LaserIndicator indicator;

            public int speed;
            public int stopPosition;
            public int minX;
            public int maxX;
            /// <summary>
            /// Latched true when the gun reaches its target. moveToPosition then returns true on
            /// its next step, and only chooseStopPosition clears it.
            /// </summary>
            bool stopOn;

            /// <summary>
            /// minX and maxX split the screen into the three zones that moveToPosition uses to pick
            /// the gun's target.
            /// </summary>
            public void load(ContentManager content)
            {
                indicator.texture = content.Load<Texture2D>(@"LaserBeam\laserGunIndicator");
                texture = content.Load<Texture2D>(@"LaserBeam\laserGun");
                rect = new Rectangle(0, 0, texture.Width, texture.Height);
                indicator.rect = rect;
                speed = 10;
                stopPosition = 0;
                minX = 170;
                maxX = 700;
            }
            /// <summary>
            /// Parks the gun just off the left edge, so it slides in from the left.
            /// </summary>
            public void set()
            {
                rect.X = -rect.Width;
                indicator.rect = rect;
            }
            /// <summary>
            /// Called with the rail's Y once the rail is down, so the gun's top lines up with the
            /// rail.
            /// </summary>
            public void updateY(int y)
            {
                rect.Y = y;
                indicator.rect = rect;
            }
            /// <summary>
            /// Next(-70, 70) gives an offset from -70 to 69. It shifts the gun's target away from
            /// the kube's centre when the kube is in the middle zone.
            /// </summary>
            public void chooseStopPosition()
            {
                stopPosition = random.Next(-70, 70);
                stopOn = false;
            }
            /// <summary>
            /// Moves one pixel per step, up to speed (10) steps per frame. The kube is re-read
            /// every step, so the target follows the kube until stopOn latches. The method returns
            /// true only on a step that begins with stopOn already set, so arrival is reported no
            /// earlier than the step after the target is hit.
            /// </summary>
            public bool moveToPosition(KineticKube kube)
            {
                for (int i = 0; i < speed; i += 1)
                {
                    if (stopOn)
                    {
                        indicator.rect = rect;
                        return true;
                    }
                    else
                    {
                        // when the kube is in the left third.
                        if (kube.rect.X < minX)
                        {
                            // In the left zone the gun's left edge, not its centre, is driven to
                            // minX (170).
                            if (rect.X < minX)
                            {
                                rect.X += 1;
                            }
                            else if (rect.X > minX)
                            {
                                rect.X -= 1;
                            }
                            if (rect.X == minX)
                            {
                                stopOn = true;
                            }
                        }
                        // when the kube is in the middle third.
                        else if (kube.rect.X >= minX && kube.rect.Right <= maxX)
                        {
                            // Example: for a gun 100 wide and a kube at X 300 with width 50 and
                            // stopPosition 20, the target centre is 300 + 25 + 20 = 345, so the
                            // gun stops at X 295.
                            if (rect.X + rect.Width / 2 < kube.rect.X + kube.rect.Width / 2 + stopPosition)
                            {
                                rect.X += 1;
                            }
                            else if (rect.X + rect.Width / 2 > kube.rect.X + kube.rect.Width / 2 + stopPosition)
                            {
                                rect.X -= 1;
                            }
                            if (rect.X + rect.Width / 2 == kube.rect.X + kube.rect.Width / 2 + stopPosition)
                            {
                                stopOn = true;
                            }
                        }
                        // when the kube is in the right third.
                        else if (kube.rect.Right > maxX)
                        {
                            // In the right zone the gun's centre is driven to maxX (700).
                            if (rect.X + rect.Width / 2 < maxX)
                            {
                                rect.X += 1;
                            }
                            else if (rect.X + rect.Width / 2 > maxX)
                            {
                                rect.X -= 1;
                            }
                            if (rect.X + rect.Width / 2 == maxX)
                            {
                                stopOn = true;
                            }
                        }
                    }
                }
                // Keeps the indicator on the gun after this frame's movement.
                indicator.rect = rect;
                return false;
            }
            /// <summary>
            /// Slides right by speed per frame. Once X passes 1280 the gun is reparked at -Width,
            /// the same spot set uses, and true is returned.
            /// </summary>
            public bool moveOutOfScreen()
            {
                rect.X += speed;
                if (rect.X > 1280)
                {
                    rect.X = -rect.Width;
                    return true;
                }
                else return false;
            }
        }
        public enum LaserGunState
        {
            moveOnScreen,
            stopped,
            moveOffScreen,
        }

        /// <summary>
        /// Overlay sprite for the gun. draw places it with the gun's rectangle and tints it with
        /// the ray's colour.
        /// </summary>
        public struct LaserIndicator
        {
            public Texture2D texture;
            public Rectangle rect;
        }

        /// <summary>
        /// The beam itself: a stretched white box whose height, width, colour and transparency are
        /// driven by LaserState. type decides what overlap does.
        /// </summary>
        public struct LaserRay
        {
            public Texture2D texture;
            public Rectangle rect;
            public int minWidth;
            public Color color;
            public Color baseColor;

            public Alpha alpha;
            public Stats stats;

            public RedLaser redLaser;
            public GreenLaser greenLaser;
            public PurpleLaser purpleLaser;

            public LaserType type;
            public LaserState state;
            /// <summary>
            /// The last colour roll, kept in a field so moveDown can test it against the
            /// thresholds.
            /// </summary>
            public int randomHolder;

            /// <summary>
            /// Starts as a 5-pixel-wide, zero-height strip in the orange base colour.
            /// </summary>
            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>(@"whitebox");
                minWidth = 5;
                rect = new Rectangle(0, 0, minWidth, 0);
                baseColor = Color.Orange;

                alpha.load(content);
                stats.load(content);

                redLaser.load(content);
                greenLaser.load(content);
                purpleLaser.load(content);
                
            }
            /// <summary>
            /// Resets shape, colour and type for a new round. Clearing redLaser.damage drops any
            /// fractional damage left from earlier rays.
            /// </summary>
            public void set(Game1 game1)
            {
                rect.Height = 0;
                rect.Width = minWidth;
                color = baseColor;
                type = LaserType.orange;
                state = LaserState.laserUp;

                redLaser.set();
            }
            /// <summary>
            /// Runs the handler for the current state, one frame at a time. It returns true only
            /// when lifting ends, which tells LaserBeam.update to send the gun off screen.
            /// </summary>
            public bool update(Game1 game1)
            {
                switch (state)
                {
                    case LaserState.laserUp:
                        spawn(game1.laserBeam.laserGun);
                        break;
                    case LaserState.laserFalling:
                        moveDown(game1);
                        break;
                    case LaserState.laserWidening:
                        moveWide(game1);
                        break;
                    case LaserState.laserDanger:
                        danger(game1);
                        break;
                    case LaserState.laserShortening:
                        moveShort(game1);
                        break;
                    case LaserState.laserLifting:
                        if (moveUp(game1)) { return true; }
                        break;
                }
                return false;
            }
            /// <summary>
            /// Centres a minimum-width strip under the gun's bottom edge and restarts the hold
            /// timer for the danger phase. The gun is passed by value, so only its position is
            /// read.
            /// </summary>
            public void spawn(LaserGun gun)
            {
                rect.Width = minWidth;
                rect.X = gun.rect.Center.X - rect.Width / 2;
                rect.Y = gun.rect.Bottom;
                color = baseColor;
                state = LaserState.laserFalling;
                stats.timer = 0;
            }
            /// <summary>
            /// Grows the height by one pixel per step, up to fallSpeed (12) per frame, until the
            /// bottom reaches Y 720. For example, a ray starting at Y 200 stops at height 520. It
            /// then rolls a colour and starts widening.
            /// </summary>
            public bool moveDown(Game1 game1)
            {
                for (int i = 0; i < stats.fallSpeed; i += 1)
                {
                    if (rect.Height < 720 - rect.Y)
                    {
                        rect.Height += 1;
                    }
                    else
                    {
                        state = LaserState.laserWidening;

                        // Next(1, 100) yields 1 to 99, so the thresholds below split 99 values.
                        randomHolder = random.Next(1, 100);

                        if (game1.gameState.generalState == GameState.GeneralState.singlePlayerJump)
                        {
                            // Jump mode: 1–60 gives red (60 values), 61–74 green (14), 75–99
                            // purple (25).
                            if (randomHolder <= 60)
                            {
                                type = LaserType.red;
                                color = redLaser.redColor;
                            }
                            else if (randomHolder <= 74)
                            {
                                type = LaserType.green;
                                color = greenLaser.greenColor;
                            }
                            else
                            {
                                type = LaserType.purple;
                                color = purpleLaser.purpleColor;
                            }
                        }
                        else if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic ||
                                 game1.gameState.generalState == GameState.GeneralState.multiKinetic ||
                                 game1.gameState.generalState == GameState.GeneralState.tutorial)
                        {
                            // Kinetic, multiplayer and tutorial: 1–49 gives red, 50–74 green,
                            // 75–99 purple. In any other game state neither branch runs, so type
                            // and colour keep their current values.
                            if (randomHolder <= 49)
                            {
                                type = LaserType.red;
                                color = redLaser.redColor;
                            }
                            else if (randomHolder <= 74)
                            {
                                type = LaserType.green;
                                color = greenLaser.greenColor;
                            }
                            else
                            {
                                type = LaserType.purple;
                                color = purpleLaser.purpleColor;
                            }
                        }

                        game1.sounds.lasers.expand.play(game1.music);
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Widens by 2 per step while moving X left by 1, so the centre stays put, for
            /// widenSpeed steps per frame. It stops once the width reaches the gun's width. From 5
            /// the width stays odd, so a gun 100 wide ends with a ray 101 wide.
            /// </summary>
            public bool moveWide(Game1 game1)
            {
                laserUpdate(game1);
                updateAlpha();

                for (int i = 0; i < stats.widenSpeed; i += 1)
                {
                    if (rect.Width < game1.laserBeam.laserGun.rect.Width)
                    {
                        rect.X -= 1;
                        rect.Width += 2;
                    }
                    else
                    {
                        state = LaserState.laserDanger;
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Holds full width while timer counts from 0 up to timerCap (90). The 91st call
            /// switches to shortening.
            /// </summary>
            public bool danger(Game1 game1)
            {
                laserUpdate(game1);
                updateAlpha();

                if (stats.timer < stats.timerCap)
                {
                    stats.timer += 1;
                }
                else
                {
                    state = LaserState.laserShortening;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Reverse of moveWide. The odd widths step back down to exactly minWidth, for example
            /// 101 down to 5. Sounds are stopped here and the finish sound is played before
            /// lifting.
            /// </summary>
            public bool moveShort(Game1 game1)
            {
                laserUpdate(game1);
                updateAlpha();

                for (int i = 0; i < stats.widenSpeed; i += 1)
                {
                    if (rect.Width > minWidth)
                    {
                        rect.X += 1;
                        rect.Width -= 2;
                    }
                    else
                    {
                        game1.sounds.lasers.stopAll();
                        game1.sounds.lasers.finish.play(game1.music);
                        state = LaserState.laserLifting;
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Shrinks the height from the bottom while Y stays under the gun, so the beam retracts
            /// upward. At zero height it goes back to laserUp, ready for the next spawn.
            /// </summary>
            public bool moveUp(Game1 game1)
            {
                for (int i = 0; i < stats.fallSpeed; i += 1)
                {
                    if (rect.Height > 0)
                    {
                        rect.Height -= 1;
                    }
                    else
                    {
                        color = baseColor;
                        state = LaserState.laserUp;
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Moves the alpha fadeInt units per frame, bouncing between minAlpha (150) and
            /// maxAlpha (220). The direction flips only on steps that find the bound already
            /// reached. The first value is 255, so the first call only flips to fading and the
            /// alpha then drops from 255. Only widening, danger and shortening call this, so the
            /// falling ray keeps its last alpha.
            /// </summary>
            public void updateAlpha()
            {
                if (alpha.on)
                {
                    for (int j = 0; j < alpha.fadeInt; j += 1)
                    {
                        if (alpha.alpha < alpha.maxAlpha)
                        {
                            alpha.alpha += 1;
                        }
                        else
                        {
                            alpha.on = false;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < alpha.fadeInt; j += 1)
                    {
                        if (alpha.alpha > alpha.minAlpha)
                        {
                            alpha.alpha -= 1;
                        }
                        else
                        {
                            alpha.on = true;
                        }
                    }
                }
            }
            /// <summary>
            /// Runs once per frame while the ray is wide. Each frame of overlap adds 5 to all three
            /// mode scores and spawns the p_5 number at the ray. The orange type has no case, so
            /// overlap with it does nothing and leaves the loop sounds untouched.
            /// </summary>
            public void laserUpdate(Game1 game1)
            {
                // determine if the laser is healing an affected kube.
                if (type == LaserType.green)
                {
                    if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic ||
                game1.gameState.generalState == GameState.GeneralState.multiKinetic ||
                game1.gameState.generalState == GameState.GeneralState.tutorial)
                    {
                        if (game1.experience.equipState == Experience.EquipState.regenOne)
                        {
                            // With regenOne, the ships heal only while they overlap a green ray,
                            // and only if their health is above zero.
                            if (game1.ships.rect.Intersects(rect))
                            {
                                if (game1.ships.healthBar.health > 0)
                                {
                                    game1.ships.healthBar.health += 1;
                                }
                            }
                        }
                    }
                }

                // determine if the laser is causing harm and what harm it is causing.
                if (rect.Intersects(game1.kube.rect))
                {
                    switch (type)
                    {
                        case LaserType.red:
                            game1.sounds.lasers.redLoop.playLoop(game1.music);
                            // damage accumulates 0.5 per frame of contact. On the second frame it
                            // reaches 1.0, one health point is taken and 1 is subtracted, so
                            // contact costs one point every two frames. The same accumulator is
                            // used for the purple kube.
                            redLaser.damage += redLaser.damagePerFrame;

                            game1.singleKinetic.currentScore += 5;
                            game1.multiPlayerKinetic.currentScore += 5;
                            game1.singleJump.currentScore += 5;
                            game1.numbers.p_5.spawnOne(rect.X, game1.kube.rect.Y);

                            if (redLaser.damage >= 1)
                            {
                                game1.kube.healthBar.health -= (int)redLaser.damage;
                                redLaser.damage -= 1;
                                game1.setBigVibration(game1.playerIndex[0], 1f);
                            }
                            game1.kube.setPain();
                            break;
                        case LaserType.purple:
                            game1.sounds.lasers.purpleLoop.playLoop(game1.music);

                            game1.singleKinetic.currentScore += 5;
                            game1.multiPlayerKinetic.currentScore += 5;
                            game1.singleJump.currentScore += 5;
                            game1.numbers.p_5.spawnOne(rect.X, game1.kube.rect.Y);

                            // specialWork runs when workInt is 0. Otherwise workInt is cleared, so
                            // the next frame of contact runs it.
                            if (purpleLaser.workInt == 0)
                            {
                                game1.psychic.specialWork(game1);
                                game1.setBigVibration(game1.playerIndex[0], 0.2f);
                            }
                            else
                            {
                                purpleLaser.workInt = 0;
                            }

                            break;
                        case LaserType.green:
                            game1.sounds.lasers.greenLoop.playLoop(game1.music);

                            game1.singleKinetic.currentScore += 5;
                            game1.multiPlayerKinetic.currentScore += 5;
                            game1.singleJump.currentScore += 5;
                            game1.numbers.p_5.spawnOne(rect.X, game1.kube.rect.Y);

                            // Healing either kube heals both, as long as the touched kube's health
                            // is above zero.
                            if (game1.kube.healthBar.health > 0)
                            {
                                game1.kube.healthBar.health += 1;
                                game1.purpleKube.healthBar.health += 1;
                                game1.setBigVibration(game1.playerIndex[0], 0.2f);
                            }
                            // With regenTwo, in kinetic and multiplayer only, the ships heal while
                            // the kube is in a green ray, whether or not the ships themselves
                            // overlap it.
                            if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic ||
                game1.gameState.generalState == GameState.GeneralState.multiKinetic)
                            {
                                if (game1.experience.equipState == Experience.EquipState.regenTwo)
                                {
                                    if (game1.ships.healthBar.health > 0)
                                    {
                                        game1.ships.healthBar.health += 1;
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // Loops play only while contact lasts. Leaving the ray stops all three each
                    // frame.
                    game1.sounds.lasers.redLoop.stop();
                    game1.sounds.lasers.purpleLoop.stop();
                    game1.sounds.lasers.greenLoop.stop();
                }
                // determine if the laser is healing an affected purple kube.
                // determine if the laser is causing harm and what harm it is causing to purple kube.
                if (rect.Intersects(game1.purpleKube.rect) && !rect.Intersects(game1.kube.rect))
                {
                    // The purple kube is affected only when the main kube is not also in the ray.
                    // While both overlap, the main kube's effects win and the purple kube's loops
                    // are stopped.
                    switch (type)
                    {
                        case LaserType.red:
                            game1.sounds.lasers.redLoop2.playLoop(game1.music);
                            redLaser.damage += redLaser.damagePerFrame;

                            game1.singleKinetic.currentScore += 5;
                            game1.multiPlayerKinetic.currentScore += 5;
                            game1.singleJump.currentScore += 5;
                            game1.numbers.p_5.spawnOne(rect.X, game1.purpleKube.rect.Y);

                            if (redLaser.damage >= 1)
                            {
                                game1.purpleKube.healthBar.health -= (int)redLaser.damage;
                                redLaser.damage -= 1;
                                // Vibrates the gamepad mapped to the purple kube, not the first
                                // player's.
                                game1.setBigVibration(game1.playerIndex[game1.purpleKube.gamePadInt], 1f);
                            }
                            game1.purpleKube.setPain();
                            break;
                        case LaserType.purple:
                            game1.sounds.lasers.purpleLoop2.playLoop(game1.music);

                            game1.singleKinetic.currentScore += 5;
                            game1.multiPlayerKinetic.currentScore += 5;
                            game1.singleJump.currentScore += 5;
                            game1.numbers.p_5.spawnOne(rect.X, game1.purpleKube.rect.Y);

                            if (purpleLaser.workInt == 0)
                            {
                                game1.psychic.specialWork(game1);
                                game1.setBigVibration(game1.playerIndex[game1.purpleKube.gamePadInt], 0.2f);
                            }
                            else
                            {
                                purpleLaser.workInt = 0;
                            }

                            break;
                        case LaserType.green:
                            game1.sounds.lasers.greenLoop2.playLoop(game1.music);

                            game1.singleKinetic.currentScore += 5;
                            game1.multiPlayerKinetic.currentScore += 5;
                            game1.singleJump.currentScore += 5;
                            game1.numbers.p_5.spawnOne(rect.X, game1.purpleKube.rect.Y);

                            if (game1.purpleKube.healthBar.health > 0)
                            {
                                game1.purpleKube.healthBar.health += 1;
                                game1.kube.healthBar.health += 1;
                                game1.setBigVibration(game1.playerIndex[game1.purpleKube.gamePadInt], 0.2f);
                            }
                            if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic ||
game1.gameState.generalState == GameState.GeneralState.multiKinetic)
                            {
                                if (game1.experience.equipState == Experience.EquipState.regenTwo)
                                {
                                    if (game1.ships.healthBar.health > 0)
                                    {
                                        game1.ships.healthBar.health += 1;
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    game1.sounds.lasers.redLoop2.stop();
                    game1.sounds.lasers.purpleLoop2.stop();
                    game1.sounds.lasers.greenLoop2.stop();
                }
            }
        }
        /// <summary>
        /// Ray phases in the order they run. laserLifting wraps back to laserUp.
        /// </summary>
        public enum LaserState
        {
            laserUp,
            laserFalling,
            laserWidening,
            laserDanger,
            laserShortening,
            laserLifting,
        }
        public enum LaserType
        {
            orange,
            red,
            green,
            purple,
        }
        /// <summary>
        /// Ray opacity in 0–255 units. draw divides it by 255, so the bounce runs from about 59%
        /// (150) to about 86% (220).
        /// </summary>
        public struct Alpha
        {
            public float alpha;
            public int maxAlpha;
            public int minAlpha;
            public int fadeInt;
            public bool on;

            public void load(ContentManager content)
            {
                alpha = 255;
                maxAlpha = 220;
                minAlpha = 150;
                fadeInt = 4;
                on = true;
            }
        }
        /// <summary>
        /// fallSpeed and widenSpeed are counts of one-pixel steps per frame. timer and timerCap
        /// time the danger hold.
        /// </summary>
        public struct Stats
        {
            public int fallSpeed;
            public int timer;
            public int timerCap;
            public int widenSpeed;
            public int colorChanger;

            public void load(ContentManager content)
            {
                fallSpeed = 12;
                timer = 0;
                timerCap = 90;
                widenSpeed = 2;
                colorChanger = 15;
            }
        }

        /// <summary>
        /// Fractional damage that carries from frame to frame, and across rays until LaserRay.set
        /// clears it.
        /// </summary>
        public struct RedLaser
        {
            public Color redColor;
            public float damage;
            public float damagePerFrame;

            public void load(ContentManager content)
            {
                redColor = Color.Red;
                damagePerFrame = 0.5f;
            }
            public void set()
            {
                damage = 0;
            }
        }
        public struct GreenLaser
        {
            public Color greenColor;

            public void load(ContentManager content)
            {
                greenColor = Color.Green;
            }
        }
        /// <summary>
        /// workInt gates specialWork in laserUpdate: zero means run.
        /// </summary>
        public struct PurpleLaser
        {
            public Color purpleColor;
            public int workInt;

            public void load(ContentManager content)
            {
                workInt = 0;
                purpleColor = Color.Purple;
            }
        }

        /// <summary>
        /// These are fields, not properties, so calls such as laserRail.moveDown() change the
        /// stored structs. Through a property they would change copies.
        /// </summary>
        public LaserRail laserRail;
        public LaserRailState laserRailState;
        public LaserGun laserGun;
        public LaserGunState laserGunState;
        public LaserRay laserRay;

        /// <summary>
        /// The ray is not reassigned here; its load fills in the existing field.
        /// </summary>
        public void load(ContentManager content)
        {
            laserRail = new LaserRail();
            laserRail.load(content);
            laserGun = new LaserGun();
            laserGun.load(content);
            laserRay.load(content);
        }
        /// <summary>
        /// laserGunState is not reset here. It is only read in railDown, which is entered only
        /// after railMovingDown assigns it.
        /// </summary>
        public void set(Game1 game1)
        {
            laserRail.set();
            laserRailState = LaserRailState.railUp;
            laserGun.set();
            
            laserRay.set(game1);
        }
        /// <summary>
        /// Call once per frame. Each state change waits for the sub-object to report that it is
        /// finished, so the rail, gun and ray phases never overlap.
        /// </summary>
        public void update(Game1 game1)
        {
            switch (laserRailState)
            {
                case LaserRailState.railUp:
                    if (laserRail.spawn())
                    {
                        game1.sounds.lasers.start.play(game1.music);
                        laserRailState = LaserRailState.railMovingDown;
                    }
                    break;
                case LaserRailState.railMovingDown:
                    if (laserRail.moveDown())
                    {
                        // The gun takes the rail's Y and a fresh stop offset before it starts
                        // moving in.
                        laserGun.updateY(laserRail.rect.Y);
                        laserGun.chooseStopPosition();
                        laserRailState = LaserRailState.railDown;
                        laserGunState = LaserGunState.moveOnScreen;
                        
                    }
                    break;
                case LaserRailState.railDown:
                    if (laserGunState == LaserGunState.moveOnScreen)
                    {
                        // The gun keeps tracking the kube until it latches. After that the ray
                        // spawns under it on the next frame.
                        if (laserGun.moveToPosition(game1.kube))
                        {
                            laserGunState = LaserGunState.stopped;
                        }
                    }
                    else if (laserGunState == LaserGunState.stopped)
                    {
                        // The ray's whole cycle runs while the gun is stopped. Its first update
                        // (laserUp) spawns it at the gun's current position.
                        if (laserRay.update(game1))
                        {
                            laserGunState = LaserGunState.moveOffScreen;
                        }
                    }
                    else if (laserGunState == LaserGunState.moveOffScreen)
                    {
                        // The rail waits for the gun to wrap off the right edge before sliding
                        // back up.
                        if (laserGun.moveOutOfScreen())
                        {
                            laserRailState = LaserRailState.railMovingUp;
                            laserRail.readyForSlide = false;
                        }
                    }
                    break;
                case LaserRailState.railMovingUp:
                    if (laserRail.moveUp())
                    {
                        laserRailState = LaserRailState.railUp;
                    }
                    break;
            }
        }
        /// <summary>
        /// Draws the ray after the rail and before the gun, so the gun covers the beam's top end.
        /// The indicator uses the gun's rectangle with the ray's colour, so it changes colour along
        /// with the beam.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(laserRail.texture, laserRail.rect, Color.White);
            // Colour times alpha/255 lets the bounce in updateAlpha fade the beam.
            spriteBatch.Draw(laserRay.texture, laserRay.rect, laserRay.color * (laserRay.alpha.alpha / 255f));
            spriteBatch.Draw(laserGun.texture, laserGun.rect, Color.White);
            spriteBatch.Draw(laserGun.indicator.texture, laserGun.rect, laserRay.color);
        }
    }
}
