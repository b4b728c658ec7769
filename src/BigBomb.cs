/*
 * Runs a two-part bomb sequence. Two halves fall from above the screen to meet at the centre,
 * colour-cycling detonators spawn and hunt random points while draining planes they touch, and the
 * halves then either lift away once every detonator has burst, or slide outward and fire a
 * tracking laser. Game1 calls load once, set to reset, and Initiate to start. After that it calls
 * update each frame, which updates the left half and then the right half; both read and advance
 * the shared state field through game1.bigBomb. The static random, activeDetonators and
 * easyTurnOffBool are shared by every nested struct, and draw renders straight from the same
 * struct fields.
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
    public class BigBomb
    {
        /// <summary>
        /// The phase both halves read from game1.bigBomb each frame, so the two halves act on one
        /// shared phase rather than tracking their own. Body.initiate sets it to falling.
        /// </summary>
        public State state;
        public enum State { falling, action, rising, expanding, shooting };
        public Body leftBody;
        public Body rightBody;
        public GreenCircle greenCircle;
        /// <summary>
        /// A fixed pool of numDetonators slots. Only the first activeDetonators of them are updated
        /// and drawn.
        /// </summary>
        public Detonator[] detonator;
        public int numDetonators = 20;
        static Random random = new Random();
        /// <summary>
        /// Static so Body and Detonator code can read it without an instance. set resets it to 1
        /// and Initiate raises it to the clamped difficulty.
        /// </summary>
        public static int activeDetonators = 0;
        /// <summary>
        /// Written each action-phase frame by the left half's detonator scan: true only when every
        /// active detonator has finished. The right half reads whatever the left half left here,
        /// which is why the left must update first. Detonator.moveTowards also writes it.
        /// </summary>
        public static bool easyTurnOffBool;
        public enum DetonatorState { chasing, particles, none };
        bool endLeft, endRight;

        /// <summary>
        /// Must run once before set, Initiate or draw. It allocates the detonator array and every
        /// struct's arrays and textures, and set would hit null arrays without it.
        /// </summary>
        public void load(ContentManager content)
        {
            detonator = new Detonator[numDetonators];
            for (int i = 0; i < numDetonators; i++)
            {
                detonator[i] = new Detonator();
                detonator[i].load(content);
            }
            greenCircle = new GreenCircle();
            greenCircle.load(content);
            leftBody = new Body();
            leftBody.loadLeft(content);
            rightBody = new Body();
            rightBody.loadRight(content);
        }

        /// <summary>
        /// Returns every part to hidden or dead without reloading content. Particle directions are
        /// rolled again here, and activeDetonators drops to 1 until Initiate overrides it.
        /// </summary>
        public void set()
        {
            for (int i = 0; i < numDetonators; i++)
            {
                detonator[i].set();
            }
            activeDetonators = 1;
            greenCircle.set();
            leftBody.set();
            rightBody.set();
        }

        /// <summary>
        /// Clamps difficulty to the pool size: a difficulty of 25 gives 20 and a difficulty of 3
        /// gives 3. Zero or below makes every detonator loop run no times. Each half's initiate
        /// calls the tick sound's play and sets the phase to falling.
        /// </summary>
        public void Initiate(int difficulty, Game1 game1)
        {
            activeDetonators = difficulty;
            if (activeDetonators > numDetonators) activeDetonators = numDetonators;
            greenCircle.initiate();
            leftBody.initiate(this, game1.sounds, game1.music);
            rightBody.initiate(this, game1.sounds, game1.music);
        }

        /// <summary>
        /// Both halves are updated every frame whatever the other returned. The method returns true
        /// only in a frame where both report done, which happens in the rising phase once each
        /// half's bottom edge is at or above the screen top.
        /// </summary>
        public bool update(Game1 game1)
        {
            endLeft = false;
            endRight = false;
            // The left half must go first. In the action phase the right half reads
            // easyTurnOffBool as the left half set it, and in rising the right half copies the
            // left half's Y.
            if (leftBody.update(game1)) endLeft = true;
            if (rightBody.update(game1)) endRight = true;
            if (endLeft && endRight) return true;
            return false;
        }

        /// <summary>
        /// Layering follows call order: the circle at the back, then the right half, then the left
        /// half, with detonators on top. Within each half the laser sits above the gun line and
        /// below the gun and body.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            if (greenCircle.alive)
            {
                spriteBatch.Draw(greenCircle.texture, greenCircle.rect, Color.White);
            }
            if (rightBody.alive)
            {
                spriteBatch.Draw(rightBody.gun.gunLineTexture, rightBody.gun.gunLineRect, Color.White);
                if (rightBody.gun.laser.alive)
                {
                    // Multiplying the colour by alpha/255 fades the beam. An alpha of 150 draws it
                    // at about 0.59 strength.
                    spriteBatch.Draw(rightBody.gun.laser.texture, rightBody.gun.laser.rect, rightBody.gun.laser.color * (rightBody.gun.laser.alpha / 255f));
                }
                // The longer Draw overload is used only to pass facing, which flips the right gun
                // horizontally. Zero rotation, zero origin and depth 0 otherwise match the left
                // gun's plain draw.
                spriteBatch.Draw(rightBody.gun.gunTexture, rightBody.gun.gunRect, null, Color.White, 0f, Vector2.Zero, rightBody.gun.facing, 0f);
                spriteBatch.Draw(rightBody.texture, rightBody.rect, Color.White);
            }
            if (leftBody.alive)
            {
                spriteBatch.Draw(leftBody.gun.gunLineTexture, leftBody.gun.gunLineRect, Color.White);
                if (leftBody.gun.laser.alive)
                {
                    spriteBatch.Draw(leftBody.gun.laser.texture, leftBody.gun.laser.rect, leftBody.gun.laser.color * (leftBody.gun.laser.alpha / 255f));
                }
                spriteBatch.Draw(leftBody.gun.gunTexture, leftBody.gun.gunRect, Color.White);
                spriteBatch.Draw(leftBody.texture, leftBody.rect, Color.White);
            }
            // Draws the same slots the left half updates. Slots in the none state draw nothing.
            for (int i = 0; i < activeDetonators; i++)
            {
                if (detonator[i].alive)
                {
                    switch (detonator[i].state)
                    {
                        case DetonatorState.chasing:
                            spriteBatch.Draw(detonator[i].texture, detonator[i].rect, detonator[i].color);
                            // The black back bar is 4 px larger than the coloured bar in each
                            // dimension, so the coloured bar shows with a 2 px border.
                            spriteBatch.Draw(detonator[i].healthbar.whiteTexture, detonator[i].healthbar.backRect, Color.Black);
                            spriteBatch.Draw(detonator[i].healthbar.whiteTexture, detonator[i].healthbar.forwardRect, detonator[i].color);
                            break;
                        case DetonatorState.particles:
                            // Each live particle is tinted with the detonator's current cycling
                            // colour and faded by its own alpha.
                            for (int j = 0; j < detonator[i].particles.numberof; j++)
                            {
                                if (detonator[i].particles.alive[j])
                                {
                                    spriteBatch.Draw(detonator[i].particles.texture, detonator[i].particles.position[j], detonator[i].color * (detonator[i].particles.alpha[j] / 255f));
                                }
                            }
                            break;
                        case DetonatorState.none:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A 10 px tall white strip whose width starts at zero and is reset to zero by set.
        /// </summary>
        public struct Connector
        {
            public Texture2D texture;
            public Rectangle rect;

            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>("whitebox");
                rect = new Rectangle(0, 0, 0, 10);
            }

            public void set()
            {
                rect.Width = 0;

            }
        }

        /// <summary>
        /// A marker that rides with the halves while they fall and rise. It is drawn only while
        /// alive, and the right half hides it when it spawns detonators at its spot.
        /// </summary>
        public struct GreenCircle
        {
            public Texture2D texture;
            public Rectangle rect;
            public int ySpeed;
            public bool alive;
            /// <summary>
            /// The offset from a half's top edge. Its X equals the 580 hard-coded in updateFall,
            /// and (580, 342) is also the spawn point passed to Detonator.initiate.
            /// </summary>
            public Vector2 disposition;

            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>("Bigbomb\\greenCircle");
                rect = new Rectangle(0, 0, texture.Width, texture.Height);
                ySpeed = 8;
                disposition = new Vector2(580, 342);
            }

            public void set()
            {
                alive = false;
            }

            public void initiate()
            {
                // Starts fully above the screen; updateFall repositions it on the first falling
                // frame.
                rect.Y = -rect.Height;
                alive = true;
            }

            /// <summary>
            /// Y follows the half passed in, so a half at Y = 0 puts the circle at 342. Both halves
            /// call this each falling or rising frame, and the right half's call, made last,
            /// decides the position.
            /// </summary>
            public void updateFall(Body body)
            {
                rect.X = 580;
                rect.Y = (int)(disposition.Y + body.rect.Y);
            }
        }

        /// <summary>
        /// An enemy that moves from chasing to particles to none. alive is cleared on the first
        /// update made in the none state.
        /// </summary>
        public struct Detonator
        {
            public Texture2D texture;
            public Rectangle rect;
            public Vector2 speed;
            public Color color;
            /// <summary>
            /// The Reached flags hold each channel's direction in changeColors: true counts up and
            /// false counts down. They start false, so every channel first fades down.
            /// </summary>
            public bool alive, redReached, greenReached, blueReached;
            public int redChanger, greenChanger, blueChanger;
            public RandomPosition destination;
            public Particle particles;
            public DetonatorState state;
            public HealthBar healthbar;

            /// <summary>
            /// Starting channels are random in 0..254 because Next excludes its upper bound. Speeds
            /// are 1..3 px per axis per frame and colour steps are 1 or 2 per channel per frame.
            /// rect is half the texture size, so the sprite draws at half scale.
            /// </summary>
            public void load(ContentManager content)
            {
                particles.loadEnemy(content);
                healthbar.load(content);
                texture = content.Load<Texture2D>("Bigbomb\\bombControl");
                rect = new Rectangle(0, 0, texture.Width / 2, texture.Height / 2);
                color = Color.White;
                color.R = (byte)random.Next(0, 255);
                color.G = (byte)random.Next(0, 255);
                color.B = (byte)random.Next(0, 255);
                speed = new Vector2(random.Next(1, 4), random.Next(1, 4));
                redChanger = random.Next(1, 3);
                greenChanger = random.Next(1, 3);
                blueChanger = random.Next(1, 3);
            }

            /// <summary>
            /// Moves the byte up to changer steps toward 255 or 0, checking the bound before each
            /// step so it never wraps. On reaching an end it flips the flag through ref and stops
            /// for this call. Example: rising from 254 with changer 2, the first step gives 255,
            /// the second sees 255, sets the flag false and returns 255, and the next call starts
            /// descending.
            /// </summary>
            public byte changeColors(ref bool boolean, byte colorByte, int changer)
            {
                if (boolean)
                {
                    for (int x = 0; x < changer; x++)
                    {
                        if (colorByte < 255)
                            colorByte += 1;
                        else
                        {
                            boolean = false;
                            return colorByte;
                        }
                    }
                }
                else
                {
                    for (int x = 0; x < changer; x++)
                    {
                        if (colorByte > 0)
                            colorByte -= 1;
                        else
                        {
                            boolean = true;
                            return colorByte;
                        }
                    }
                }
                return colorByte;
            }

            /// <summary>
            /// Clears only alive and the particle burst. State, health and position are refreshed
            /// by initiate.
            /// </summary>
            public void set()
            {
                particles.set();
                alive = false;
            }

            /// <summary>
            /// Places the detonator at random inside a texture-sized box whose corner is (x, y).
            /// Because rect is half the texture, the spawn range spans about half a texture on each
            /// axis. Also picks a first target, restores health to 108 and starts chasing.
            /// </summary>
            public void initiate(int x, int y)
            {
                destination.choosePosition(rect.Width, rect.Height);
                state = DetonatorState.chasing;
                healthbar.set();
                alive = true;
                rect.X = random.Next(x, x + texture.Width - rect.Width);
                rect.Y = random.Next(y, y + texture.Height - rect.Height);
            }

            /// <summary>
            /// Steps one pixel at a time, up to speed.X steps on X and then speed.Y steps on Y per
            /// frame, so it never overshoots. When an axis already matches its target, a new
            /// destination is chosen and that axis stops for the frame. A target chosen during the
            /// X pass is the one the Y pass then heads for. Example: X at 100, target 102, speed 3:
            /// it steps to 101, then 102, then the third step finds a match and picks a new target.
            /// </summary>
            public void moveTowards()
            {
                easyTurnOffBool = true;
                for (int x = 0; x < speed.X; x++)
                {
                    if (rect.X < destination.goTo.X)
                    {
                        rect.X += 1;
                        easyTurnOffBool = false;
                    }
                    else if (rect.X > destination.goTo.X)
                    {
                        rect.X -= 1;
                        easyTurnOffBool = false;
                    }
                    else
                    {
                        destination.choosePosition(rect.Width, rect.Height);
                        easyTurnOffBool = true;
                        break;
                    }
                }

                for (int x = 0; x < speed.Y; x++)
                {
                    if (rect.Y < destination.goTo.Y)
                    {
                        rect.Y += 1;
                        easyTurnOffBool = false;
                    }
                    else if (rect.Y > destination.goTo.Y)
                    {
                        rect.Y -= 1;
                        easyTurnOffBool = false;
                    }
                    else
                    {
                        destination.choosePosition(rect.Width, rect.Height);
                        easyTurnOffBool = true;
                        break;
                    }
                }

            }

            /// <summary>
            /// Each frame of overlap costs the plane and the detonator one point each, repeated for
            /// every plane touched. A fresh 108-point detonator under a single plane therefore
            /// reaches zero after 108 frames of contact.
            /// </summary>
            public void damagePlanes(Game1 game1)
            {
                for (int x = 0; x < game1.planes.numPlanes; x++)
                {
                    if (game1.planes.player[x].state == Planes.PlaneState.alive)
                    {
                        if (rect.Intersects(game1.planes.player[x].rect))
                        {
                            game1.setBigVibration(game1.playerIndex[x], 0.7f);
                            game1.planes.player[x].healthBar.health--;
                            healthbar.health--;
                            game1.planes.player[x].setPain();
                            game1.planes.spawnRandomBulletParticles(x, game1);
                        }
                    }
                }
            }
            /// <summary>
            /// Returns true only from the none state, after clearing alive. The left half counts
            /// that return as the detonator being finished. In chasing, health is checked before
            /// this frame's damage is applied, so a detonator hitting zero bursts on the following
            /// frame. Colours keep cycling during the burst because the particles are tinted with
            /// them.
            /// </summary>
            public bool update(Game1 game1)
            {
                switch (state)
                {
                    case DetonatorState.chasing:
                        updateHealth(game1);
                        damagePlanes(game1);
                        moveTowards();
                        break;
                    case DetonatorState.particles:
                        // Once no particle is alive the state becomes none, and the next update
                        // reports completion.
                        if (particles.update()) state = DetonatorState.none;
                        break;
                    default:
                        alive = false;
                        return true;
                }
                color.R = changeColors(ref redReached, color.R, redChanger);
                color.G = changeColors(ref greenReached, color.G, greenChanger);
                color.B = changeColors(ref blueReached, color.B, blueChanger);

                return false;
            }

            /// <summary>
            /// At zero or below, health is clamped, a burst is spawned at the current rect, and
            /// rect is moved to -Width so the sprite and its bar leave the play area. Above
            /// maxHealth, health is clamped down. The bar is repositioned on every call, including
            /// straight after that move.
            /// </summary>
            public void updateHealth(Game1 game1)
            {
                if (alive)
                {
                    if (healthbar.health <= 0)
                    {
                        healthbar.health = 0;
                        particles.spawn(rect);
                        state = DetonatorState.particles;
                        rect.X = -rect.Width;
                    }
                    else if (healthbar.health > healthbar.maxHealth)
                    {
                        healthbar.health = healthbar.maxHealth;
                    }
                }

                healthbar.updateHealthPosition(rect);
            }
        }
        /// <summary>
        /// Parallel arrays indexed by particle number. loadEnemy or loadBullet sizes them all to
        /// numberof, and the other methods assume one of the two has run.
        /// </summary>
        public struct Particle
        {
            public Texture2D texture;
            public bool[] alive;
            public Vector2[] direction;
            public Vector2[] position;
            public float[] size;
            public int[] life;
            public int[] minLife;
            public int[] maxlife;
            public int speed;
            public int[] fader;
            public float[] alpha;
            public int numberof;
            public bool moveOn;

            /// <summary>
            /// 40 particles whose direction components come from speed 3. Alpha drops 3 per frame,
            /// so a particle vanishes after 255 / 3 = 85 frames.
            /// </summary>
            public void loadEnemy(ContentManager content)
            {
                numberof = 40;
                texture = content.Load<Texture2D>("whiteCircle");
                alive = new bool[numberof];
                direction = new Vector2[numberof];
                size = new float[numberof];
                life = new int[numberof];
                minLife = new int[numberof];
                maxlife = new int[numberof];
                speed = 3;
                fader = new int[numberof];
                position = new Vector2[numberof];
                alpha = new float[numberof];

                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = false;
                    direction[i] = Vector2.Zero;
                    size[i] = 1;
                    life[i] = 0;
                    minLife[i] = 20;
                    maxlife[i] = 30;
                    fader[i] = 3;
                    position[i] = Vector2.Zero;
                    alpha[i] = 255;
                }
            }
            /// <summary>
            /// 15 particles with speed 5 and a fade of 9 per frame. Since 255 = 28 × 9 + 3, a
            /// particle vanishes on its 29th frame.
            /// </summary>
            public void loadBullet(ContentManager content)
            {
                numberof = 15;
                texture = content.Load<Texture2D>("whiteCircle");
                alive = new bool[numberof];
                direction = new Vector2[numberof];
                size = new float[numberof];
                life = new int[numberof];
                minLife = new int[numberof];
                maxlife = new int[numberof];
                speed = 5;
                fader = new int[numberof];
                position = new Vector2[numberof];
                alpha = new float[numberof];

                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = false;
                    direction[i] = Vector2.Zero;
                    size[i] = 1;
                    life[i] = 0;
                    minLife[i] = 20;
                    maxlife[i] = 30;
                    fader[i] = 9;
                    position[i] = Vector2.Zero;
                    alpha[i] = 255;
                }
            }
            /// <summary>
            /// Rolls integer directions with Next's exclusive upper bound, giving -3..2 per
            /// component for speed 3. The directions persist, so every spawn until the next set
            /// reuses them. A particle that rolls (0, 0) stays where it spawned.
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
            /// X is drawn from 0..speed-1, so bullet particles never move left.
            /// </summary>
            public void setBullet()
            {
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = false;
                    direction[i].X = random.Next(0, speed);
                    direction[i].Y = random.Next(-speed, speed);
                }
            }
            /// <summary>
            /// Stacks every particle at the rect's left edge, halfway down its height.
            /// </summary>
            public void spawnBullet(Rectangle bulletRect)
            {
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = true;
                    alpha[i] = 255;
                    position[i].X = bulletRect.X;
                    position[i].Y = bulletRect.Y + (bulletRect.Height / 2);
                }
            }

            /// <summary>
            /// Lays particles in rows of 10, one texture-sized cell each, with the row given by i /
            /// 10. The 40 enemy particles form a 10 × 4 grid from the rect's top-left corner; for
            /// example, i = 23 lands in column 3 of row 2. Indexes of 70 or more keep their
            /// previous position.
            /// </summary>
            public void spawn(Rectangle kubeRect)
            {
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = true;
                    alpha[i] = 255;

                    if (i < 10)
                    {
                        position[i].X = kubeRect.X + ((i) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y;
                    }
                    else if (i < 20)
                    {
                        position[i].X = kubeRect.X + ((i - 10) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (size[i] * texture.Height);
                    }
                    else if (i < 30)
                    {
                        position[i].X = kubeRect.X + ((i - 20) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (2 * (size[i] * texture.Height));
                    }
                    else if (i < 40)
                    {
                        position[i].X = kubeRect.X + ((i - 30) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (3 * (size[i] * texture.Height));
                    }
                    else if (i < 50)
                    {
                        position[i].X = kubeRect.X + ((i - 40) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (4 * (size[i] * texture.Height));
                    }
                    else if (i < 60)
                    {
                        position[i].X = kubeRect.X + ((i - 50) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (5 * (size[i] * texture.Height));
                    }
                    else if (i < 70)
                    {
                        position[i].X = kubeRect.X + ((i - 60) * (size[i] * texture.Width));
                        position[i].Y = kubeRect.Y + (6 * (size[i] * texture.Height));
                    }
                }
            }

            /// <summary>
            /// Moves and fades each live particle, then returns true when none is alive after the
            /// pass. A burst that was never spawned also returns true at once. The exact == 0 test
            /// works because alpha drops in whole steps from 255.
            /// </summary>
            public bool update()
            {
                moveOn = true;
                for (int x = 0; x < numberof; x++)
                {
                    if (alive[x])
                    {
                        position[x] += direction[x];

                        for (int j = 0; j < fader[x]; j++)
                        {
                            if (alpha[x] > 0)
                            {
                                alpha[x]--;
                                if (alpha[x] == 0)
                                {
                                    alive[x] = false;
                                    break;
                                }
                            }
                        }
                    }
                    // Any surviving particle blocks completion for this frame.
                    if (alive[x]) moveOn = false;
                }
                if (moveOn)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The coloured bar's width in pixels equals health, so a full 108 fills the 108 px bar
        /// inside the 112 px back bar.
        /// </summary>
        public struct HealthBar
        {
            public int health, maxHealth;
            public Rectangle backRect, forwardRect;
            public Texture2D whiteTexture;

            public void load(ContentManager content)
            {
                backRect = new Rectangle(0, 0, 112, 20);
                forwardRect = new Rectangle(0, 0, 108, 16);
                whiteTexture = content.Load<Texture2D>("whitebox");
            }

            /// <summary>
            /// Puts both bars off the left edge until the first updateHealthPosition call.
            /// </summary>
            public void set()
            {
                health = 108;
                maxHealth = health;
                backRect.X = -backRect.Width;
                forwardRect.X = -forwardRect.Width;
            }

            /// <summary>
            /// Centres the back bar over the rect and places it 30 px (20 × 1.5) above the rect's
            /// top. Example: rect X = 600 and Width = 40 give a back bar X of 600 − 56 + 20 = 564
            /// and a coloured bar X of 566.
            /// </summary>
            public void updateHealthPosition(Rectangle kubeRect)
            {
                forwardRect.Width = health;
                backRect.X = kubeRect.X - (backRect.Width / 2) + (kubeRect.Width / 2);
                backRect.Y = kubeRect.Y - (int)(backRect.Height * 1.5f);
                forwardRect.X = backRect.X + 2;
                forwardRect.Y = backRect.Y + 2;
            }
        }



        /// <summary>
        /// One half of the bomb. directionChar decides the role: the right half ends falling and
        /// starts shooting, and the left half updates the detonators.
        /// </summary>
        public struct Body
        {
            public Gun gun;
            public bool alive;
            public char directionChar;
            public Texture2D texture;
            public Rectangle rect;
            public int xDestination;
            public int xSpeed, ySpeed;


            public void loadLeft(ContentManager content)
            {
                directionChar = 'l';
                gun.loadLeft(content);
                texture = content.Load<Texture2D>("Bigbomb\\left");
                rect = new Rectangle(0, 0, texture.Width, texture.Height);
                // Leaves 150 px of the left half visible at the screen's left edge once it has
                // slid out.
                xDestination = -rect.Width + 150;
                xSpeed = 5;
                ySpeed = 8;
            }
            public void loadRight(ContentManager content)
            {
                directionChar = 'r';
                gun.loadRight(content);
                texture = content.Load<Texture2D>("Bigbomb\\right");
                rect = new Rectangle(0, 0, texture.Width, texture.Height);
                // The right half slides until its left edge is at x = 1130, keeping 150 px on
                // screen.
                xDestination = 1280 - 150;
                xSpeed = 5;
                ySpeed = 8;
            }

            public void set()
            {
                alive = false;
                gun.laser.set();
            }
            /// <summary>
            /// The halves start just above the screen and meet at x = 640: the left half's right
            /// edge and the right half's left edge both sit there.
            /// </summary>
            public void initiate(BigBomb bigbomb,Sounds sounds, Music music)
            {
                sounds.bigBomb.tickTick.play(music);
                gun.initiate();
                alive = true;
                rect.Y = -rect.Height;
                if (directionChar == 'l') rect.X = (640) - rect.Width;
                else rect.X = 640;
                bigbomb.state = State.falling;
            }
            /// <summary>
            /// Returns true during rising once this half has cleared the screen top. The phase is
            /// read from game1.bigBomb, not from a local copy.
            /// </summary>
            public bool update(Game1 game1)
            {
                switch (game1.bigBomb.state)
                {
                    case State.falling:
                        // Drops up to ySpeed (8) px per frame while the top edge is above 0, and
                        // the gun moves down with it.
                        for (int x = 0; x < ySpeed; x++)
                        {
                            if (rect.Y < 0)
                            {
                                rect.Y += 1;
                                gun.moveDown();
                            }
                            else
                            {
                                // Only the right half ends falling. When its top reaches 0 it
                                // spawns the active detonators at the circle's spot and switches
                                // to action. The circle is hidden inside that loop, so only when
                                // at least one detonator is active. The left half at 0 just idles
                                // through the loop.
                                if (directionChar == 'r')
                                {
                                    for (int i = 0; i < BigBomb.activeDetonators; i++)
                                    {
                                        game1.bigBomb.detonator[i].initiate(580, 342);
                                        game1.bigBomb.greenCircle.alive = false;
                                    }
                                    game1.bigBomb.state = BigBomb.State.action;
                                    break;
                                }

                            }

                        }

                        // Both halves call this; the right half's later call sets the final
                        // position.
                        game1.bigBomb.greenCircle.updateFall(this);

                        break;
                    case State.action:

                        //active detonators = dificulty, updated once a frame by the left body, which runs first
                        if (directionChar == 'l') easyTurnOffBool = true;
                        // Only the left half runs this loop. The flag stays true only if every
                        // active detonator returned true this frame, meaning each was already in
                        // the none state. With no active detonators the flag stays true and rising
                        // starts at once.
                        for (int i = 0; i < BigBomb.activeDetonators && directionChar == 'l'; i++)
                        {
                            if (game1.bigBomb.detonator[i].update(game1))
                            {
                            }
                            else easyTurnOffBool = false;
                        }
                        // The right half sees the flag the left half computed this frame. Once the
                        // left half switches to rising, the right half takes the rising branch in
                        // the same frame.
                        if (easyTurnOffBool)
                        {
                            game1.sounds.bigBomb.tickTick.stop();
                            game1.sounds.bigBomb.lifting.play(game1.music);
                            game1.bigBomb.state = State.rising;
                        }
                        else
                        {
                            // Otherwise both halves slide outward 1 px per frame. The left half
                            // goes from 640 − w to 150 − w and the right from 640 to 1130, 490 px
                            // each, so both arrive on the same frame whatever their widths.
                            if (rect.X > xDestination) rect.X -= 1;
                            else if (rect.X < xDestination) rect.X += 1;
                            else
                            {
                                // The right half starts shooting: its laser spawns at its gun, and
                                // every active detonator's health is zeroed so each bursts on its
                                // next update, which the left half keeps running.
                                if (directionChar == 'r')
                                {
                                    game1.sounds.bigBomb.tickTick.stop();
                                    gun.laser.spawn(gun.gunRect);
                                    game1.bigBomb.state = State.shooting;
                                    for (int i = 0; i < BigBomb.activeDetonators; i++)
                                    {
                                        game1.bigBomb.detonator[i].healthbar.health = 0;
                                    }
                                }

                            }
                        }
                        break;

                    case State.expanding:
                        break;
                    case State.shooting:
                        // Detonators keep updating here so their bursts play out; the return value
                        // is ignored.
                        for (int i = 0; i < BigBomb.activeDetonators && directionChar == 'l'; i++)
                        {
                            if (game1.bigBomb.detonator[i].update(game1))
                            {
                            }
                        }
                        // Each half's gun tracks a plane and updates its laser every frame.
                        gun.update(game1);
                        break;
                    // Handles rising and any phase without its own case. The left half climbs 1 px
                    // per step. The right half copies the left half's Y each step, which depends
                    // on the left having updated first, and its gun still moves up one per step. A
                    // half returns true once its bottom edge is at or above 0.
                    default:
                        for (int x = 0; x < ySpeed; x++)
                        {
                            if (rect.Bottom > 0)
                            {

                                if (directionChar == 'r')
                                {
                                    rect.Y = game1.bigBomb.leftBody.rect.Y;
                                    gun.moveUp();
                                }
                                else
                                {
                                    rect.Y -= 1;
                                    gun.moveUp();
                                }

                            }
                            else
                            {
                                game1.sounds.bigBomb.lifting.stop();
                                return true;
                            }
                        }
                        // The circle keeps riding with the halves as they rise.
                        game1.bigBomb.greenCircle.updateFall(this);
                        break;
                }

                return false;
            }

        }

        /// <summary>
        /// Picks a target with X in 400..1150−width and Y in 80..640−height, with upper bounds
        /// exclusive.
        /// </summary>
        public struct RandomPosition
        {
            public Vector2 goTo;
            public void choosePosition(int width, int height)
            {
                goTo.X = random.Next(400, 1150 - width);
                goTo.Y = random.Next(80, 640 - height);
            }
        }

        /// <summary>
        /// The gun line and gun move together while falling and rising, with the gun's top 344 px
        /// below the line's top. In shooting only gunRect moves, so that offset no longer holds.
        /// </summary>
        public struct Gun
        {
            public Laser laser;
            public char sideChar;
            public Texture2D gunTexture, gunLineTexture;
            public Rectangle gunRect, gunLineRect;
            public int yOffSet;
            public SpriteEffects facing;
            public int speed;

            public void loadLeft(ContentManager content)
            {
                sideChar = 'l';
                speed = 2;
                laser.load(content);
                gunTexture = content.Load<Texture2D>("Bigbomb\\gun");
                gunLineTexture = content.Load<Texture2D>("Bigbomb\\gunLine");
                // The left gun starts at x = 62, the same X where the laser begins.
                gunRect = new Rectangle(62, 0, gunTexture.Width, gunTexture.Height);
                gunLineRect = new Rectangle(62, 0, gunLineTexture.Width, gunLineTexture.Height);
                yOffSet = 344;
                facing = SpriteEffects.None;

            }

            public void loadRight(ContentManager content)
            {
                sideChar = 'r';
                speed = 2;
                laser.load(content);
                gunTexture = content.Load<Texture2D>("Bigbomb\\gun");
                gunLineTexture = content.Load<Texture2D>("Bigbomb\\gunLine");
                // The right gun's right edge sits at x = 1218, where the laser ends (62 + 1156).
                gunRect = new Rectangle(1218 - gunTexture.Width, 0, gunTexture.Width, gunTexture.Height);
                gunLineRect = new Rectangle(1218 - gunTexture.Width, 0, gunLineTexture.Width, gunLineTexture.Height);
                yOffSet = 344;
                facing = SpriteEffects.FlipHorizontally;

            }

            /// <summary>
            /// Puts the line just above the screen and the gun yOffSet below the line's top.
            /// </summary>
            public void initiate()
            {
                laser.set();
                gunLineRect.Y = -gunLineRect.Height;
                gunRect.Y = gunLineRect.Y + yOffSet;
            }

            /// <summary>
            /// moveDown and moveUp change only the line's Y and re-derive the gun's Y, keeping the
            /// offset fixed.
            /// </summary>
            public void moveDown()
            {
                gunLineRect.Y += 1;
                gunRect.Y = gunLineRect.Y + yOffSet;
            }

            public void moveUp()
            {
                gunLineRect.Y -= 1;
                gunRect.Y = gunLineRect.Y + yOffSet;
            }

            /// <summary>
            /// Follows only the first alive plane in index order, because of the break, at up to 2
            /// px per frame, so the laser lags a fast plane. With no plane alive the gun holds
            /// still. The laser stays 36 px below the gun's top, and fade runs even while the laser
            /// is not alive.
            /// </summary>
            public void update(Game1 game1)
            {
                for (int i = 0; i < game1.planes.numPlanes; i++)
                {
                    if (game1.planes.player[i].state == Planes.PlaneState.alive)
                    {
                        for (int x = 0; x < speed; x++)
                        {
                            if (gunRect.Y < game1.planes.player[i].rect.Y) gunRect.Y += 1;
                            else if (gunRect.Y > game1.planes.player[i].rect.Y) gunRect.Y -= 1;
                        }
                        break;
                    }
                }
                laser.updatePosition(gunRect);
                if (laser.alive) laser.damagePlayers(game1);
                laser.fade();

            }
        }

        /// <summary>
        /// A red beam 49 px tall that spans x = 62 to 1218, between the two guns.
        /// </summary>
        public struct Laser
        {
            public Texture2D texture;
            public Rectangle rect;
            public Color color;
            public bool alive;
            public float alpha;
            public bool alphaBool;
            public int alphaFader;
            public int maxAlpha, minAlpha;

            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>("whitebox");
                rect = new Rectangle(62, 0, 1156, 49);
                color = Color.Red;
                // Alpha starts at 150 and climbs first, because alphaBool starts true.
                alpha = 150;
                alphaBool = true;
                alphaFader = 4;
                minAlpha = 100;
                maxAlpha = 190;
            }

            public void set()
            {
                alive = false;
            }
            /// <summary>
            /// Marks the beam alive and aligns it 36 px below the gun's top.
            /// </summary>
            public void spawn(Rectangle gunRect)
            {
                alive = true;
                rect.Y = gunRect.Y + 36;
            }

            public void updatePosition(Rectangle gunRect)
            {
                rect.Y = gunRect.Y + 36;
            }

            /// <summary>
            /// Called each frame while the beam is alive. Every alive plane it overlaps loses one
            /// health point per frame and gets full vibration.
            /// </summary>
            public void damagePlayers(Game1 game1)
            {
                game1.sounds.bigBomb.laser2.playWhenNotPlayingMedium(game1.music);

                for (int x = 0; x < game1.planes.numPlanes; x++)
                {
                    if (game1.planes.player[x].state == Planes.PlaneState.alive)
                    {
                        if (rect.Intersects(game1.planes.player[x].rect))
                        {
                            game1.sounds.bigBomb.laser.playWhenNotPlaying(game1.music);
                            game1.setBigVibration(game1.playerIndex[x], 1f);
                            game1.planes.player[x].healthBar.health--;
                            game1.planes.spawnRandomBulletParticles(x, game1);
                        }
                    }
                }
            }
            /// <summary>
            /// Bounces alpha between 0 and 255 at up to alphaFader (4) per frame, flipping
            /// direction when an end is hit. From 150 it reaches 255 on the 27th frame (150 + 26 ×
            /// 4 = 254, then one more step). From 255 it reaches 0 on the 64th frame.
            /// </summary>
            public void fade()
            {
                if (alphaBool)
                {
                    for (int x = 0; x < alphaFader; x++)
                    {
                        if (alpha < 255)
                        {
                            alpha++;
                        }
                        else
                        {
                            alphaBool = false;
                            break;
                        }
                    }
                }
                else
                {
                    for (int x = 0; x < alphaFader; x++)
                    {
                        if (alpha > 0)
                        {
                            alpha--;
                        }
                        else
                        {
                            alphaBool = true;
                            break;
                        }
                    }
                }
            }
        }

    }
}
