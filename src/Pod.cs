/*
 * Runs a fixed pool of 40 pod enemies that enter from the right edge and zig-zag between a top and
 * bottom bound. They damage player planes on contact and burst into a particle cloud when their
 * health reaches zero. load builds every pod once, setSingle resets them, and Initiate spawns the
 * first `difficulty` pods, capped at the pool size. Each frame, update moves the pods, tests them
 * against game1.planes and reports true once no active pod is alive; draw renders a sprite and
 * health bar, or particles, by state. The static random and colorChangerInt are shared by all
 * pods, so colours follow load order.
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
    public class Pod
    {
        /// <summary>
        /// One generator shared by every pod and particle struct below, since the nested structs
        /// read it directly.
        /// </summary>
        static Random random = new Random();
        /// <summary>
        /// Cycles 0 to 3 across successive PodEnemy.load calls and wraps back to 0 after blue; with
        /// 40 pods it ends a full Pod.load back at 0.
        /// </summary>
        public static int colorChangerInt = 0;

        /// <summary>
        /// Holds one sprite sheet per colour; it is loaded once and passed by value into each pod's
        /// load, which only reads its sizes.
        /// </summary>
        public struct TextureHolder
        {

            public Texture2D redPod;
            public Texture2D yellowPod;
            public Texture2D greenPod;
            public Texture2D bluePod;

            public void load(ContentManager content)
            {
                redPod = content.Load<Texture2D>(@"Pods\redEnemy3");
                yellowPod = content.Load<Texture2D>(@"Pods\yellowEnemy3");
                greenPod = content.Load<Texture2D>(@"Pods\greenEnemy3");
                bluePod = content.Load<Texture2D>(@"Pods\blueEnemy3");
            }

        }
        /// <summary>
        /// A mutable struct kept in the enemy array; callers change it through enemy[i].member,
        /// which edits the array slot, while a local copy would silently lose changes.
        /// </summary>
        public struct PodEnemy
        {
            public HealthBar healthbar;
            public Vector2 speed;
            public bool alive;
            public PodState state;
            public char podColorChar;
            public Color podColor;
            public Rectangle rect;
            public Rectangle sourceRect;
            public Bounds bounds;
            public MoveState moveState;
            public Particle particle;
            public float scale;
            
            public int easyRandomHolder;


            /// <summary>
            /// Sizes every pod from the red sheet, assuming all four sheets share its dimensions.
            /// </summary>
            public void load(ContentManager content, TextureHolder bank)
            {
                scale = 0.34f;
                particle = new Particle();
                particle.loadEnemy(content);

                healthbar = new HealthBar();
                healthbar.load(content);
                // Random.Next excludes the upper bound, so X speed is 3 to 6 and Y speed is 2 to 4
                // pixels per frame; it is drawn here once, not per spawn, so a pod keeps its speed
                // between rounds.
                speed = new Vector2(random.Next(3, 7), random.Next(2, 5));
                bounds = new Bounds();
                bounds.load();
                // The sheet holds two frames side by side: sourceRect takes the left half, and
                // rect draws it at 0.34 scale, so a 200x100 sheet gives a 100x100 source and a
                // 34x34 on-screen pod.
                rect = new Rectangle(0, 0, (int)(scale * bank.redPod.Width / 2), (int)(scale * bank.redPod.Height));
                sourceRect = new Rectangle(0, 0, bank.redPod.Width / 2, bank.redPod.Height);

                // Successive pods get red, yellow, green, blue in turn, driven by the shared
                // static counter.
                if (colorChangerInt == 0)
                {
                    podColorChar = 'r';
                    podColor = Color.Red;
                    colorChangerInt++;
                }
                else if (colorChangerInt == 1)
                {
                    podColorChar = 'y';
                    podColor = Color.Yellow;
                    colorChangerInt++;
                }
                else if (colorChangerInt == 2)
                {
                    podColorChar = 'g';
                    podColor = Color.Green;
                    colorChangerInt++;
                }
                else if (colorChangerInt == 3)
                {
                    podColorChar = 'b';
                    podColor = new Color(0, 255, 252, 255);
                    colorChangerInt = 0;
                }


            }
            /// <summary>
            /// Returns the pod to an idle, invisible state and re-rolls its burst directions for
            /// the next explosion.
            /// </summary>
            public void set()
            {
                particle.set();
                alive = false;
                state = PodState.none;

            }
            /// <summary>
            /// Activates the pod just off the right edge at a random height, then picks one of
            /// three movement patterns.
            /// </summary>
            public void spawn(int difficulty)
            {
                
                state = PodState.alive;
                healthbar.set();
                alive = true;
                rect.X = 1280;
                rect.Y = random.Next(0, 720);
                // The X clamp done here is overwritten two lines down, so only the Y clamp into
                // 80..640 survives.
                updateBounds();
                // Widens the off-screen start band with difficulty, so pods arrive spread out:
                // difficulty 10 gives 450 and X in 1280..1734; the cap is hit from difficulty 56
                // (56*45 = 2520).
                easyRandomHolder = difficulty * 45;
                if (easyRandomHolder > 2500)
                    easyRandomHolder = 2500;
                rect.X = random.Next(1280, 1285 + easyRandomHolder);


                // Two independent rolls: 45% go down, then 90% of the remaining 55% go up (49.5%),
                // and the last 5.5% fly straight.
                if (random.Next(0, 100) < 45)
                {
                    moveState = MoveState.down;
                }
                else if (random.Next(0, 100) < 90)
                {
                    moveState = MoveState.up;
                }
                else
                {
                    moveState = MoveState.straight;
                }


            }
            /// <summary>
            /// Moves the pod left every frame and bounces it vertically, flipping direction at the
            /// top or bottom bound and snapping back inside; left and right bounds are not applied
            /// here.
            /// </summary>
            public void move(Game1 game1)
            {
                switch (moveState)
                {
                    case MoveState.up:
                        rect.X -= (int)speed.X;
                        rect.Y -= (int)speed.Y;

                        if (rect.Y < bounds.top)
                        {
                            moveState = MoveState.down;
                            rect.Y = bounds.top;
                        }

                        // A pod leaving past the left edge simply stops being alive, without
                        // exploding or scoring, because updateHealth skips pods that are not
                        // alive.
                        if (rect.Right < 0)
                            alive = false;

                        break;
                    case MoveState.down:

                        rect.X-=(int)speed.X;
                        rect.Y+=(int)speed.Y;
                        if (rect.Bottom > bounds.bottom)
                        {
                            moveState = MoveState.up;
                            rect.Y = bounds.bottom - rect.Height;
                        }
                        if (rect.Right < 0)
                            alive = false;
                        break;
                    case MoveState.straight:

                        rect.X-=(int)speed.X;
                        if (rect.Right < 0)
                            alive = false;
                        break;
                }

            }
            /// <summary>
            /// Clamps rect into the Bounds box on each axis; it is only called from spawn.
            /// </summary>
            public void updateBounds()
            {
                if (rect.X < bounds.left)
                {
                    rect.X = bounds.left;
                }
                else if (rect.Right > bounds.right)
                {
                    rect.X = bounds.right - rect.Width;
                }
                if (rect.Y < bounds.top)
                {
                    rect.Y = bounds.top;
                }
                else if (rect.Bottom > bounds.bottom)
                {
                    rect.Y = bounds.bottom - rect.Height;
                }

            }
        }
        /// <summary>
        /// The playfield box used for vertical bouncing, inside a 1280x720 screen: 130..1150 wide
        /// and 80..640 tall.
        /// </summary>
        public struct Bounds
        {
            public int top;
            public int bottom;
            public int left;
            public int right;
            public void load()
            {
                top = 80;
                bottom = 640;
                left = 130;
                right = 1150;
            }
        }
        /// <summary>
        /// collisionDamage is subtracted from a plane's health when a pod touches it.
        /// </summary>
        public struct Damage 
        {
            public int collisionDamage;
            public int bulletDamage;
            public void load()
            {
                collisionDamage = 20;
                bulletDamage = 5;
            }
        }
        /// <summary>
        /// A particle burst stored as parallel arrays indexed by particle number; one of the load
        /// methods must run first, because it allocates every array that set, spawn and update
        /// index.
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
            /// Configures a 70-particle burst with speed 8 for enemy explosions; alpha starts at
            /// 255 and fader 9 sets how much it drops per update.
            /// </summary>
            public void loadEnemy(ContentManager content)
            {
                numberof = 70;
                texture = content.Load<Texture2D>(@"whiteCircle");
                alive = new bool[numberof];
                direction = new Vector2[numberof];
                size = new float[numberof];
                life = new int[numberof];
                minLife = new int[numberof];
                maxlife = new int[numberof];
                speed = 8;
                fader = new int[numberof];
                position = new Vector2[numberof];
                alpha = new float[numberof];

                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = false;
                    direction[i] = Vector2.Zero;
                    size[i] = 1f;
                    life[i] = 0;
                    minLife[i] = 20;
                    maxlife[i] = 30;
                    fader[i] = 9;
                    position[i] = Vector2.Zero;
                    alpha[i] = 255f;
                }

            }
            /// <summary>
            /// Same layout as loadEnemy but with 15 particles and speed 5.
            /// </summary>
            public void loadBullet(ContentManager content)
            {
                numberof = 15;
                texture = content.Load<Texture2D>(@"whiteCircle");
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
                    size[i] = 1f;
                    life[i] = 0;
                    minLife[i] = 20;
                    maxlife[i] = 30;
                    fader[i] = 9;
                    position[i] = Vector2.Zero;
                    alpha[i] = 255f;
                }

            }
            /// <summary>
            /// Picks each particle's fixed velocity once, in -speed..speed-1 on both axes (speed 8
            /// gives -8..7), and leaves every particle dead until spawn.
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
            /// Like set, but X is 0..speed-1, so bullet particles only drift right or hold still
            /// horizontally.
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
            /// Starts every particle at the bullet's left edge, halfway down its height, at full
            /// alpha.
            /// </summary>
            public void spawnBullet(Rectangle bulletRect)
            {
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = true;
                    alpha[i] = 255f;
                    position[i].X = bulletRect.X;
                    position[i].Y = bulletRect.Y + bulletRect.Height / 2;
                }
            }
            /// <summary>
            /// Lays the particles out as a grid of up to 7 rows of 10 from the rectangle's
            /// top-left, spaced by the scaled texture size; row is i/10 and column is i%10.
            /// </summary>
            public void spawn(Rectangle kubeRect)
            {
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = true;
                    alpha[i] = 255f;

                    if (i < 10)
                    {
                        // For example, i = 23 lands in the i < 30 branch: X = kubeRect.X + 3 *
                        // width and Y = kubeRect.Y + 2 * height.
                        position[i].X = kubeRect.X + i * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y;

                    }
                    else if (i < 20)
                    {
                        position[i].X = kubeRect.X + (i - 10) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + size[i] * texture.Height;

                    }
                    else if (i < 30)
                    {

                        position[i].X = kubeRect.X + (i - 20) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + 2f * (size[i] * texture.Height);
                    }
                    else if (i < 40)
                    {

                        position[i].X = kubeRect.X + (i - 30) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + 3f * (size[i] * texture.Height);
                    }
                    else if (i < 50)
                    {

                        position[i].X = kubeRect.X + (i - 40) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + 4f * (size[i] * texture.Height);
                    }
                    else if (i < 60)
                    {

                        position[i].X = kubeRect.X + (i - 50) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + 5f * (size[i] * texture.Height);
                    }
                    else if (i < 70)
                    {

                        position[i].X = kubeRect.X + (i - 60) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + 6f * (size[i] * texture.Height);
                    }
                }
            }
            /// <summary>
            /// Advances each live particle by its direction and fades it; returns true when no
            /// particle is alive afterwards, including when none were spawned.
            /// </summary>
            public bool update()
            {
                moveOn = true;
                for (int i = 0; i < numberof; i++)
                {
                    if (alive[i])
                    {
                        position[i] += direction[i];
                        // Alpha falls one unit at a time up to fader times per call, so from 255
                        // with fader 9 it reaches 3 after 28 calls and hits exactly 0 on the 29th,
                        // ending the particle.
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
                    if (alive[i])
                    {
                        moveOn = false;
                    }
                }
                if (moveOn)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// health maps one-to-one to the fill width in pixels; the 112x20 back rect frames the
        /// 108x16 fill with a 2-pixel border.
        /// </summary>
        public struct HealthBar
        {
            public int health;
            public int maxHealth;
            public Rectangle backRect;
            public Rectangle forwardRect;
            public Texture2D whiteTexture;

            public void load(ContentManager content)
            {
                backRect = new Rectangle(0, 0, 112, 20);
                forwardRect=new Rectangle(0, 0,108, 16);
                whiteTexture = content.Load<Texture2D>(@"whitebox");
            }
            /// <summary>
            /// Refills health to 108, the full fill width, and parks both bars just off the left
            /// edge until the first position update.
            /// </summary>
            public void set()
            {
                health = 108;
                maxHealth = health;
                backRect.X = -backRect.Width;
                forwardRect.X = -forwardRect.Width;
            }
            /// <summary>
            /// Shrinks the fill to the current health and centres the bar 30 pixels (20 * 1.5)
            /// above the pod: a pod at X 500 and width 34 gives backRect.X = 500 - 56 + 17 = 461.
            /// </summary>
            public void updateHealthPosition(Rectangle kubeRect)
            {
                forwardRect.Width = health;
                backRect.X = kubeRect.X - backRect.Width / 2 + kubeRect.Width / 2;
                backRect.Y = kubeRect.Y - (int)(backRect.Height * 1.5f);
                forwardRect.X = backRect.X + 2;
                forwardRect.Y = backRect.Y + 2;
            }

        }

        public enum MoveState { up, down, straight }

        /// <summary>
        /// alive means moving and colliding, particles means playing the burst, and none means
        /// idle.
        /// </summary>
        public enum PodState { alive, particles, none }

 
        public TextureHolder textureHolder;
        /// <summary>
        /// numPods is the fixed pool size, while activePods is how many leading pool entries are
        /// used this round.
        /// </summary>
        public int numPods;
        public int activePods;
        public PodEnemy[] enemy;
        public Damage damage;
        public Particle particle;

        /// <summary>
        /// Must run before any other method, since it allocates the enemy array and loads each pod.
        /// </summary>
        public void load(ContentManager content) 
        {
            damage = new Damage();
            damage.load();
            textureHolder = new TextureHolder();
            textureHolder.load(content);

            numPods = 40;
            enemy = new PodEnemy[numPods];
            for (int i = 0; i < numPods; i++)
            {
                enemy[i] = new PodEnemy();
                enemy[i].load(content, textureHolder);
            }
        }
        /// <summary>
        /// Resets every pod in the pool and sets activePods to 10; the assignment repeats each pass
        /// with the same value.
        /// </summary>
        public void setSingle()
        {
            for (int i = 0; i < numPods; i++)
            {
                enemy[i].set();
                activePods = 10;
            }
        }
        /// <summary>
        /// Spawns the first `difficulty` pods, capped at 40; a difficulty of 0 or less spawns none.
        /// </summary>
        public void Initiate(int difficulty)
        {
            activePods = difficulty;
            if (activePods > numPods)
            {
                activePods = numPods;
            }
            for (int i = 0; i < activePods; i++)
            {
                enemy[i].spawn(difficulty);
            }

        }
        /// <summary>
        /// Steps every active, alive pod through its state and returns true once all of them are no
        /// longer alive.
        /// </summary>
        public bool update(Game1 game1)
        {
            for (int i = 0; i < activePods; i++)
            {
                if (enemy[i].alive)
                {
                    switch (enemy[i].state)
                    {
                        case PodState.alive:
                            enemy[i].move(game1);

                            // Checks each living plane; the first one hit vibrates its controller
                            // and loses collisionDamage health, and the loop stops so one pod
                            // damages at most one plane per frame.
                            for (int j = 0; j < game1.planes.numPlanes; j++)
                            {
                                if (game1.planes.player[j].state == Planes.PlaneState.alive)
                                {
                                    if (enemy[i].rect.Intersects(game1.planes.player[j].rect))
                                    {
                                        game1.setBigVibration(game1.playerIndex[j],1.5f);
                                        game1.planes.player[j].healthBar.health -= damage.collisionDamage;
 
                                        // Zeroing health here lets updateHealth turn the pod into
                                        // an explosion in the same frame.
                                        enemy[i].healthbar.health = 0;
                                        break;
                                    }
                                }
                            }

                            updateHealth(game1, i);


                            break;
                        case PodState.particles:
                            // Once the burst reports no live particles, the pod is finished and
                            // drops out of the round.
                            if (enemy[i].particle.update())
                            {
                                enemy[i].alive = false;
                                enemy[i].state = PodState.none;
                            }
                            break;
                        case PodState.none:
                            break;
                        default:
                            break;
                    }
                }
            }
            // Returns false at the first alive pod and true only on reaching the last index; with
            // activePods 0 the loop never runs, so the result is false.
            for (int i = 0; i < activePods; i++)
            {
                if (enemy[i].alive)
                {
                    return false;
                }
                if (i == activePods - 1)
                {
                    return true;
                }

            }
            return false;
        }
        /// <summary>
        /// Turns a pod with no health left into an explosion and caps health at its maximum
        /// otherwise.
        /// </summary>
        public void updateHealth(Game1 game1, int i)
        {
            if (enemy[i].alive)
            {
                if (enemy[i].healthbar.health <= 0)
                {
                    game1.sounds.pods.explode.play(game1.music);
                    // Both survival scores gain points on every kill, whichever mode is running.
                    game1.singleSurvival.currentScore += 500;
                    game1.multiSurvival.currentScore += 250;
                    game1.numbers.p_500.spawnOne(enemy[i].rect.X, enemy[i].rect.Y);

                    enemy[i].healthbar.health = 0;
                    // The burst is placed from rect before the next lines move the pod, so this
                    // order keeps the particles where the pod died.
                    enemy[i].particle.spawn(enemy[i].rect);
                    enemy[i].state = PodState.particles;
                    // Moves the pod to just off the left edge, so its Right edge is 0.
                    enemy[i].rect.X = -enemy[i].rect.Width;
                }
                else if (enemy[i].healthbar.health > enemy[i].healthbar.maxHealth)
                {
                    enemy[i].healthbar.health = enemy[i].healthbar.maxHealth;
                }
            }
            // Runs for every pod passed in, alive or not, so the bar always tracks the current
            // rect.
            enemy[i].healthbar.updateHealthPosition(enemy[i].rect);
        }
        /// <summary>
        /// Draws only pods flagged alive: a sprite and health bar while flying, or the live
        /// particles while bursting.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < activePods; i++)
            {
                if (enemy[i].alive)
                {
                    switch (enemy[i].state)
                    {
                        case PodState.alive:

                            // The colour character from load chooses which sheet to draw; a
                            // character other than the four listed would draw no sprite.
                            if (enemy[i].podColorChar == 'r')
                            {
                                spriteBatch.Draw(textureHolder.redPod, enemy[i].rect, enemy[i].sourceRect, Color.White);
                            }
                            else if (enemy[i].podColorChar == 'y')
                            {
                                spriteBatch.Draw(textureHolder.yellowPod, enemy[i].rect, enemy[i].sourceRect, Color.White);
                            }
                            else if (enemy[i].podColorChar == 'g')
                            {
                                spriteBatch.Draw(textureHolder.greenPod, enemy[i].rect, enemy[i].sourceRect, Color.White);
                            }
                            else if (enemy[i].podColorChar == 'b')
                            {
                                spriteBatch.Draw(textureHolder.bluePod, enemy[i].rect, enemy[i].sourceRect, Color.White);
                            }

                            // The black back rect is drawn first so the coloured fill sits on top
                            // of it.
                            spriteBatch.Draw(enemy[i].healthbar.whiteTexture, enemy[i].healthbar.backRect, Color.Black);
                            spriteBatch.Draw(enemy[i].healthbar.whiteTexture, enemy[i].healthbar.forwardRect, enemy[i].podColor);
                            break;
                        case PodState.particles:

                            for (int j = 0; j < enemy[i].particle.numberof; j++)
                            {
                                if (enemy[i].particle.alive[j])
                                {
                                    // Each live particle is tinted with its pod's colour at the
                                    // particle's position.
                                    spriteBatch.Draw(enemy[i].particle.texture, enemy[i].particle.position[j], enemy[i].podColor);
                                }
                            }

                            break;
                        case PodState.none:
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}
