/*
 * Runs a pool of falling bombs for the game's modes. load builds the textures, the spawn timers,
 * the speed range and 70 reusable Bomb slots, and set must be called before play to put every slot
 * and timer back to its start. Each frame, updateBombs first ticks the spawn timer. It then lets
 * IntelStruct pick a spawn pattern for every slot, spawns waiting slots by that pattern, moves
 * falling bombs down and resolves hits against the ship, platforms and both kubes, changing
 * scores, health and pad vibration on the Game1 it is given. A hit or landing turns the bomb into
 * a FireParticles burst; the slot returns to waiting once every particle has faded, or at once if
 * the bomb falls past the bottom edge. updateGreenBomb and updateRedBomb drive only slot 0 at the
 * kube instead, and draw renders the sprite of each live slot or the particles of the others.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Kinetic_Kube_S_Xbox
{
    /// <summary>
    /// Holds the bomb pool and spawn controllers as public fields; the nested structs are value
    /// types, so changes persist only when made through these fields or array elements, as the code
    /// here does.
    /// </summary>
    public class Bombs
    {
        /// <summary>
        /// fireTexture is the particle sprite, and its width sets each particle's rotation origin;
        /// redBomb and greenBomb are chosen by dangerState, and redBomb's size sets every bomb's
        /// rect.
        /// </summary>
        public Texture2D fireTexture, redBomb, greenBomb;
        /// <summary>
        /// Pool size, set to 70 by load; every loop over bomb uses it as the bound.
        /// </summary>
        public int numBombs;
        public Bomb[] bomb;
        /// <summary>
        /// Holds the fall speed range that each Bomb samples once in its load.
        /// </summary>
        public Controller controller;
        /// <summary>
        /// Current spawn pattern; makeDecision changes it, and updateBombs reads it to choose how
        /// waiting slots spawn.
        /// </summary>
        public IntelligenceState intelState;
        /// <summary>
        /// Timers shared by all patterns; as a struct field it keeps its counters between frames
        /// only because it is always changed in place.
        /// </summary>
        public IntelStruct intelStruct;
        /// <summary>
        /// Sets the pace of random spawning through its allowSpawn flag.
        /// </summary>
        public BombSpawner bombSpawner;
        /// <summary>
        /// waiting means the slot is free to spawn, falling means it is on screen moving down, and
        /// exploding means its particles are still playing; alive is true only while falling.
        /// </summary>
        public enum BombState { waiting, falling, exploding }
        public enum IntelligenceState { none, random, sameTime, onTarget, smokeScreen }
        /// <summary>
        /// red hurts the kube it hits; green heals both kubes and scores 500.
        /// </summary>
        public enum DangerState { red, green }
        private static int bombsSpawned = 0;
        /// <summary>
        /// One generator shared by every nested struct, so all spawn, danger and particle
        /// randomness draws from the same sequence.
        /// </summary>
        private static Random random = new Random();
        /// <summary>
        /// Decides which spawn pattern runs and for how long, and gates how often the targeted and
        /// smoke patterns may spawn; its counters advance once per call, not once per frame.
        /// </summary>
        public struct IntelStruct
        {
            /// <summary>
            /// Chances are thresholds on a draw from 0 to 99, checked in the order smoke, random,
            /// onTarget; decisionTimerCap is how many calls the none state lasts before a new pick.
            /// </summary>
            public int randomChanceOf100, onTargetChanceOf100, smokeChanceOf100, decisionTimer, decisionTimerCap;
            /// <summary>
            /// One counter serves spawnSmoke, spawnRandom and spawnTarget, so a pattern switch
            /// carries its count over to the next pattern.
            /// </summary>
            public int randomSpawnTimer, randomSpawnTimerCap;
            public bool turnOffDecisionBool;
            public int randomHolder, speedUpRandomInt;

            /// <summary>
            /// Sets the tuning values; set must still run before play, since it overwrites the
            /// timer starting values left here.
            /// </summary>
            public void load(ContentManager content)
            {
                randomChanceOf100 = 110;
                onTargetChanceOf100 = 110;
                smokeChanceOf100 = 0;
                decisionTimer = 200;
                decisionTimerCap = 7000;
                randomSpawnTimer = 0;
                randomSpawnTimerCap = 1500;
            }
            /// <summary>
            /// Starts a round: randomSpawnTimer at its cap makes the first spawnRandom call fire at
            /// once, and decisionTimer at 0 makes the none state last a full decisionTimerCap calls
            /// before the first pick.
            /// </summary>
            public void set()
            {
                speedUpRandomInt = 2;
                randomSpawnTimer = randomSpawnTimerCap;
                decisionTimer = 0;
            }
            /// <summary>
            /// Advances the current pattern's lifetime and, when it ends, returns to none; in none
            /// it counts to decisionTimerCap and then draws a new pattern, returning true only on
            /// that call. updateBombs calls it once per slot, so with 70 slots a 20000-call pattern
            /// lasts about 286 frames and the 7000-call none gap about 100 frames.
            /// </summary>
            public bool makeDecision(Bombs bombs)
            {
                if (bombs.intelState == IntelligenceState.random || bombs.intelState == IntelligenceState.sameTime)
                {
                    // random and sameTime share the longest lifetime; resetting to 0 gives the
                    // following none state its full count.
                    if (decisionTimer > 20000)
                    {
                        decisionTimer = 0;
                        bombs.intelState = IntelligenceState.none;
                    }
                    else decisionTimer++;
                }
                else if (bombs.intelState == IntelligenceState.smokeScreen)
                {
                    // Smoke screen lasts 5001 calls, about 71 frames with 70 slots.
                    if (decisionTimer > 5000)
                    {
                        decisionTimer = 0;
                        bombs.intelState = IntelligenceState.none;
                    }
                    else decisionTimer++;
                }
                else if (bombs.intelState == IntelligenceState.onTarget)
                {
                    // Targeted spawning lasts 7001 calls, about 100 frames with 70 slots.
                    if (decisionTimer > 7000)
                    {
                        decisionTimer = 0;
                        bombs.intelState = IntelligenceState.none;
                    }
                    else decisionTimer++;
                }
                else
                {
                    if (decisionTimer < decisionTimerCap) decisionTimer++;
                    else
                    {
                        decisionTimer = 0;
                        // Upper bound is exclusive, so the draw is 0 to 99. With the load values a
                        // draw of 0 picks smokeScreen and 1 to 99 pick random, since 110 is above
                        // every draw.
                        randomHolder = random.Next(0, 100);
                        if (randomHolder <= smokeChanceOf100)
                        {
                            bombs.intelState = IntelligenceState.smokeScreen;
                        }
                        else if (randomHolder <= randomChanceOf100)
                        {
                            bombs.intelState = IntelligenceState.random;
                        }
                        else if (randomHolder <= onTargetChanceOf100)
                        {
                            bombs.intelState = IntelligenceState.onTarget;
                        }
                        else bombs.intelState = IntelligenceState.sameTime;
                        // True signals that the pattern changed on this call.
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Fires once every 121 calls: counts randomSpawnTimer up to 120, then resets it and
            /// returns true. Because the counter is shared, switching in from another pattern with
            /// a count of 120 or more fires on the first call.
            /// </summary>
            public bool spawnSmoke()
            {
                if (randomSpawnTimer < 120)
                {
                    randomSpawnTimer++;
                }
                else
                {
                    randomSpawnTimer = 0;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Fires when the counter plus speedUpRandomInt reaches randomSpawnTimerCap, and each
            /// firing raises speedUpRandomInt by 20 until it passes 1200, shrinking the gap. After
            /// set the first call fires and speedUpRandomInt becomes 22, so the next firing needs
            /// the counter at 1478, then 1458, until the speed-up stops at 1202 and the gap settles
            /// at 298 calls.
            /// </summary>
            public bool spawnRandom()
            {
                if (randomSpawnTimer + speedUpRandomInt < randomSpawnTimerCap)
                {
                    randomSpawnTimer++;
                }
                else
                {
                    if (speedUpRandomInt < randomSpawnTimerCap - 300) speedUpRandomInt += 20;
                    randomSpawnTimer = 0;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Fires once the counter reaches (int)(1500 * 2.5) = 3750, but only while the kube is
            /// not jumping; until then the counter stays at 3750 and each later call checks again,
            /// so a bomb drops as soon as the kube lands.
            /// </summary>
            public bool spawnTarget(Game1 game1)
            {
                if (randomSpawnTimer < (int)(randomSpawnTimerCap * 2.5f))
                {
                    randomSpawnTimer++;
                }
                else
                {
                    if (game1.kube.state != KineticKube.State.jumping)
                    {
                        randomSpawnTimer = 0;
                        return true;
                    }
                }
                return false;
            }

        }
        /// <summary>
        /// A burst of up to 100 sprites laid over a bomb's rect when it explodes. Each particle
        /// rises briefly while drifting left, fades its color to black and then its alpha to zero,
        /// and the burst is over when none is alive.
        /// </summary>
        public struct FireParticles
        {
            public int numberOf;
            public Color orange, yellow, black, darkGreen, lightGreen;
            /// <summary>
            /// Speeds and lives are Random.Next bounds, so the upper value is excluded; fader is
            /// how many alpha steps a black particle loses per update, and colorChanger is how many
            /// steps each color channel moves toward black.
            /// </summary>
            public int minSpeed, maxSpeed, minLife, maxLife, fader, colorChanger;
            /// <summary>
            /// Scratch flag for update: ends true only if no particle is alive.
            /// </summary>
            public bool moveOn;
            public Vector2 mid;
            public Vector2[] position;
            public Color[] color;
            public int[]  colorInt, life;
            public Vector2[] speed;
            public bool[] alive;
            public int[] alpha;
            public float[] rotation;
            public int width;
            public int[] rotateInt;
            /// <summary>
            /// Rotation origin passed to SpriteBatch.Draw, half the particle texture's size, so
            /// particles spin about their middle.
            /// </summary>
            public Vector2 center;
            /// <summary>
            /// Allocates the per-particle arrays once, and spawn reuses them for every explosion.
            /// Each particle gets a fixed spin of -4 to 3 degrees per update, a random start angle
            /// and an even chance of orange or yellow.
            /// </summary>
            public void load(ContentManager content, int textureSize)
            {
                numberOf = 100;
                orange = Color.Orange;
                yellow = Color.Yellow;
                black = Color.Black;
                lightGreen = Color.LightGreen;
                darkGreen = new Color(115, 255, 1, 0);
                minSpeed = -4;
                maxSpeed = 4;
                minLife = 2;
                maxLife = 4;
                // Picks 7, 8 or 9 once per bomb, so bursts fade at slightly different rates.
                fader = Bombs.random.Next(7, 10);
                colorChanger = 8;
                width = 15;
                // Integer halving: a texture 60 wide gives an origin of 30, and one 61 wide also
                // gives 30.
                center.X = textureSize / 2;
                center.Y = textureSize / 2;


                position = new Vector2[numberOf];
                color = new Color[numberOf];
                colorInt = new int[numberOf];
                life = new int[numberOf];
                speed = new Vector2[numberOf];
                alive = new bool[numberOf];
                alpha = new int[numberOf];
                rotation = new float[numberOf];
                rotateInt = new int[numberOf];

                for (int i = 0; i < numberOf; i++)
                {
                    rotateInt[i] = random.Next(-4, 4);
                    rotation[i] = MathHelper.ToRadians(random.Next(0, 360));
                    position[i] = new Vector2(15, 15);
                    colorInt[i] = random.Next(0, 20);
                    if (colorInt[i] < 10) color[i] = orange;
                    else color[i] = yellow;
                }
            }
            /// <summary>
            /// Marks every particle dead, so draw shows nothing for this slot and update reports
            /// the burst as finished.
            /// </summary>
            public void set()
            {
                for (int i = 0; i < numberOf; i++)
                {
                    alive[i] = false;
                }
            }
            /// <summary>
            /// Recolors every particle, not only the ones spawned: green bombs get dark or light
            /// green, anything else orange or yellow, each with an even chance. Because it resets
            /// the RGB values, it undoes any fade done by colorToBlack.
            /// </summary>
            public void chooseDangerColors(Bomb bomb)
            {
                if (bomb.dangerState == DangerState.green)
                {
                    for (int i = 0; i < numberOf; i++)
                    {
                        colorInt[i] = random.Next(0, 20);
                        if (colorInt[i] < 10) color[i] = darkGreen;
                        else color[i] = lightGreen;

                    }
                }
                else
                {
                    for (int i = 0; i < numberOf; i++)
                    {
                        colorInt[i] = random.Next(0, 20);
                        if (colorInt[i] < 10) color[i] = orange;
                        else color[i] = yellow;

                    }
                }
            }
            /// <summary>
            /// Lays particles on a 15-pixel grid that starts 30 pixels left of the rect, wraps to a
            /// new row once X passes Right - 30, and stops at the first particle below Bottom or
            /// after 100. For a 40 by 40 rect at X, each row holds X-30, X-15 and X, and the rows
            /// sit at Y, Y+15 and Y+30, so 9 particles come alive. bomb arrives by value and only
            /// its dangerState is read.
            /// </summary>
            public void spawn(Rectangle startRect, Bomb bomb)
            {
                mid.X = startRect.Center.X;
                mid.Y = startRect.Center.Y;
                for (int i = 0; i < numberOf; i++)
                {
                    // The first particle seeds the grid; i * width is 0 here, so it starts exactly
                    // 30 pixels left of the rect.
                    if (i == 0)
                    {
                        position[i].X = startRect.X + (i * width) - 30;
                        position[i].Y = startRect.Y;
                    }
                    else
                    {
                        position[i].X = position[i - 1].X + width;
                        // A particle past the row end moves to the start of the next row instead,
                        // so it opens that row.
                        if (position[i].X > startRect.Right - 30)
                        {
                            position[i].Y = position[i - 1].Y + width;
                            position[i].X = startRect.X - 30;
                        }
                        else position[i].Y = position[i - 1].Y;
                    }
                    // Particles from this one on keep their old alive flags, which are false after
                    // set or a finished burst.
                    if (position[i].Y > startRect.Bottom) return;
                    alive[i] = true;
                    // 2 or 3 updates before fading starts.
                    life[i] = random.Next(minLife, maxLife);
                    // Sideways drift from -2 to 1 and upward speed from -4 to -1, in whole pixels.
                    speed[i].X = random.Next(minSpeed / 2, maxSpeed / 2);
                    speed[i].Y = random.Next(minSpeed, 0);
                    alpha[i] = 255;
                    // Runs once per spawned particle and recolors the whole set each time, so the
                    // colors left are those from the last call.
                    chooseDangerColors(bomb);

                }
            }
            /// <summary>
            /// Moves each channel of particle i up to colorChanger steps toward black per call, one
            /// step per loop pass; with colorChanger 8, an orange particle's red channel of 255
            /// needs 32 calls to reach 0. Alpha is not touched here.
            /// </summary>
            public void colorToBlack(int i)
            {
                for (int a = 0; a < colorChanger; a++)
                {
                    if (color[i].R < black.R) color[i].R += 1;
                    else if (color[i].R > black.R) color[i].R -= 1;
                    if (color[i].B < black.B) color[i].B += 1;
                    else if (color[i].B > black.B) color[i].B -= 1;
                    if (color[i].G < black.G) color[i].G += 1;
                    else if (color[i].G > black.G) color[i].G -= 1;
                }
            }
            /// <summary>
            /// Advances every particle, alive or not, and returns true when none is alive. An alive
            /// particle first waits out its life, then dies if it has drifted 100 pixels past the
            /// left edge; otherwise it fades to black, and only once exactly black does it lose
            /// fader alpha steps per call until it dies at 0. With fader 8, a black particle at
            /// alpha 255 needs 32 calls.
            /// </summary>
            public bool update(int moveSpeed)
            {
                moveOn = true;
                for (int i = 0; i < numberOf; i++)
                {
                    rotation[i] += MathHelper.ToRadians(rotateInt[i]);

                    // Speeds are cast to whole pixels, and every particle also shifts 7 pixels
                    // left per call whatever its state.
                    position[i].X += (int)speed[i].X;
                    position[i].Y += (int)speed[i].Y;
                    position[i].X -= 7;

                    if (alive[i])
                    {
                        if (life[i] > 0)
                        {
                            life[i]--;
                        }
                        else if (position[i].X + 100 < 0)
                        {
                            alive[i] = false;
                        }
                        else if (color[i] != black)
                        {
                            colorToBlack(i);
                        }

                        else
                        {
                            for (int a = 0; a < fader; a++)
                            {
                                // Once alpha reaches 0, the remaining passes of this loop mark the
                                // particle dead.
                                if (alpha[i] > 0) alpha[i]--;
                                else alive[i] = false;
                            }
                        }
                    }
                    // Any particle still alive keeps the burst running, so the slot stays
                    // exploding.
                    if (alive[i]) moveOn = false;
                }
                if (moveOn) return true;
                return false;
            }
        }
        /// <summary>
        /// One pooled bomb slot: its rect, fall speed, danger color and explosion particles. Each
        /// spawn method does nothing while alive is true, so it only reuses a free slot; each one
        /// picks a danger color and places the rect just above the top of the screen.
        /// </summary>
        public struct Bomb
        {
            public FireParticles fireParticles;
            public BombState bombState;
            public DangerState dangerState;
            public Rectangle rect;
            public bool alive;
            public int speed;
            /// <summary>
            /// greenChance and redChance are thresholds on a 0 to 99 draw, with green checked
            /// first.
            /// </summary>
            public int randomHolder, greenChance, redChance;
            /// <summary>
            /// Rect size is a quarter of the texture's in each axis. With the Controller values
            /// from Bombs.load, the fall speed is 8 to 11 pixels per update, drawn once here and
            /// kept for every later fall.
            /// </summary>
            public void load(ContentManager content, Controller controller, Texture2D texture, Texture2D fireTexture)
            {
                greenChance = 15;
                redChance = 110;
                dangerState = DangerState.red;
                fireParticles = new FireParticles();
                fireParticles.load(content, fireTexture.Width);
                rect = new Rectangle(0, 0, (int)(texture.Width * .25f), (int)(texture.Height * .25f));
                speed = random.Next(controller.minSpeed, controller.maxSpeed);
            }
            /// <summary>
            /// Frees the slot but leaves the particles alone; Bombs.set clears those separately.
            /// </summary>
            public void set()
            {
                alive = false;
                bombState = BombState.waiting;
            }
            /// <summary>
            /// Order matters: particles are spawned from the current rect and dangerState before
            /// the state changes. Clearing alive stops the sprite from drawing and sends
            /// updateBombs to its particle branch.
            /// </summary>
            public void startExplosion()
            {
                fireParticles.spawn(rect, this);
                bombState = BombState.exploding;
                alive = false;
            }
            public void spawnRandomly()
            {
                if (alive == false)
                {
                    chooseDanger();
                    // X from 0 up to 1280 - width, exclusive, keeps the whole bomb inside a
                    // 1280-wide screen; a Y of -height starts it just above the top.
                    rect.X = random.Next(0, 1280 - rect.Width);
                    rect.Y = -rect.Height;
                    alive = true;
                    bombState = BombState.falling;
                }
            }
            /// <summary>
            /// With greenChance 15, a draw of 0 to 15 gives green (16 chances in 100) and 16 to 99
            /// give red, because redChance is 110. If no threshold matched, the previous color
            /// would stay.
            /// </summary>
            public void chooseDanger()
            {
                randomHolder = Bombs.random.Next(0, 100);
                if (randomHolder <= greenChance)
                {
                    dangerState = DangerState.green;
                }
                else if (randomHolder <= redChance)
                {
                    dangerState = DangerState.red;
                }
            }
            public void spawnSmoke()
            {
                if (alive == false)
                {
                    chooseDanger();
                    // Smoke bombs all start in the 800 to 899 column, so repeated spawns bunch
                    // into one band.
                    rect.X = random.Next(800, 900);
                    rect.Y = -rect.Height;
                    alive = true;
                    bombState = BombState.falling;
                }
            }
            /// <summary>
            /// Places the slot at a * width; updateBombs passes each slot's own index, so slots
            /// spawned together line up edge to edge from the left.
            /// </summary>
            public void spawnInOrder(int a)
            {
                if (alive == false)
                {
                    chooseDanger();
                    rect.X = a * rect.Width;
                    rect.Y = -rect.Height;
                    alive = true;
                    bombState = BombState.falling;
                }
            }
            /// <summary>
            /// Drops straight above the given rect's left edge as it is at spawn time; the bomb
            /// does not follow later movement.
            /// </summary>
            public void spawnOnTarget(Rectangle kubeRect)
            {
                if (alive == false)
                {
                    chooseDanger();
                    rect.X = kubeRect.X;
                    rect.Y = -rect.Height;
                    alive = true;
                    bombState = BombState.falling;
                }
            }
        }
        /// <summary>
        /// Fall speed range; maxSpeed is exclusive in Random.Next, so 8 and 12 give speeds 8 to 11.
        /// </summary>
        public struct Controller
        {
            public int minSpeed, maxSpeed;
            public void load(ContentManager content)
            {
                minSpeed = 8;
                maxSpeed = 12;
            }

        }
        /// <summary>
        /// Paces random spawns: increaseBombsPerSecond counts to timerCap, then raises allowSpawn
        /// and shortens timerCap, so bombs come faster as a round goes on.
        /// </summary>
        public struct BombSpawner
        {
            public bool allowSpawn;
            /// <summary>
            /// currentFrame and maxFrame drive updateSecond; allowSpawn is cleared by updateBombs
            /// when a random spawn uses it.
            /// </summary>
            public int bombsPerSecond, maxBombs, currentFrame, maxFrame, timer, timerCap;
            public void load(ContentManager content)
            {
                bombsPerSecond = 0;
                maxBombs = 40;
                maxFrame = 90;
                timerCap = 60;
            }
            /// <summary>
            /// Runs once per frame from updateBombs. When timer passes timerCap, the timer
            /// restarts, one spawn is granted and timerCap drops by 2, with a floor near 20 in the
            /// two kinetic modes and near 10 otherwise. From set's cap of 80, the first grant comes
            /// on the 81st call and the next after 79 more.
            /// </summary>
            public void increaseBombsPerSecond(Game1 game1)
            {
                if (timer < timerCap) timer++;
                else
                {
                    timer = 0;
                    if (game1.gameState.generalState == GameState.GeneralState.multiKinetic || game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic)
                    {
                        // The test allows one step below the floor: 20 becomes 18, the next tick
                        // puts it back to 20, and the cap then alternates between 18 and 20; the
                        // 10 floor behaves the same way.
                        if (timerCap >= 20) timerCap -= 2;
                        else timerCap = 20;
                    }
                    else
                    {
                        if (timerCap >= 10) timerCap -= 2;
                        else timerCap = 10;
                    }
                    allowSpawn = true;
                }

            }
            /// <summary>
            /// Starts a round with a slower cap of 80 than load's 60 and no spawn granted yet.
            /// </summary>
            public void set()
            {
                timerCap = 80;
                allowSpawn = false;
                timer = 0;
                bombsPerSecond = 1;
                currentFrame = 1;
            }
            /// <summary>
            /// Grants a spawn on every call and returns true when currentFrame wraps from 90 to 0,
            /// once every 91 calls after the first wrap.
            /// </summary>
            public bool updateSecond()
            {
                allowSpawn = true;
                if (currentFrame < maxFrame) currentFrame++;
                else
                {
                    currentFrame = 0;
                    return true;

                }
                return false;

            }
        }
        /// <summary>
        /// Must run before set and the update methods: it loads the three textures by content name
        /// and builds every slot from the red texture's size, the shared particle texture and the
        /// speed range.
        /// </summary>
        public void load(ContentManager content)
        {
            bombSpawner = new BombSpawner();
            bombSpawner.load(content);
            intelStruct = new IntelStruct();
            intelStruct.load(content);
            fireTexture = content.Load<Texture2D>("60x60circle");
            redBomb = content.Load<Texture2D>(@"SingleJump\Bombs\redBomb");
            greenBomb = content.Load<Texture2D>(@"SingleJump\Bombs\greenBomb");
            controller = new Controller();
            controller.load(content);
            numBombs = 70;
            // Slots are created once here, and every later spawn reuses them.
            bomb = new Bomb[numBombs];
            for (int i = 0; i < numBombs; i++)
            {
                bomb[i] = new Bomb();
                bomb[i].load(content, controller, redBomb, fireTexture);
            }
            
            
        }
        /// <summary>
        /// Resets a round: every slot waiting and not alive, every particle dead, the pattern none
        /// and the timers restarted. bomb must already be filled by load.
        /// </summary>
        public void set()
        {
            bombSpawner.set();
            intelState = IntelligenceState.none;
            intelStruct.set();
            for (int i = 0; i < numBombs; i++)
            {
                bomb[i].set();
                bomb[i].fireParticles.set();
            }
        }
        /// <summary>
        /// Per-frame update of the whole pool in slot order. A falling slot moves, then tests
        /// terrain (ship and platforms in the kinetic modes, platforms or the jump platform by
        /// difficulty otherwise) before it can hit a kube, and a slot that falls off the bottom is
        /// freed. makeDecision runs inside the loop, so a pattern can change partway through a
        /// frame.
        /// </summary>
        public void updateBombs(Game1 game1)
        {
            bombSpawner.increaseBombsPerSecond(game1);
            for (int i = 0; i < numBombs; i++)
            {
                intelStruct.makeDecision(this);
                // Only waiting slots spawn, and a spawn makes the slot falling in the same pass,
                // so the falling code below also moves it on this frame.
                if (bomb[i].bombState == BombState.waiting)
                {
                    if (intelState == IntelligenceState.random)
                    {
                        // One grant spawns one slot; the flag is then cleared until
                        // increaseBombsPerSecond grants again.
                        if (bombSpawner.allowSpawn)
                        {
                            bomb[i].spawnRandomly();
                            bombSpawner.allowSpawn = false;
                        }
                    }
                    else if (intelState == IntelligenceState.sameTime)
                    {
                        // Every waiting slot drops at once, each in its own column by index.
                        bomb[i].spawnInOrder(i);
                    }
                    else if (intelState == IntelligenceState.onTarget)
                    {
                        // The shared timer gates this, and each waiting slot checked advances it;
                        // a true result spawns that slot above the kube.
                        if (intelStruct.spawnTarget(game1)) bomb[i].spawnOnTarget(game1.kube.rect);
                    }
                    else if (intelState == IntelligenceState.smokeScreen)
                    {
                        // Same gating with the shorter smoke timer.
                        if (intelStruct.spawnSmoke()) bomb[i].spawnSmoke();
                    }
                }
                if (bomb[i].alive)
                {
                    if (bomb[i].bombState == BombState.waiting)
                    {

                    }
                    else if (bomb[i].bombState == BombState.falling)
                    {
                        // Move first, then test, so collisions use this frame's position.
                        bomb[i].rect.Y += bomb[i].speed;
                        if (game1.gameState.generalState == GameState.GeneralState.multiKinetic || game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic)
                        {
                            // A bomb touching the live ship explodes and adds 120 to every mode's
                            // score counter.
                            if (bomb[i].rect.Intersects(game1.ships.rect) && game1.ships.alive)
                            {
                                game1.sounds.bombs.exploding.playSoundEffectMedium(game1.music);
                                bomb[i].startExplosion();
                                game1.singleJump.currentScore += 120; game1.multiPlayerKinetic.currentScore += 120; game1.singleKinetic.currentScore += 120; game1.singleSurvival.currentScore += 120;
                                game1.numbers.p_120.spawnOne(bomb[i].rect.X, bomb[i].rect.Y);

                            }
                            for (int a = 0; a < game1.buildings.numPlatforms; a++)
                            {
                                // The state check skips bombs the ship already exploded this
                                // frame; break stops at the first platform, so one bomb scores
                                // once.
                                if (bomb[i].rect.Intersects(game1.buildings.platforms[a].rect) && bomb[i].bombState == BombState.falling)
                                {
                                    game1.sounds.bombs.exploding.playSoundEffectMedium(game1.music);
                                    bomb[i].startExplosion();
                                    game1.singleJump.addDodged();
                                    game1.singleJump.currentScore += 120; game1.singleSurvival.currentScore += 120;
                                    game1.singleKinetic.currentScore += 120; game1.multiPlayerKinetic.currentScore += 120;
                                    game1.numbers.p_120.spawnOne(bomb[i].rect.X, bomb[i].rect.Y);
                                    // Both branches test whether the bomb and kube centers are
                                    // less than 300 pixels apart horizontally, and only then
                                    // vibrate player one's pad at half strength; for example,
                                    // centers at 500 and 750 are 250 apart and trigger it.
                                    if (bomb[i].rect.X > game1.kube.rect.X)
                                    {
                                        if (Math.Abs(bomb[i].rect.Center.X - game1.kube.rect.Center.X) < 300)
                                        {
                                            game1.setBigVibration(game1.playerIndex[0], .5f);
                                        }
                                    }
                                    else
                                    {
                                        if (Math.Abs(game1.kube.rect.Center.X - bomb[i].rect.Center.X) < 300)
                                        {
                                            game1.setBigVibration(game1.playerIndex[0], .5f);
                                        }
                                    }
                                    // Same test for the second kube, vibrating the pad chosen by
                                    // its gamePadInt.
                                    if (bomb[i].rect.X > game1.purpleKube.rect.X)
                                    {
                                        if (Math.Abs(bomb[i].rect.Center.X - game1.purpleKube.rect.Center.X) < 300)
                                        {
                                            game1.setBigVibration(game1.playerIndex[game1.purpleKube.gamePadInt], .5f);
                                        }
                                    }
                                    else
                                    {
                                        if (Math.Abs(game1.purpleKube.rect.Center.X - bomb[i].rect.Center.X) < 300)
                                        {
                                            game1.setBigVibration(game1.playerIndex[game1.purpleKube.gamePadInt], .5f);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Outside the kinetic modes no ship is checked and only player one's
                            // pad vibrates; pro difficulty tests every platform, while casual
                            // tests only the jump platform, so casual bombs pass through the
                            // others.
                            if (game1.singleJump.difficulty == SingleJump.Difficulty.pro || game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic)
                            {
                                for (int a = 0; a < game1.buildings.numPlatforms; a++)
                                {
                                    if (bomb[i].rect.Intersects(game1.buildings.platforms[a].rect))
                                    {
                                        game1.sounds.bombs.exploding.playSoundEffectMedium(game1.music);
                                        bomb[i].startExplosion();
                                        game1.singleJump.addDodged();
                                        game1.singleJump.currentScore += 120; game1.singleSurvival.currentScore += 120;
                                        game1.singleKinetic.currentScore += 120; game1.multiPlayerKinetic.currentScore += 120;
                                        game1.numbers.p_120.spawnOne(bomb[i].rect.X, bomb[i].rect.Y);
                                        if (bomb[i].rect.X > game1.kube.rect.X)
                                        {
                                            if (Math.Abs(bomb[i].rect.Center.X - game1.kube.rect.Center.X) < 300)
                                            {
                                                game1.setBigVibration(game1.playerIndex[0], .5f);
                                            }
                                        }
                                        else
                                        {
                                            if (Math.Abs(game1.kube.rect.Center.X - bomb[i].rect.Center.X) < 300)
                                            {
                                                game1.setBigVibration(game1.playerIndex[0], .5f);
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            else if (game1.singleJump.difficulty == SingleJump.Difficulty.casual)
                            {
                                if (bomb[i].rect.Intersects(game1.singleJump.jumpPlatform.rect))
                                {
                                    game1.sounds.bombs.exploding.playSoundEffectMedium(game1.music);
                                    bomb[i].startExplosion();
                                    game1.singleJump.addDodged();
                                    game1.singleJump.currentScore += 120; game1.singleSurvival.currentScore += 120;
                                    game1.multiPlayerKinetic.currentScore += 120; game1.singleKinetic.currentScore += 120;
                                    game1.numbers.p_120.spawnOne(bomb[i].rect.X, bomb[i].rect.Y);
                                    if (bomb[i].rect.X > game1.kube.rect.X)
                                    {
                                        if (Math.Abs(bomb[i].rect.Center.X - game1.kube.rect.Center.X) < 300)
                                        {
                                            game1.setBigVibration(game1.playerIndex[0], .5f);
                                        }
                                    }
                                    else
                                    {
                                        if (Math.Abs(game1.kube.rect.Center.X - bomb[i].rect.Center.X) < 300)
                                        {
                                            game1.setBigVibration(game1.playerIndex[0], .5f);
                                        }
                                    }
                                }
                            }
                        }
                        // Skips bombs that already exploded on terrain this frame, so one bomb
                        // cannot both land and hit a kube.
                        if (bomb[i].alive)
                        {
                            // The first kube is tested first, so a bomb touching both kubes
                            // affects only it; the hit vibrates the pad at full strength.
                            if (bomb[i].rect.Intersects(game1.kube.rect))
                            {
                                bomb[i].startExplosion();
                                game1.setBigVibration(game1.playerIndex[0], 1);
                                if (bomb[i].dangerState == DangerState.red)
                                {
                                    game1.sounds.bombs.exploding.playSoundEffectLoud(game1.music);
                                    game1.kube.setPainLong();
                                    // The 12 damage applies while health is 0 or more, so health
                                    // can end up to 12 below 0; health 5 becomes -7.
                                    if (game1.kube.healthBar.health >= 0) game1.kube.healthBar.health -= 12;
                                }
                                else if (bomb[i].dangerState == DangerState.green)
                                {
                                    game1.sounds.bombs.healing.playSoundEffectLoud(game1.music);
                                    game1.singleJump.currentScore += 500; game1.singleSurvival.currentScore += 500;
                                    game1.multiPlayerKinetic.currentScore += 500; game1.singleKinetic.currentScore += 500;
                                    game1.numbers.p_500.spawnOne(bomb[i].rect.X, bomb[i].rect.Y);
                                    // A green bomb heals both kubes by 15 whichever one caught it;
                                    // no upper limit is applied here.
                                    game1.kube.healthBar.health += 15;
                                    game1.purpleKube.healthBar.health += 15;
                                }
                            }
                            else if (bomb[i].rect.Intersects(game1.purpleKube.rect) && game1.purpleKube.alive && game1.gameState.generalState != GameState.GeneralState.singlePlayerKinetic)
                            {
                                bomb[i].startExplosion();
                                game1.setBigVibration(game1.playerIndex[game1.purpleKube.gamePadInt], 1);
                                if (bomb[i].dangerState == DangerState.red)
                                {
                                    game1.sounds.bombs.exploding.playSoundEffectLoud(game1.music);
                                    game1.purpleKube.setPainLong();
                                    if (game1.purpleKube.healthBar.health >= 0) game1.purpleKube.healthBar.health -= 12;
                                }
                                else if (bomb[i].dangerState == DangerState.green)
                                {
                                    game1.sounds.bombs.healing.playSoundEffectLoud(game1.music);
                                    game1.singleJump.currentScore += 500; game1.multiPlayerKinetic.currentScore += 500;
                                    game1.singleSurvival.currentScore += 500; game1.singleKinetic.currentScore += 500;
                                    game1.numbers.p_500.spawnOne(bomb[i].rect.X, bomb[i].rect.Y);
                                    game1.purpleKube.healthBar.health += 15;
                                    game1.kube.healthBar.health += 15;
                                }
                            }
                            else if (bomb[i].rect.Y > 720)
                            {
                                bomb[i].alive = false;
                                bomb[i].bombState = BombState.waiting;
                            }
                        }
                    }
                    else if (bomb[i].bombState == BombState.exploding)
                    {

                    }

                }
                else if (bomb[i].bombState == BombState.exploding)
                {
                    // The particles play while the slot is not alive and exploding; once update
                    // reports none alive, the slot becomes free to spawn again.
                    if (bomb[i].fireParticles.update(game1.kube.speed))
                    {
                        bomb[i].bombState = BombState.waiting;
                    }
                }

            }

        }
        /// <summary>
        /// Drives slot 0 alone as a targeted green bomb. Whenever it is waiting, it spawns above
        /// the kube and is forced green, then falls and is tested only against the first kube and
        /// the bottom edge, with no terrain, ship or second kube. Once its burst ends, it respawns
        /// on the next call.
        /// </summary>
        public void updateGreenBomb(Game1 game1)
        {
            if (bomb[0].bombState == BombState.waiting)
            {
                bomb[0].spawnOnTarget(game1.kube.rect);
                // Set after spawnOnTarget because the spawn's chooseDanger would otherwise decide
                // the color.
                bomb[0].dangerState = DangerState.green;
            }
            if (bomb[0].alive)
            {
                if (bomb[0].bombState == BombState.waiting)
                {

                }
                else if (bomb[0].bombState == BombState.falling)
                {
                    bomb[0].rect.Y += bomb[0].speed;
                    // Always true at this point, since a falling slot is alive and nothing above
                    // clears it; the structure follows updateBombs.
                    if (bomb[0].alive)
                    {
                        if (bomb[0].rect.Intersects(game1.kube.rect))
                        {
                            bomb[0].startExplosion();
                            game1.setBigVibration(game1.playerIndex[0], 1);
                            if (bomb[0].dangerState == DangerState.red)
                            {
                                game1.sounds.bombs.exploding.playSoundEffectLoud(game1.music);
                                game1.kube.setPainLong();
                                if (game1.kube.healthBar.health >= 0) game1.kube.healthBar.health -= 12;
                            }
                            else if (bomb[0].dangerState == DangerState.green)
                            {
                                game1.sounds.bombs.healing.playSoundEffectLoud(game1.music);
                                game1.singleJump.currentScore += 500; game1.multiPlayerKinetic.currentScore += 500;
                                game1.singleSurvival.currentScore += 500; game1.singleKinetic.currentScore += 500;
                                game1.numbers.p_500.spawnOne(bomb[0].rect.X, bomb[0].rect.Y);
                                game1.kube.healthBar.health += 15;
                                game1.purpleKube.healthBar.health += 15;
                            }
                        }
                        else if (bomb[0].rect.Y > 720)
                        {
                            bomb[0].alive = false;
                            bomb[0].bombState = BombState.waiting;
                        }
                    }
                }
                else if (bomb[0].bombState == BombState.exploding)
                {

                }

            }
            else if (bomb[0].bombState == BombState.exploding)
            {
                // Respawn waits until every particle is gone.
                if (bomb[0].fireParticles.update(game1.kube.speed))
                {
                    bomb[0].bombState = BombState.waiting;
                }
            }
        }
        /// <summary>
        /// Same loop as updateGreenBomb, but for a red bomb on slot 0. Red is set before
        /// spawnOnTarget, whose chooseDanger can still pick green for that first frame; the else
        /// branch sets red again on every later call, so from the second frame on the bomb is red.
        /// </summary>
        public void updateRedBomb(Game1 game1)
        {
            if (bomb[0].bombState == BombState.waiting)
            {
                bomb[0].dangerState = DangerState.red;
                bomb[0].spawnOnTarget(game1.kube.rect);
            }
            else
            {
                bomb[0].dangerState = DangerState.red;
            }
            if (bomb[0].alive)
            {
                if (bomb[0].bombState == BombState.waiting)
                {

                }
                else if (bomb[0].bombState == BombState.falling)
                {
                    // Only the first kube and the bottom edge are tested, as in updateGreenBomb.
                    bomb[0].rect.Y += bomb[0].speed;
                    if (bomb[0].alive)
                    {
                        if (bomb[0].rect.Intersects(game1.kube.rect))
                        {
                            bomb[0].startExplosion();
                            game1.setBigVibration(game1.playerIndex[0], 1);
                            if (bomb[0].dangerState == DangerState.red)
                            {
                                game1.sounds.bombs.exploding.playSoundEffectLoud(game1.music);
                                game1.kube.setPainLong();
                                if (game1.kube.healthBar.health >= 0) game1.kube.healthBar.health -= 12;
                            }
                            else if (bomb[0].dangerState == DangerState.green)
                            {
                                game1.sounds.bombs.healing.playSoundEffectLoud(game1.music);
                                game1.singleJump.currentScore += 500; game1.singleSurvival.currentScore += 500;
                                game1.multiPlayerKinetic.currentScore += 500; game1.singleKinetic.currentScore += 500;
                                game1.numbers.p_500.spawnOne(bomb[0].rect.X, bomb[0].rect.Y);
                                game1.kube.healthBar.health += 15;
                                game1.purpleKube.healthBar.health += 15;
                            }
                        }
                        else if (bomb[0].rect.Y > 720)
                        {
                            bomb[0].alive = false;
                            bomb[0].bombState = BombState.waiting;
                        }
                    }
                }
                else if (bomb[0].bombState == BombState.exploding)
                {

                }

            }
            else if (bomb[0].bombState == BombState.exploding)
            {
                // Respawn waits until every particle is gone.
                if (bomb[0].fireParticles.update(game1.kube.speed))
                {
                    bomb[0].bombState = BombState.waiting;
                }
            }
        }



        /// <summary>
        /// Live bombs draw as sprites in their danger color; every other slot draws its alive
        /// particles, so a waiting slot draws nothing once its burst has ended.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < numBombs; i++)
            {
                if (bomb[i].alive)
                {
                    if (bomb[i].dangerState == DangerState.red)
                    {
                        spriteBatch.Draw(redBomb, bomb[i].rect, Color.White);
                    }
                    else if (bomb[i].dangerState == DangerState.green)
                    {
                        spriteBatch.Draw(greenBomb, bomb[i].rect, Color.White);
                    }
                    
                }
                else
                {
                    for (int a = 0; a < bomb[i].fireParticles.numberOf; a++)
                    {
                        if (bomb[i].fireParticles.alive[a])
                        {
                            // Multiplying the color by alpha / 255 scales every channel, so alpha
                            // 128 draws at about half strength; each particle rotates about center
                            // at scale 1.
                            spriteBatch.Draw(fireTexture, bomb[i].fireParticles.position[a], null, bomb[i].fireParticles.color[a] * (bomb[i].fireParticles.alpha[a] / 255f), bomb[i].fireParticles.rotation[a], bomb[i].fireParticles.center, 1, SpriteEffects.None, 0f);
                        }
                    }
                }

            }
        }


    }
}
