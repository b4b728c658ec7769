/*
 * Drives one cube fighter that either a gamepad or a built-in computer opponent controls. The cube
 * walks between horizontal bounds, jumps along a parabola, lands on live platforms from the shared
 * Game1 buildings, loses health and finally bursts into fading particles. load must run once to
 * create the nested helpers and particle arrays, then set resets each round. The update methods
 * move rect one pixel at a time so that every step can be tested against platforms using the
 * rect/oldRect pair. Game1 supplies pads, platforms, the laser and the other kube, and the AI
 * struct works on this object through game1.purpleKube.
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
    /// <summary>
    /// The nested helpers are structs held in fields of this class, so calls such as
    /// healthBar.set() or stickAim.update() change the stored value in place rather than a copy.
    /// </summary>
    public class PurpleKube
    {
        /// <summary>
        /// One generator shared by every instance and by the nested structs, which can use this
        /// private static field because they are nested inside the class.
        /// </summary>
        private static Random random = new Random();

        public Texture2D texture;
        /// <summary>
        /// rect is the on-screen position and size, 70 by 70 after load.
        /// </summary>
        public Rectangle rect;
        /// <summary>
        /// Holds rect as it was before the latest one-pixel step; platform tests read "intersects
        /// now but not before" as touching a platform and "not now but before" as walking off it.
        /// </summary>
        public Rectangle oldRect;
        /// <summary>
        /// Picks a 100-pixel-wide frame of the Rackets sheet: X 0 while standing, 100 while
        /// jumping, 200 while in pain; draw scales that frame into rect.
        /// </summary>
        public Rectangle sourceRect;
        
        public bool alive;
        public int speed;
        /// <summary>
        /// Index into game1.pad, oldPad, padAlive and playerIndex, so it selects both the
        /// controller read and the controller rumbled.
        /// </summary>
        public int gamePadInt = 2;
        /// <summary>
        /// Signed horizontal input for the current frame, later reused as a pixel count once it has
        /// been scaled by speed.
        /// </summary>
        public float movement = 0;
        private Color orange = Color.Orange;
        /// <summary>
        /// rect.X is not stepped below leftBounds and rect.Right is not stepped past rightBounds;
        /// set changes rightBounds according to the game mode.
        /// </summary>
        public int leftBounds = 128;
        public int rightBounds = 870;

        public ArtificialIntelligence aI;

        /// <summary>
        /// painInt counts down the frames the pain frame stays shown; painCap is the short length
        /// that setPain uses.
        /// </summary>
        public int painInt;
        public int painCap;

        /// <summary>
        /// onFloor allows a new jump, jumping runs the parabola in updateJump, and particles means
        /// the kube has exploded so only its particles are drawn.
        /// </summary>
        public State state;
        public enum State
        { 
            onFloor,
            jumping,
            particles,
        }

        #region Aim Locking Properties
        // locks aim on platforms for a few frames
        public StickyAim stickAim;

        //initialize the structure
        public struct StickyAim
        {
            /// <summary>
            /// timer counts lock frames up to timerCap; on records that the lock has been triggered
            /// since the last set.
            /// </summary>
            public int timer;
            public int timerCap;
            public bool on;

            //sets aim to default and not locked
            public void set()
            {
                on = false;
                timer = 0;
            }

            //activates locked aim
            public void start()
            {
                // Arms only from the reset state; once triggered, on stays true and timer stays at
                // the cap until set runs again, which happens on each landing, so the lock fires
                // once per landing.
                if (on == false && timer == 0)
                {
                    on = true;
                }
            }

            //returns the switch to the calling cpu
            public bool update()
            {
                if (on == true)
                {
                    // With timerCap 2, update returns false for the first two calls after start
                    // and true after that while on stays set; when the lock is off it always
                    // returns true.
                    if (timer < timerCap)
                    {
                        timer += 1;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                return true;
            }
        }
        #endregion

        #region Jump Properties
        public Jump jump;
        //initializes structure
        public struct Jump
        {
            /// <summary>
            /// checkY is the vertical offset already applied to rect, Y is the offset the parabola
            /// asks for this frame, and X is the parabola's parameter, which rises 0.8 each frame.
            /// </summary>
            public int checkY;
            public float X;
            public int Y;
        }
        #endregion

        #region Particle Properties
        //particle explosion for when the kube dies
        public Particle particle;
        //initialized armada of particles
        public struct Particle
        {
            public Texture2D texture;
            public bool[] alive;
            public Vector2[] direction;
            public Vector2[] position;
            public float[] size;
            /// <summary>
            /// Each particle's death is decided in update by alpha and fader.
            /// </summary>
            public int[] life;
            public int[] minLife;
            public int[] maxlife;
            public int speed;
            /// <summary>
            /// fader is how many alpha units a particle loses per frame.
            /// </summary>
            public int[] fader;
            public float[] alpha;
            /// <summary>
            /// numberof is fixed at 40 in load, and spawn lays out exactly 8 rows of 5, so the grid
            /// depends on that count.
            /// </summary>
            public int numberof;
            public bool moveOn;

            //loads  particle content
            public void load(ContentManager content)
            {
                // load must run before set, spawn or update, because those methods index these
                // arrays.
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
                    // Size 1 draws the circle at its texture size, so the grid spacing in spawn
                    // equals the texture's width and height.
                    size[i] = 1;
                    life[i] = 0;
                    minLife[i] = 10;
                    maxlife[i] = 15;
                    fader[i] = 7;
                    position[i] = Vector2.Zero;
                    alpha[i] = 255f;
                }
            }
            //sets the particle
            public void set()
            {
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = false;
                    // Random.Next excludes its upper limit, so with speed 7 each component lies in
                    // -7..6 pixels per frame; a particle can draw a zero vector and fade in place.
                    direction[i].X = random.Next(-speed, speed);
                    direction[i].Y = random.Next(-speed, speed);
                }
            }

            //spawns particles
            public void spawn(Rectangle kubeRect)
            {
                // Lays the particles out as a grid from the kube's top-left corner: particle i
                // goes to column i mod 5 and row i / 5. For example, i = 12 sits 2 texture widths
                // right and 2 texture heights down.
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = true;
                    // Opacity is restored on every spawn, so a later explosion is visible again
                    // after an earlier one faded out.
                    alpha[i] = 255f;
                    if (i < 5)
                    {
                        position[i].X = kubeRect.X + (i * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y;
                        continue;
                    }
                    if (i < 10)
                    {
                        position[i].X = kubeRect.X + ((i - 5) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (size[i] * texture.Height);
                        continue;
                    }
                    if (i < 15)
                    {
                        position[i].X = kubeRect.X + ((i - 10) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (2 * (size[i] * texture.Height));
                        continue;
                    }
                    if (i < 20)
                    {
                        position[i].X = kubeRect.X + ((i - 15) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (3* (size[i] * texture.Height));
                        continue;
                    }
                    if (i < 25)
                    {
                        position[i].X = kubeRect.X + ((i - 20) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (4 * (size[i] * texture.Height));
                        continue;
                    }
                    if (i < 30)
                    {
                        position[i].X = kubeRect.X + ((i - 25) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (5 * (size[i] * texture.Height));
                        continue;
                    }
                    if (i < 35)
                    {
                        position[i].X = kubeRect.X + ((i - 30) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (6 * (size[i] * texture.Height));
                        continue;
                    }
                    // Indices 35 to 39 form the eighth and last row.
                    position[i].X = kubeRect.X + ((i - 35) * (size[i] * texture.Width));
                    position[i].Y = kubeRect.Y + (7 * (size[i] * texture.Height));
                }
            }

            //updates particle
            public bool update()
            {
                // Starts true and is cleared by any particle still alive after its update, so it
                // reports whether the whole burst has finished.
                moveOn = true;
                for (int i = 0; i < numberof; i++)
                {
                    //if alive, moves in its vector
                    if (alive[i] == true)
                    {
                        // direction is in pixels per frame and is fixed from set until the next
                        // set.
                        position[i] += direction[i];

                        // Removes one alpha unit per pass, fader times per frame. With fader 7,
                        // alpha goes 255, 248, and so on down to 3 after 36 frames; on the 37th
                        // frame it hits exactly 0 after three passes, so the particle dies and the
                        // loop stops.
                        for (int j = 0; j < fader[i]; j++)
                        {
                            if (alpha[i] > 0)
                            {
                                alpha[i] -= 1;
                                if (alpha[i] == 0)
                                {
                                    alive[i] = false;
                                    break;
                                }
                            }
                        }
                    }
                    //if any particle is still alive, particle system can't end
                    if(alive[i] == true)
                    {
                        moveOn = false;
                    }
                }

                // True only once every particle has faded; until then the burst keeps running.
                if (moveOn == true)
                {
                    //game grabs this and ends the particle function
                    return true;
                }
                return false;
            }
        }

        #endregion

        #region Health Bar Properties
        public HealthBar healthBar;
        //initializes structure
        public struct HealthBar
        {
            /// <summary>
            /// health is also the front bar's width in pixels; maxHealth caps it in updateHealth.
            /// </summary>
            public int health;
            public int maxHealth;
            public Rectangle backRect;
            public Rectangle forwardRect;
            public Texture2D whiteTexture;

            //loads content
            public void load(ContentManager content)
            {
                // The back bar is 136 by 20 and the front bar 132 by 16, which leaves a 2-pixel
                // border around a full bar of health 132.
                backRect = new Rectangle(0, 0, 136, 20);
                forwardRect = new Rectangle(0, 0, 132, 16);
                whiteTexture = content.Load<Texture2D>("whitebox");
            }

            // sets health to full and sets its position
            public void set()
            { 
                health = 132;
                maxHealth = health;
                // Parks both bars just left of x 0 until updateHealthPosition places them over the
                // kube.
                backRect.X = -backRect.Width;
                forwardRect.X = -forwardRect.Width;
            }

            //positions the health bars to the kube
            public void updateHealthPosition(Rectangle kubeRect)
            {
                // The green bar's width equals the health value, so 66 health draws a half-length
                // bar.
                forwardRect.Width = health;

                // Centres the back bar over the kube, 30 pixels above it. A kube at X 200, Y 300
                // and width 70 gives a bar at X 200 - 68 + 35 = 167 and Y 300 - 30 = 270.
                backRect.X = kubeRect.X - (backRect.Width / 2) + (kubeRect.Width / 2);
                backRect.Y = kubeRect.Y - (int)(backRect.Height * 1.5f);

                forwardRect.X = backRect.X + 2;
                forwardRect.Y = backRect.Y + 2;
            }
        }

        #endregion

        //sets everything in the kube and is loaded
        public void load(ContentManager content)
        {
            // Creates the helpers and loads textures; set calls into healthBar and particle, so
            // this must run first.
            aI = new ArtificialIntelligence();
            aI.load(content);

            stickAim = new StickyAim();
            // A lock of two frames; see StickyAim.update.
            stickAim.timerCap = 2;
            stickAim.timer = 0;
            stickAim.on = false;

            texture = content.Load<Texture2D>("Kube\\Rackets");
            rect = new Rectangle(0, 80, 70, 70);
            // The sheet's frames are 100 by 100, drawn shrunk into the 70 by 70 rect.
            sourceRect = new Rectangle(0, 0, 100, 100);

            healthBar = new HealthBar();
            healthBar.load(content);

            particle = new Particle();
            particle.load(content);

            jump.X = 0;
            jump.Y = 0;
            jump.checkY = 500;

            sourceRect.X = 0;

            // setPain holds the pain frame for two updates.
            painCap = 2;
            painInt = 0;
        }
        
        //resets the purple kube
        public void set(Game1 game1)
        {
            // Only these two modes change the bounds; any other general state keeps whatever
            // bounds were set last.
            if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic)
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
            // Starts 400 pixels above the top edge with speed 13 and the jump at its apex. On the
            // first update jump.X is 0.8 and Y is -169, equal to checkY, so the kube does not rise
            // and then falls onto the first live platform it enters or to y 720.
            rect.Y = -400;
            rect.X = leftBounds + 90;
            speed = 13;
            // Syncing oldRect keeps the first collision test from comparing against a position
            // left over from the previous round.
            oldRect = rect;

            healthBar.set();
            // New random particle directions for each round.
            particle.set();

            sourceRect.X = 0;

            jump.X = 0;
            jump.checkY = -(speed * speed);
            state = State.jumping;

            stickAim.set();
        }

        //alt set sets ai character if there isn't a player ready
        public void setNoPlayer3(Game1 game1)
        {
            // checkCPU sets cpuControlled from whether this kube's pad is connected. In the
            // kinetic single-player mode that result is overridden to manual control and the kube
            // is put straight into onFloor, so startJump accepts a jump without a landing first.
            aI.checkCPU(game1);
            if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic)
            {
                aI.cpuControlled = false;
                state = State.onFloor;
            }
        }



        //triggers the kube to start jumping
        public bool liftOff(Game1 game1, int startpoint)
        {
            #region if startpoint is negative speed, the kube jumps up from the floor
            // Only two start points are handled: -speed begins a full jump below the apex, and 0
            // begins at the apex so the kube only falls. Any other value changes nothing, and true
            // is returned in every case.
            if (startpoint == -speed)
            {
                //sets sheet to jumping
                sourceRect.X = 100;
                //state is jumping
                state = State.jumping;

                //jumpX animates the kube's jump, from one point to another (startpoint = where kube is, 
                //endpoint is where the requested jump is;
                jump.X = startpoint;
                //Y is the jump, which is jump height decrease at the start and going upwards to the apex before coming back down
                jump.Y = 0;
                // checkY 0 means rect already sits at offset 0, the point the jump starts from.
                jump.checkY = 0;
            }
            #endregion
            #region run on floor, kube jumps of a platform to fall further down
            else if (startpoint == 0)
            {
                sourceRect.X = 100;
                state = State.jumping;

                jump.X = startpoint;
                jump.Y = 0;
                // checkY -169 equals the apex value, so the fall starts slowly: X 0.8 gives Y -169
                // with no move, and X 1.6 gives -167, a 2-pixel drop.
                jump.checkY = -(speed * speed);
            }
            #endregion
            return true;
        }

        //will give kube the green light to lift off (which is in liftOff)
        public bool startJump(Game1 game1)
        {
            // For the CPU, aiJump decides and calls liftOff itself; its result is not passed on,
            // so this path always returns false.
            if (aI.cpuControlled == true)
            {
                if (aI.aiJump(game1))
                {

                }
            }
            else
            {
                //A button
                if (game1.pad[gamePadInt].Buttons.A == ButtonState.Pressed && game1.oldPad[gamePadInt].Buttons.A == ButtonState.Released)
                {
                    // A button counts only on the frame it goes from released to pressed, and only
                    // while on the floor. Because of the else-if chain, a fresh A press made off
                    // the floor also skips the shoulder checks for that frame.
                    if (state == State.onFloor)
                    {
                        liftOff(game1, -speed);
                        return true;
                    }
                }
                //jump buttons
                else if (game1.pad[gamePadInt].Buttons.LeftShoulder == ButtonState.Pressed && game1.oldPad[gamePadInt].Buttons.LeftShoulder == ButtonState.Released)
                {
                    if (state == State.onFloor)
                    {
                        liftOff(game1, -speed);
                        return true;
                    }
                }
                else if (game1.pad[gamePadInt].Buttons.RightShoulder == ButtonState.Pressed && game1.oldPad[gamePadInt].Buttons.RightShoulder == ButtonState.Released)
                {
                    if (state == State.onFloor)
                    {
                        liftOff(game1, -speed);
                        return true;
                    }
                }
            }
            return false;
        }
        
        //updates jump
        public bool updateJump(Game1 game1)
        {
            #region controls and commands jump function, how it translates into graphics
            // Returns true when the kube lands on a platform or bumps into one while rising, and
            // false otherwise.
            if (state == State.jumping)
            {
                jump.X += 0.8f;
                // The cast truncates X squared before speed squared is subtracted. With speed 13,
                // Y runs from 0 down to -169 at X 0 and then grows past 0, so a fall keeps going
                // until something stops it.
                jump.Y = (int)(jump.X * jump.X) - (speed * speed);

                //kube is coming down
                if (jump.checkY < jump.Y)
                {
                    // Moves down one pixel for each unit between checkY and Y and tests every
                    // pixel, so a large drop in one frame cannot skip over a thin platform.
                    for (int i = jump.checkY; i < jump.Y; i++)
                    {
                        jump.checkY++;

                        oldRect = rect;
                        rect.Y += 1;

                        //if the kube hits the bottom, its dead
                        if (rect.Bottom >= 720)
                        {
                            healthBar.health = 0;
                            speed = 0;
                            break;
                        }

                        //jump world has a different jump platform and a 2 person mechanic
                        //second person for that is down in the aiCpu function
                        if (game1.gameState.generalState == GameState.GeneralState.singlePlayerJump)
                        {
                            // Checked before the building platforms, and only in the casual
                            // difficulty of the jump mode.
                            if (game1.singleJump.difficulty == SingleJump.Difficulty.casual)
                            {
                                if (rect.Intersects(game1.singleJump.jumpPlatform.rect) && !oldRect.Intersects(game1.singleJump.jumpPlatform.rect))
                                {
                                    game1.sounds.kinetic.jumpLanding.play(game1.music);
                                    game1.setBigVibration(game1.playerIndex[gamePadInt], .55f);
                                    state = State.onFloor;
                                    sourceRect.X = 0;
                                    stickAim.set();
                                    return true;
                                }
                            }
                        }

                        //checks the platforms in the game, and sees if kube comes into contact. truns the kube on floor
                        for (int i2 = 0; i2 < game1.buildings.numPlatforms; i2++)
                        {
                            if (game1.buildings.platforms[i2].alive)
                            {
                                // Counts as a landing only on the pixel where the kube first
                                // overlaps a live platform; a kube that already overlapped one on
                                // the previous pixel keeps falling.
                                if (rect.Intersects(game1.buildings.platforms[i2].rect) && !oldRect.Intersects(game1.buildings.platforms[i2].rect))
                                {
                                    // A landing gives the CPU a new random walk target, plays the
                                    // landing sound, rumbles the pad at 0.55, shows the standing
                                    // frame and re-arms the aim lock.
                                    aI.setChoiceX(i2, game1);
                                    game1.sounds.kinetic.jumpLanding.play(game1.music);
                                    game1.setBigVibration(game1.playerIndex[gamePadInt], .55f);
                                    state = State.onFloor;
                                    sourceRect.X = 0;
                                    stickAim.set();
                                    return true;
                                }
                            }
                        }
                    }
                }
                //kube is rising
                else if (jump.checkY > jump.Y)
                {
                    // Rises one pixel at a time. On the first pixel that newly overlaps a live
                    // platform it stops for this frame with the state still jumping, and the next
                    // frame continues from the saved checkY.
                    for (int i = jump.checkY; i > jump.Y; i--)
                    {
                        jump.checkY--;

                        oldRect = rect;
                        rect.Y -= 1;

                        //if there is not a collision, it will continue
                        for (int i2 = 0; i2 < game1.buildings.numPlatforms; i2++)
                        {
                            if (game1.buildings.platforms[i2].alive)
                            {
                                if (rect.Intersects(game1.buildings.platforms[i2].rect) && !oldRect.Intersects(game1.buildings.platforms[i2].rect))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            return false;
        }


        //updates health per frame, and triggers explosion of kube if it dies
        public void updateHealth(Game1 game1)
        {
            //health can be taken away from BlueKube from being rammed or being shot with PurpleBeam
            if (game1.kube.healthBar.health < healthBar.health)
            {
                // After this step this kube's health is at most game1.kube's health; a higher
                // value there is never copied up.
                healthBar.health = game1.kube.healthBar.health;
            }

            // Once the kube has exploded, this branch is skipped, so the sound, rumble and spawn
            // run only a single time.
            if (state != State.particles)
            {
                #region if health is depleted, animates demolition of kube
                // spawn must run before rect is moved, because the particle grid is placed from
                // rect; afterwards rect sits one width left of x 0.
                if (healthBar.health <= 0)
                {
                    //triggers the exploding sound effect
                    game1.sounds.kinetic.exploding.play(game1.music);
                    //activates a brief vibration
                    game1.setBigVibration(game1.playerIndex[gamePadInt], 1.5f);
                    //health is cleared out
                    healthBar.health = 0;

                    //triggers the explosion animations and cancels main sprite
                    particle.spawn(rect);
                    state = State.particles;
                    rect.X = -rect.Width;
                }
                #endregion
                #region locks health of kube at maximum
                else if (healthBar.health > healthBar.maxHealth)
                {
                    // Keeps health from exceeding the 132 set in HealthBar.set, which is also the
                    // bar's full width.
                    healthBar.health = healthBar.maxHealth;
                }
                #endregion
            }

            //health draws off the top of the purplekube (passing in the kube)
            healthBar.updateHealthPosition(rect);
        }


        //kube animation, its different pre-jump, on in air, after landing and substituting for upcoming jumps on run
        public void setPainLong()
        {
            // Holds the pain frame for 14 calls of updatePain.
            painInt = 14;
        }

        public void setPain()
        {
            painInt = painCap;
        }

        public void updatePain()
        {
            // While the count runs, the pain frame at X 200 is shown; when it reaches 0 the frame
            // goes back to standing or jumping according to state.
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
                    {
                        sourceRect.X = 0;
                    }                    
                }
            }

        }



        //movement to the side, CPU character controls are here for movement and such
        public void moveLeftAndRight(Game1 game1)
        {
            if (aI.cpuControlled == true)
            {
                aI.moveToPosition(game1);
            }
            else
            {
                #region directional pad movement, sets movement left and right if d-pad is activated
                // Holding right while overlapping a live platform with rect.X past Right - width -
                // speed - 1 arms the aim lock. For a platform ending at 500, with width 70 and
                // speed 13, that means rect.X above 416. While the lock runs, the right input is
                // replaced by -1, so the kube moves left instead.
                if (game1.pad[gamePadInt].DPad.Right == ButtonState.Pressed)
                {
                    for (int i = 0; i < game1.buildings.numPlatforms; i++)
                    {
                        if (game1.buildings.platforms[i].alive)
                        {
                            if (rect.Intersects(game1.buildings.platforms[i].rect))
                            {
                                if (rect.X > game1.buildings.platforms[i].rect.Right - rect.Width - speed - 1)
                                {
                                    stickAim.start();
                                }
                            }
                        }
                    }

                    if (stickAim.update())
                    {
                        movement = 1;
                    }
                    else
                    {
                        movement = -1;
                    }
                }
                else if (game1.pad[gamePadInt].ThumbSticks.Left.X > 0.10f)
                {
                    // Same as the d-pad case, but the tilt sets the strength; tilts of 0.10 or
                    // less count as no input.
                    for (int i = 0; i < game1.buildings.numPlatforms; i++)
                    {
                        if (game1.buildings.platforms[i].alive)
                        {
                            if (rect.Intersects(game1.buildings.platforms[i].rect))
                            {
                                if (rect.X > game1.buildings.platforms[i].rect.Right - rect.Width - speed - 1)
                                {
                                    stickAim.start();
                                }
                            }
                        }
                    }

                    if (stickAim.update())
                    {
                        movement = 1 * game1.pad[gamePadInt].ThumbSticks.Left.X;
                    }
                    else
                    {
                        movement = -1;
                    }
                }
                else if (game1.pad[gamePadInt].DPad.Left == ButtonState.Pressed)
                {
                    movement = -1;
                }
                else if (game1.pad[gamePadInt].ThumbSticks.Left.X < -0.10f)
                {
                    movement = 1 * game1.pad[gamePadInt].ThumbSticks.Left.X;
                }
                else
                {
                    movement = 0;
                }
                #endregion

                // Scales the input to pixels. A d-pad press gives 13.5 at speed 13, which the
                // clamp cuts to 13. A 0.5 tilt gives 6.75, and the loop, running while i < 6.75,
                // takes 7 one-pixel steps.
                movement *= speed + .5f;

                //sets movement either right or left
                if (movement > 0)
                {
                    // The lower clamp of 1 means any rightward input moves at least one pixel.
                    movement = MathHelper.Clamp(movement, 1, speed);
                    for (int i = 0; i < movement; i++)
                    {
                        oldRect = rect;

                        if (rect.Right < rightBounds)
                        {
                            rect.X += 1;
                            for (int i2 = 0; i2 < game1.buildings.numPlatforms; i2++)
                            {
                                if (game1.buildings.platforms[i2].alive)
                                {
                                    // Walking off a live platform, with overlap before the step
                                    // and none after, starts a fall from the apex via liftOff(0);
                                    // i is pushed past movement to end the stepping.
                                    if (!rect.Intersects(game1.buildings.platforms[i2].rect) && oldRect.Intersects(game1.buildings.platforms[i2].rect))
                                    {
                                        liftOff(game1, 0);
                                        i = (int)movement + 1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (movement < 0)
                {
                    // A d-pad left gives -13.5, clamped to -13, so 13 steps; each step only checks
                    // leftBounds.
                    movement = MathHelper.Clamp(movement, -speed, -1);
                    for (int i = 0; i > movement; i--)
                    {
                        oldRect = rect;

                        if (rect.X > leftBounds)
                        {
                            rect.X -= 1;
                        }
                    }
                }
            }
        }





        //draws kube graphics on screen, if health is zero, it draws the explosion of the kube's death
        public void draw(SpriteBatch spriteBatch)
        {
            // After death, only the live particles are drawn; the bars and the kube sprite are
            // skipped.
            if (state == State.particles)
            {
                for (int i = 0; i < particle.numberof; i++)
                {
                    if (particle.alive[i] == true)
                    {
                        // Orange tinted by alpha / 255, so alpha 255 is opaque and 127.5 is half
                        // transparent; size scales the circle texture.
                        spriteBatch.Draw(particle.texture, particle.position[i], null, orange * (particle.alpha[i] / 255), 0, Vector2.Zero, particle.size[i], SpriteEffects.None, 0);
                    }
                }
            }
            else if (alive == true)
            {
                // Drawing order matters: the black back bar first, the green front bar over it,
                // then the kube frame from sourceRect scaled into rect.
                spriteBatch.Draw(healthBar.whiteTexture, healthBar.backRect, Color.Black);
                spriteBatch.Draw(healthBar.whiteTexture, healthBar.forwardRect, Color.Green);
                spriteBatch.Draw(texture, rect, sourceRect, Color.White);
            }
        }

        #region Artificial Intelligence
        //initializes struct
        public struct ArtificialIntelligence
        {
            /// <summary>
            /// cpuControlled makes moveLeftAndRight and startJump hand control to this struct.
            /// </summary>
            public bool cpuControlled;
            /// <summary>
            /// choiceX is the X the CPU walks toward when no laser is active.
            /// </summary>
            public int choiceX;
            /// <summary>
            /// safeJump is how many pixels from a platform's right edge the CPU starts its jump.
            /// </summary>
            public int safeJump;

            //loads cpu stuff
            public void load(ContentManager content)
            {
                safeJump = 50;
                cpuControlled = true;
                //from beginning to game, kube is passive/dead center until first jump
                choiceX = random.Next(25, 50);
            }

            //checks to see if a player is connected before updating AI
            public void checkCPU(Game1 game1)
            {
                // Reads the pad slot of game1.purpleKube; a disconnected pad hands the kube to the
                // CPU.
                if (game1.padAlive[game1.purpleKube.gamePadInt] == false)
                {
                    cpuControlled = true;
                }
                else
                {
                    cpuControlled = false;
                }
            }

            //cpu picks a random spot around itself to move to
            public void setChoiceX(int platformTouching, Game1 game1)
            {
                // The target is drawn from 400 pixels left of the left edge to 400 right of the
                // right edge; a kube at X 300 with width 70 gets -100..769. Because moveToPosition
                // stops at the bounds, a target beyond them leaves the kube pressed against that
                // bound until the next landing.
                choiceX = random.Next(game1.purpleKube.rect.X - 400, game1.purpleKube.rect.Right + 400);
            }

            //determines whether the kube should jump off the platform it is on
            public bool aiJump(Game1 game1)
            {
                if (cpuControlled == true)
                {
                    for (int i = 0; i < game1.buildings.numPlatforms; i++)
                    {
                        // A CPU kube standing on a live platform jumps once its left edge passes
                        // Right - width - 50; for a platform ending at 500 that is rect.X above
                        // 380.
                        if (game1.purpleKube.rect.Intersects(game1.buildings.platforms[i].rect) && game1.buildings.platforms[i].alive && game1.purpleKube.state == State.onFloor)
                        {
                            if (game1.purpleKube.rect.X > game1.buildings.platforms[i].rect.Right - game1.purpleKube.rect.Width - safeJump)
                            {
                                game1.purpleKube.liftOff(game1, -game1.purpleKube.speed);
                                return true;
                            }
                        }

                        if (game1.buildings.platforms[i].alive == true)
                        {
                            // Leaving a live platform since the last call starts a fall from the
                            // apex and ends the scan.
                            if (!game1.purpleKube.rect.Intersects(game1.buildings.platforms[i].rect) && game1.purpleKube.oldRect.Intersects(game1.buildings.platforms[i].rect))
                            {
                                game1.purpleKube.liftOff(game1, 0);
                                break;
                            }
                        }
                    }
                    //the next step can tell if the kube walked off a platform
                    game1.purpleKube.oldRect = game1.purpleKube.rect;
                }
                return false;
            }

            //kube moves underneath the beam, fires beam at angle, and where beam is going kube move to that spot
            public void moveToPosition(Game1 game1)
            {
                if (cpuControlled == true)
                {
                    // Reacts to the laser only while its rail is down and the ray is in one of
                    // three states; with the rail down and the ray in any other state, the kube
                    // does not move this frame.
                    if (game1.laserBeam.laserRailState == LaserBeam.LaserRailState.railDown)
                    {
                        if (game1.laserBeam.laserRay.state == LaserBeam.LaserState.laserDanger ||
                            game1.laserBeam.laserRay.state == LaserBeam.LaserState.laserWidening ||
                            game1.laserBeam.laserRay.state == LaserBeam.LaserState.laserShortening)
                        {
                            if (game1.laserBeam.laserRay.type == LaserBeam.LaserType.green ||
                                game1.laserBeam.laserRay.type == LaserBeam.LaserType.purple)
                            {
                                #region target kube toward laser beam since the beam is direct
                                // Takes up to speed one-pixel steps per frame, comparing the
                                // kube's left edge with the beam's centre; a step that makes
                                // aiJump start a jump ends the stepping.
                                for (int i = 0; i < game1.purpleKube.speed; i++)
                                {
                                    if (game1.purpleKube.rect.X > game1.laserBeam.laserRay.rect.Center.X)
                                    {
                                        if (game1.purpleKube.rect.X > game1.purpleKube.leftBounds)
                                        {
                                            game1.purpleKube.rect.X -= 1;
                                            if (aiJump(game1))
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else if (game1.purpleKube.rect.X < game1.laserBeam.laserRay.rect.Center.X)
                                    {
                                        if (game1.purpleKube.rect.Right < game1.purpleKube.rightBounds)
                                        {
                                            game1.purpleKube.rect.X += 1;
                                            if (aiJump(game1))
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                            else if (game1.laserBeam.laserRay.type == LaserBeam.LaserType.red)
                            {
                                #region target kube opposite to the laser beam because the laser deceives to the other direction
                                // For a red beam only the beam's centre matters: at or left of X
                                // 540 the kube moves right, otherwise left, until it reaches a
                                // bound.
                                for (int i = 0; i < game1.purpleKube.speed; i++)
                                {
                                    if (game1.laserBeam.laserRay.rect.Center.X <= 540)
                                    {
                                        if (game1.purpleKube.rect.Right < game1.purpleKube.rightBounds)
                                        {
                                            game1.purpleKube.rect.X += 1;
                                            if (aiJump(game1))
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (game1.purpleKube.rect.X > game1.purpleKube.leftBounds)
                                        {
                                            game1.purpleKube.rect.X -= 1;
                                            if (aiJump(game1))
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                #endregion 
                            }
                        }
                    }
                    else
                    {
                        #region no beams? moving back and forth to even the odds
                        // With the rail up, the kube walks toward choiceX and stops once rect.X
                        // equals it; each landing picks a new choiceX.
                        for (int i = 0; i < game1.purpleKube.speed; i++)
                        {
                            if (game1.purpleKube.rect.X < choiceX)
                            {
                                if (game1.purpleKube.rect.Right < game1.purpleKube.rightBounds)
                                {
                                    game1.purpleKube.rect.X += 1;
                                    if (aiJump(game1))
                                    {
                                        break;
                                    }
                                }
                            }
                            else if (game1.purpleKube.rect.X > choiceX)
                            {
                                if (game1.purpleKube.rect.X > game1.purpleKube.leftBounds)
                                {
                                    game1.purpleKube.rect.X -= 1;
                                    if (aiJump(game1))
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        #endregion
                    }
                }
            }
        }
        #endregion
    }
}
