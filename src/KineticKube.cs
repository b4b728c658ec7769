/*
 * Controls the player's kube in a gamepad-driven platformer. It loads the sprite, a health bar and
 * a burst of particles, walks the kube left and right, runs a parabolic jump one pixel at a time
 * against the platforms held by Game1, and breaks the kube into fading particles when health
 * reaches zero. load must run once before set, and set readies each round by placing the kube
 * above the screen in the jumping state so it falls onto the level. Each frame the caller drives
 * startJump, updateJump, moveLeftAndRight, updateHealth, updatePain and draw, which all share
 * state, rect and oldRect; sourceRect.X picks the 100-pixel-wide frame (0 on the floor, 100 in the
 * air, 200 in pain).
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Kinetic_Kube_S_Xbox
{
    public class KineticKube
    {
        public Texture2D texture;
        /// <summary>
        /// On-screen position and 70x70 size of the kube; collision tests and the health bar both
        /// read it.
        /// </summary>
        public Rectangle rect;
        /// <summary>
        /// rect as it was before the latest one-pixel step, so platform tests can tell a fresh
        /// entry (overlapping now, not before) from an overlap that already held.
        /// </summary>
        public Rectangle oldRect;
        public Rectangle sourceRect;
        public bool alive;
        /// <summary>
        /// set makes this 13. It caps the horizontal steps per update and also fixes the jump
        /// height, since the curve starts speed*speed pixels below its apex.
        /// </summary>
        public int speed;

        /// <summary>
        /// Updates left to show the pain frame in updatePain; painCap is the short length used by
        /// setPain.
        /// </summary>
        public int painInt;
        public int painCap;

        public enum State
        {
            onFloor,
            jumping,
            particles
        };

        /// <summary>
        /// onFloor allows a jump, jumping lets updateJump move the kube, and particles makes draw
        /// show the burst instead of the body and skips further death checks.
        /// </summary>
        public State state;

        /// <summary>
        /// Holds the kube back briefly when it pushes right near a platform's right edge. As a
        /// struct, its timer and flag change only through the stickAim field itself; a copy would
        /// count on its own.
        /// </summary>
        public struct StickyAim
        {
            //number of updates to do before leaving platform
            public int timer;
            public int timerCap;
            public bool on;

            /// <summary>
            /// Re-arms the delay; it runs on every landing and in set, so each stay on a platform
            /// can trigger the hold once.
            /// </summary>
            public void set()
            {
                on = false;
                timer = 0;
            }

            //call and start countdown if not already on, must call once before running update in withing stick aim
            public void start()
            {
                // Arms only from a cleared state; once armed, timer stays at timerCap until set
                // clears it, so repeated calls during the same stay do nothing.
                if (!on && timer == 0)
                {
                    on = true;
                }
            }

            //update and returns true while process not done
            public bool update()
            {
                // With timerCap 2, the first two calls after start return false and count timer up
                // to 2; every later call returns true. If start never ran, it returns true at
                // once.
                if (on)
                {
                    if (timer < timerCap)
                    {
                        timer++;
                        return false;
                    }
                    else
                        return true;
                }

                return true;
            }
        };

        public StickyAim stickAim;

        /// <summary>
        /// checkY is how far the kube has already moved along the jump, Y is where the curve says
        /// it should be after this update, and X is the curve parameter; updateJump moves the kube
        /// by the difference one pixel at a time.
        /// </summary>
        public struct Jump
        {
            public int checkY;

            public float X;
            public int Y;
        };

        public Jump jump;

        /// <summary>
        /// Shared by every kube for particle directions.
        /// </summary>
        private static Random random = new Random();

        /// <summary>
        /// Forty circles laid over the kube's area that fly apart and fade when it explodes. Each
        /// array is indexed by particle; the arrays are reference types, so copies of this struct
        /// would share them.
        /// </summary>
        public struct Particle
        {
            public Texture2D texture;
            public bool[] alive;
            public Vector2[] direction;
            public Vector2[] position;//direction*scale (scale increasing, direction locked)  = new direction
            public float[] size;

            public int[] life;//dota from first being alive
            public int[] minLife;//min and
            public int[] maxlife;//max duration
            public int speed;

            public int[] fader;//amount to be affrct by fades
            public float[] alpha;
            public int numberof;

            public bool moveOn;

            /// <summary>
            /// Must run before set or spawn, which index these arrays up to numberof.
            /// </summary>
            public void load(ContentManager content)
            {
                numberof = 40;
                texture = content.Load<Texture2D>("whiteCircle");
                alive = new bool[numberof];
                direction = new Vector2[numberof];
                size = new float[numberof];
                life = new int[numberof];
                minLife = new int[numberof];
                maxlife = new int[numberof];
                speed = 7;
                fader = new int[numberof];

                position = new Vector2[numberof];
                alpha = new float[numberof];

                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = false;
                    direction[i] = Vector2.Zero;
                    size[i] = 1f;
                    life[i] = 0;
                    minLife[i] = 10;
                    maxlife[i] = 15;
                    fader[i] = 7;
                    position[i] = Vector2.Zero;
                    alpha[i] = 255;
                }
            }

            /// <summary>
            /// Each particle gets whole-number direction parts from -speed to speed-1, so with
            /// speed 7 each axis moves -7 to 6 pixels per update; a zero pair leaves that particle
            /// fading in place.
            /// </summary>
            public void set()
            {
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = false;
                    direction[i].X = random.Next(-speed, speed);
                    direction[i].Y = random.Next(-speed, speed);
                }
            }

            /// <summary>
            /// Lays the particles out as a grid five across and eight down from the kube's top-left
            /// corner, one circle width or height apart. For example i = 12 falls in the i &lt; 15
            /// branch, so it sits at column 2, row 2: X = kubeRect.X + 2*width, Y = kubeRect.Y +
            /// 2*height. Directions are kept from set, not rolled again.
            /// </summary>
            public void spawn(Rectangle kubeRect)
            {
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = true;
                    alpha[i] = 255;

                    if (i < 5)
                    {
                        position[i].X = kubeRect.X + (i * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y;
                    }
                    else if (i < 10)
                    {
                        position[i].X = kubeRect.X + ((i - 5) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (size[i] * texture.Height);
                    }
                    else if (i < 15)
                    {
                        position[i].X = kubeRect.X + ((i - 10) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (2.0f * (size[i] * texture.Height));
                    }
                    else if (i < 20)
                    {
                        position[i].X = kubeRect.X + ((i - 15) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (3.0f * (size[i] * texture.Height));
                    }
                    else if (i < 25)
                    {
                        position[i].X = kubeRect.X + ((i - 20) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (4.0f * (size[i] * texture.Height));
                    }
                    else if (i < 30)
                    {
                        position[i].X = kubeRect.X + ((i - 25) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (5.0f * (size[i] * texture.Height));
                    }
                    else if (i < 35)
                    {
                        position[i].X = kubeRect.X + ((i - 30) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (6.0f * (size[i] * texture.Height));
                    }
                    else
                    {
                        position[i].X = kubeRect.X + ((i - 35) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (7.0f * (size[i] * texture.Height));
                    }
                }
            }

            /// <summary>
            /// Each live particle moves by its direction and loses fader steps of alpha. With fader
            /// 7 and alpha 255, alpha is 3 after 36 updates, and on the 37th it reaches 0 and the
            /// particle dies. Returns true once no particle is left alive.
            /// </summary>
            public bool update()
            {
                moveOn = true;
                for (int i = 0; i < numberof; i++)
                {
                    if (alive[i])//move the alive
                    {
                        position[i] += direction[i];
                        for (int k = 0; k < fader[i]; k++)
                        {
                            if (alpha[i] > 0)
                            {
                                alpha[i]--;

                                if (alpha[i] == 0)
                                {
                                    alive[i] = false;
                                    break;
                                }
                            }
                        }
                    }

                    if (alive[i])
                        moveOn = false;
                }

                if (moveOn)
                    return true;
                else return false;
            }
        };

        public Particle particle;

        /// <summary>
        /// Two boxes drawn above the kube: a black 136x20 back and, inset 2 pixels, a green bar
        /// whose width in pixels equals health.
        /// </summary>
        public struct HealthBar
        {
            public int health;//its just 132
            public int maxHealth;
            public Rectangle backRect;
            public Rectangle forwardRect;

            public Texture2D whiteTexture;

            //call to start
            public void load(ContentManager content)
            {
                backRect = new Rectangle(0, 0, 136, 20);
                forwardRect = new Rectangle(0, 0, 132, 16);

                whiteTexture = content.Load<Texture2D>("whitebox");
            }

            /// <summary>
            /// Full health is 132, the green bar's full width, so health maps to pixels with no
            /// scaling. Both boxes start one width left of the screen until the first position
            /// update.
            /// </summary>
            public void set()
            {
                health = 132;
                maxHealth = health;
                backRect.X = -backRect.Width;
                forwardRect.X = -forwardRect.Width;
            }

            //one time update based on boardParameters and gamestates, must be called after health is set
            //no need for draw function due to fact that its too small, draw square and then inside of it a smaller on

            public void updateHealthPosition(Rectangle kubeRect)
            {
                // Centers the back box on the kube and lifts it 30 pixels (1.5 times its height)
                // above the kube's top. For a 70-wide kube at (200, 300): backRect.X = 200 - 68 +
                // 35 = 167, Y = 270, and the green bar starts at (169, 272).
                forwardRect.Width = health;

                backRect.X = kubeRect.X - (backRect.Width / 2) + (kubeRect.Width / 2);
                backRect.Y = kubeRect.Y - (int)(backRect.Height * 1.5f);

                forwardRect.X = backRect.X + 2;
                forwardRect.Y = backRect.Y + 2;
            }
        };

        public HealthBar healthBar;

        /// <summary>
        /// Builds the parts and defaults once; set then resets the values for each round.
        /// </summary>
        public void load(ContentManager content)
        {
            stickAim = new StickyAim();
            // Number of updates StickyAim holds the kube back.
            stickAim.timerCap = 2;
            stickAim.timer = 0;
            stickAim.on = false;

            texture = content.Load<Texture2D>("Kube\\KineticKube");
            // set replaces this Y; width and height stay 70.
            rect = new Rectangle(0, 80, 70, 70);
            sourceRect = new Rectangle(0, 0, 100, 100);

            healthBar = new HealthBar();
            healthBar.load(content);

            particle = new Particle();
            particle.load(content);

            jump.X = 0;
            jump.Y = 0;

            jump.checkY = 500;

            sourceRect.X = 0;
            // setPain shows the pain frame for 2 updates.
            painCap = 2;
            painInt = 0;
        }

        //single bounds
        public int leftBounds = 128;
        /// <summary>
        /// Horizontal limits: moving right stops when rect.Right reaches rightBounds, moving left
        /// stops when rect.X reaches leftBounds.
        /// </summary>
        public int rightBounds = 870;

        //must be called after board parameters detected
        public void set(Game1 game1)
        {
            // Jump mode gets a wider right limit; in any other mode the bounds keep their current
            // values.
            if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic ||
                game1.gameState.generalState == GameState.GeneralState.tutorial)
            {
                leftBounds = 128;
                rightBounds = 870;
            }
            else if (game1.gameState.generalState == GameState.GeneralState.singlePlayerJump)
            {
                leftBounds = 128;
                rightBounds = 1100;
            }

            alive = true;
            // Starting above the screen in the jumping state makes updateJump drop the kube onto
            // the level.
            rect.Y = -400;
            rect.X = leftBounds + 20;
            speed = 13;
            // Setting oldRect equal to rect means the first step sees no earlier overlap.
            oldRect = rect;


            healthBar.set();
            particle.set();

            sourceRect.X = 0;

            jump.X = 0;


            // With speed 13 this is -169 and jump.X is 0, the apex of the curve, so the round
            // begins with a fall and no rise. The first updateJump gives X = 0.8, Y = (int)0.64 -
            // 169 = -169, so no movement, and later updates move down ever faster.
            jump.checkY = -(speed * speed);

            state = State.jumping;

            //sticky aim
            stickAim.set();
        }
        public float movement = 0;

        private Color blue = Color.Blue;

        //setup methods for jumps
        public bool liftOff(Game1 game1, int startpoint)
        {

            //down
            if (startpoint == -speed)
            {
                // A startpoint of -speed starts a full jump from the ground: X = -13 gives Y = 169
                // - 169 = 0, matching checkY. The first update gives X = -12.2, Y = (int)148.84 -
                // 169 = -21, so the kube rises 21 pixels. It keeps rising more slowly until X
                // passes 0 at Y = -169, then falls. Any other startpoint than -speed or 0 changes
                // nothing, and the method returns true in every case.
                sourceRect.X = 100;

                state = State.jumping;


                jump.X = startpoint;
                jump.Y = 0;
                jump.checkY = 0;
            }
            //up
            else if (startpoint == 0)
            {
                // A startpoint of 0 starts at the apex, which is used when the kube walks off an
                // edge, so it only falls.
                sourceRect.X = 100;

                state = State.jumping;

                jump.X = startpoint;
                jump.Y = 0;

                jump.checkY = -(speed * speed);
            }

            return true;
        }


        /// <summary>
        /// A button counts only on the update it goes from released to pressed. The buttons are
        /// tried in order and only the first newly pressed one is tested, so a new A press in the
        /// air returns false even if a shoulder button was also newly pressed.
        /// </summary>
        public bool startJump(Game1 game1)
        {

            if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
            {
                if (state == State.onFloor)
                {
                    liftOff(game1, -speed);
                    return true;
                }
            }
            else if (game1.pad[0].Buttons.LeftShoulder == ButtonState.Pressed && game1.oldPad[0].Buttons.LeftShoulder == ButtonState.Released)
            {
                if (state == State.onFloor)
                {
                    liftOff(game1, -speed);
                    return true;
                }
            }
            else if (game1.pad[0].Buttons.RightShoulder == ButtonState.Pressed && game1.oldPad[0].Buttons.RightShoulder == ButtonState.Released)
            {
                if (state == State.onFloor)
                {
                    liftOff(game1, -speed);
                    return true;
                }
            }

            return false;
        }


        //boardParams must be passed as well as some particle methods
        public bool updateJump(Game1 game1)
        {
            // Returns true when the kube lands on a platform or meets one on the way up, otherwise
            // false.
            if (state == State.jumping)
            {
                jump.X += 0.8f;

                // X*X is truncated before subtracting, so near the apex (X below 1) Y stays at
                // -169 and the kube hangs for an update.
                jump.Y = (int)(jump.X * jump.X) - (speed * speed);

                //down
                if (jump.checkY < jump.Y)
                {
                    //move pixels until at the end of the jump, colliding with the floor ends after rotation and would leave kube inside floor
                    for (int i = jump.checkY; i < jump.Y; i++)
                    {
                        // checkY counts only the pixels actually moved, so a return partway
                        // through leaves the rest to be caught up on the next update.
                        jump.checkY++;

                        oldRect = rect;
                        rect.Y += 1;//y increase goes down

                        //checck if fell off map
                        if (rect.Bottom >= 720)
                        {
                            // Falling to the bottom of the 720-pixel screen zeroes health, which
                            // updateHealth turns into the explosion on its next call.
                            healthBar.health = 0;
                            speed = 0;
                            break;
                        }

                        if (game1.gameState.generalState == GameState.GeneralState.singlePlayerJump)
                        {
                            if (game1.singleJump.difficulty == SingleJump.Difficulty.casual)
                            {
                                // In casual jump mode the extra jump platform is tested before the
                                // building platforms, with the same fresh-entry rule.
                                if (rect.Intersects(game1.singleJump.jumpPlatform.rect) && !oldRect.Intersects(game1.singleJump.jumpPlatform.rect))
                                {
                                    //splat noise
                                    game1.sounds.kinetic.jumpLanding.play(game1.music);

                                    //vibrate
                                    game1.setBigVibration(game1.playerIndex[0], .55f);

                                    // The kube is left one pixel inside the platform, and that
                                    // overlap is what the edge tests in moveLeftAndRight use to
                                    // know it is standing there.
                                    state = State.onFloor;
                                    sourceRect.X = 0;

                                    //sticky aim
                                    stickAim.set();

                                    // break out
                                    return true;
                                }
                            }
                        }

                        // Only live platforms count. A landing needs the kube to overlap now but
                        // not one pixel earlier, so it lands on crossing a platform's edge, not
                        // while already inside one.
                        for (int k = 0; k < game1.buildings.numPlatforms; k++)
                        {
                            if (game1.buildings.platforms[k].alive)
                            {
                                if (rect.Intersects(game1.buildings.platforms[k].rect) && !oldRect.Intersects(game1.buildings.platforms[k].rect))
                                {
                                    //splat noise
                                    game1.sounds.kinetic.jumpLanding.play(game1.music);

                                    //vibrate
                                    game1.setBigVibration(game1.playerIndex[0], .55f);

                                    state = State.onFloor;
                                    sourceRect.X = 0;

                                    //sticky aim
                                    stickAim.set();

                                    // break out
                                    return true;
                                }
                            }
                        }
                    }
                }
                //up
                else if (jump.checkY > jump.Y)
                {
                    // Rising also moves one pixel at a time. The first entry into a live platform
                    // returns true but leaves state as jumping, so the jump carries on from the
                    // next update.
                    for (int i = jump.checkY; i > jump.Y; i--)
                    {
                        jump.checkY--;

                        oldRect = rect;
                        rect.Y -= 1;

                        for (int k = 0; k < game1.buildings.numPlatforms; k++)
                        {
                            if (game1.buildings.platforms[k].alive)
                            {
                                if (rect.Intersects(game1.buildings.platforms[k].rect) && !oldRect.Intersects(game1.buildings.platforms[k].rect))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            // Reached when not jumping, when this update's move ended with no landing or contact,
            // or after falling off the screen.
            return false;
        }
        public void updateHealth(Game1 game1)
        {
            // In two-kube mode both kubes end up at the lower of their two health values, but only
            // while the purple kube has a connected pad or is run by the CPU.
            if (game1.gameState.generalState == GameState.GeneralState.multiKinetic)
            {
                //transfer health between the two kubes
                if (game1.padAlive[game1.purpleKube.gamePadInt] || game1.purpleKube.aI.cpuControlled)
                {
                    if (game1.purpleKube.healthBar.health < healthBar.health)
                    {
                        healthBar.health = game1.purpleKube.healthBar.health;
                    }
                }
            }

            if (state != State.particles)
            {
                // Runs once per death; after the switch to particles this whole block is skipped.
                if (healthBar.health <= 0)
                {
                    game1.sounds.kinetic.exploding.play(game1.music);
                    game1.setBigVibration(game1.playerIndex[0], 1.5f);

                    healthBar.health = 0;
                    particle.spawn(rect);
                    // The particles state makes draw show the burst in place of the body.
                    state = State.particles;

                    //move off screen so cds update not run anymore
                    rect.X = -rect.Width;
                }
                else
                {
                    // Clamps any health above the 132 maximum.
                    if (healthBar.health > healthBar.maxHealth)
                    {
                        healthBar.health = healthBar.maxHealth;
                    }
                }
            }

            //always with this rect
            healthBar.updateHealthPosition(rect);
        }

        /// <summary>
        /// Shows the pain frame for 14 updates instead of painCap's 2.
        /// </summary>
        public void setPainLong()
        {
            painInt = 14;
        }
        public void setPain()
        {
            painInt = painCap;
        }
        /// <summary>
        /// Each update in pain shows frame 200; on the update the count reaches 0, the floor or air
        /// frame comes back according to state.
        /// </summary>
        public void updatePain()
        {
            //proper source
            if (painInt > 0)
            {
                sourceRect.X = 200;

                painInt--;

                if (painInt == 0)
                {
                    if (state == State.onFloor)
                    {
                        sourceRect.X = 0;
                    }
                    else if (state == State.jumping)
                    {
                        sourceRect.X = 100;
                    }
                    else if (sourceRect.X == 0)
                        sourceRect.X = 0;
                }
            }
        }

        /// <summary>
        /// Picks a signed movement for this update from the d-pad or left stick (d-pad first, then
        /// stick), scales it by speed, and moves the kube one pixel at a time within the bounds.
        /// Right moves can start a fall off a platform's edge; left moves only check the bounds.
        /// </summary>
        public void moveLeftAndRight(Game1 game1)
        {

            //sticky aim
            if (game1.pad[0].DPad.Right == ButtonState.Pressed)
            {
                for (int i = 0; i < game1.buildings.numPlatforms; i++)
                {
                    if (game1.buildings.platforms[i].alive)
                    {
                        if (rect.Intersects(game1.buildings.platforms[i].rect))
                        {
                            // The kube counts as near the platform's right edge when its right
                            // side is within speed + 1 pixels of it. For a platform ending at 500,
                            // width 70 and speed 13 the test is X > 416, so its right side is past
                            // 486.
                            if (rect.X > game1.buildings.platforms[i].rect.Right - rect.Width - (speed + 1))
                            {
                                stickAim.start();
                            }
                        }
                    }
                }

                //if sucessfull, go, updates aftern everytime the check collide and returns true for the rest of the jump, should stop while this
                //is active
                if (stickAim.update())
                {
                    // Once StickyAim has run out, or was never armed, the d-pad gives full right
                    // movement.
                    movement = 1;
                }
                else
                {
                    // While StickyAim counts, the kube is pushed one step left instead, holding it
                    // back from the edge for timerCap updates.
                    movement = -1;
                }

            }
            else if (game1.pad[0].ThumbSticks.Left.X > .1f) //go right
            {
                for (int i = 0; i < game1.buildings.numPlatforms; i++)
                {
                    if (game1.buildings.platforms[i].alive)
                    {
                        if (rect.Intersects(game1.buildings.platforms[i].rect))
                        {
                            if (rect.X > game1.buildings.platforms[i].rect.Right - rect.Width - (speed + 1))
                            {
                                stickAim.start();
                            }
                        }
                    }
                }

                if (stickAim.update())
                {
                    // Stick movement keeps its tilt, so a tilt of 0.5 gives 0.5 before scaling.
                    movement = 1 * game1.pad[0].ThumbSticks.Left.X;
                }
                else
                {
                    movement = -1;
                }
            }
            else if (game1.pad[0].DPad.Left == ButtonState.Pressed)//go left
            {
                movement = -1;
            }
            else if (game1.pad[0].ThumbSticks.Left.X < -.1f) //go left
            {
                // The tilt is negative here, giving a leftward step count in proportion to it.
                movement = 1 * game1.pad[0].ThumbSticks.Left.X;
            }
            else
            {
                movement = 0;
            }



            //apply speed
            movement *= speed + .5f;

            // movement was scaled by speed + 0.5. Full right gives 13.5, clamped to 13 steps; a
            // stick tilt of 0.5 gives 6.75, and the loop i < 6.75 runs 7 one-pixel steps. Any
            // positive value moves at least one pixel.
            if (movement > 0)
            {
                movement = MathHelper.Clamp(movement, 1, speed);

                //bound checks after movement is added and update every step of the way
                for (int i = 0; i < movement; i++)
                {
                    // oldRect is refreshed every pixel so the edge test below compares against one
                    // step earlier.
                    oldRect = rect;
                    if (rect.Right < rightBounds)
                        rect.X += 1;

                    //if in the air, need to check to see if collided with platform
                    for (int k = 0; k < game1.buildings.numPlatforms; k++)
                    {
                        if (game1.buildings.platforms[k].alive)
                        {
                            // Overlapping a live platform one step earlier but not now means the
                            // kube has walked off its edge, so it starts falling from the apex.
                            if (!rect.Intersects(game1.buildings.platforms[k].rect) && oldRect.Intersects(game1.buildings.platforms[k].rect))//was colliding with the floor vertically not now though then go back
                            {
                                liftOff(game1, 0);
                                // Forces the pixel loop to end, so the kube moves no further this
                                // update after leaving the platform.
                                i = (int)movement + 1;

                                break;
                            }
                        }
                    }
                }
            }
            else if (movement < 0)
            {
                // Full left gives -13.5, clamped to -13, and the loop runs 13 steps; a tilt of
                // -0.2 gives -2.7 and three steps.
                movement = MathHelper.Clamp(movement, -speed, -1);

                for (int i = 0; i > movement; i--)
                {
                    oldRect = rect;
                    if (rect.X > leftBounds)
                        rect.X -= 1;
                }
            }
        }

        //draw at the right order in the game1 run
        public void draw(SpriteBatch spriteBatch)
        {
            // The burst draws each live particle as a blue circle whose opacity follows its alpha
            // out of 255. Otherwise a living kube draws its health bar, then the body frame chosen
            // by sourceRect.
            if (state == State.particles)
            {
                for (int i = 0; i < particle.numberof; i++)
                {
                    if (particle.alive[i])
                    {

                        spriteBatch.Draw(particle.texture, particle.position[i], null, blue * (particle.alpha[i] / 255.0f), 0, Vector2.Zero, particle.size[i], SpriteEffects.None, 0);

                    }
                }
            }
            else
            {
                if (alive)
                {
                    // The black back box is drawn first, so the green bar drawn second shows
                    // inside its 2-pixel border.
                    spriteBatch.Draw(healthBar.whiteTexture, healthBar.backRect, Color.Black);
                    spriteBatch.Draw(healthBar.whiteTexture, healthBar.forwardRect, Color.Green);

                    //kube body
                    spriteBatch.Draw(texture, rect, sourceRect, Color.White);
                }
            }
        }
    };
};
