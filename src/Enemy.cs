/*
 * Runs four colored enemies through a round: it loads their sprites and parts, spawns them from
 * off-screen on a shared timer, flies them between jet and hover states, fires one leftward bullet
 * per enemy, applies hits to the player objects held by Game1, and plays death and impact effects.
 * State lives in the enemies array of structs, which the methods change in place by index. The
 * shared enemyController timers and bounds and one static Random are also shared state. load must
 * run before set, and set resets a round. The update methods feed one another: update fires
 * bullets that updateBullets moves and resolves, and updateExplosion returns spent bullets to
 * waiting so they can fire again. updateHealth turns dead enemies into particle bursts that update
 * fades out before freeing the slot for respawn, and drawEnemies renders whatever state each slot
 * is in.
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
    /// <summary>
    /// Holds all four enemies, their textures and the spawn controller. Methods take an index i and
    /// act on enemies[i], so each index is tied to one color through drawEnemies and the health bar
    /// colors set in load.
    /// </summary>
    public class Enemy
    {
        /// <summary>
        /// A particle pool kept as parallel arrays with one slot per index below numberof.
        /// loadEnemy or loadBullet must allocate the arrays before set, spawn or update touch them.
        /// Because the struct holds array references, a copy of it shares the same particle data.
        /// </summary>
        public struct Particle
        {
            public Texture2D texture;
            public bool[] alive;
            /// <summary>
            /// Per-update velocity in pixels, drawn by set or setBullet.
            /// </summary>
            public Vector2[] direction;
            public Vector2[] position;
            /// <summary>
            /// Draw scale, which spawn also uses to space the grid cells; every load sets it to 1.
            /// </summary>
            public float[] size;
            public int[] life;
            public int[] minLife;
            public int[] maxlife;
            /// <summary>
            /// Bound for random drift: set draws each velocity component from -speed to speed - 1,
            /// since Random.Next excludes its upper bound.
            /// </summary>
            public int speed;
            /// <summary>
            /// Alpha removed per update. With 9 and a start of 255, 28 full steps leave 3, so a
            /// particle dies on its 29th update.
            /// </summary>
            public int[] fader;
            /// <summary>
            /// Opacity on a 0 to 255 scale; draw code divides by 255 to get a tint multiplier.
            /// </summary>
            public float[] alpha;
            public int numberof;

            /// <summary>
            /// Result of update: true when no particle is left alive.
            /// </summary>
            public bool moveOn;
            /// <summary>
            /// Sizes the pool for an enemy death burst: 70 particles fill exactly the 7 rows of 10
            /// that spawn lays out, with a drift bound of 8.
            /// </summary>
            public void loadEnemy(ContentManager content)
            {
                numberof = 70;
                texture = content.Load<Texture2D>("whiteCircle");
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
               

                // Every slot starts dead and fully opaque; velocities stay zero until set runs.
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
            /// Same layout as loadEnemy, but with 15 particles and a drift bound of 5, for the
            /// spray where a bullet lands.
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
            /// Kills every particle and gives each a fresh random velocity. With speed 8, each
            /// component is an integer from -8 to 7, so a particle can get zero velocity and only
            /// fade in place. spawn keeps these velocities, so every burst from this pool repeats
            /// the same pattern until set runs again.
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
            /// X is drawn from 0 to speed - 1, so the spray never drifts left and moves back
            /// against the bullet's leftward travel; Y still spreads both ways.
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
            /// Revives every particle with full opacity at the rect's left edge and vertical
            /// middle. For a rect at (300, 200) with height 20, all 15 particles start at (300,
            /// 210).
            /// </summary>
            public void spawnBullet( Rectangle bulletRect)
            {
                for (int i = 0; i < numberof; i++) 
                {
                    alive[i] = true;
                    alpha[i] = 255;
                    position[i].X = bulletRect.X;
                    position[i].Y = bulletRect.Y + bulletRect.Height/2;

                }
            }
            /// <summary>
            /// Lays the 70 particles over the rect as a grid 10 cells wide and 7 tall, each cell
            /// one texture scaled by size, so the burst starts in the sprite's footprint. The row
            /// is i / 10 and the column is i % 10. For example, i = 23 sits 3 cell widths right of
            /// X and 2 cell heights below Y.
            /// </summary>
            public void spawn(Rectangle kubeRect)
            {

                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = true;
                    alpha[i] = 255;
                    if (i < 10)
                    {
                        position[i].X = kubeRect.X + i * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y;

                    }
                    else if (i < 20)
                    {
                        position[i].X = kubeRect.X + (i - 10) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + (size[i] * texture.Height);

                    }
                    else if (i < 30)
                    {
                        position[i].X = kubeRect.X + (i - 20) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + 2 * (size[i] * texture.Height);

                    }
                    else if (i < 40)
                    {
                        position[i].X = kubeRect.X + (i - 30) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + 3 * (size[i] * texture.Height);

                    }
                    else if (i < 50)
                    {
                        position[i].X = kubeRect.X + (i - 40) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + 4 * (size[i] * texture.Height);

                    }
                    else if (i < 60)
                    {
                        position[i].X = kubeRect.X + (i - 50) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + 5 * (size[i] * texture.Height);

                    }
                    else if (i < 70)
                    {
                        position[i].X = kubeRect.X + (i - 60) * (size[i] * texture.Width);
                        position[i].Y = kubeRect.Y + 6 * (size[i] * texture.Height);

                    }

                }
            }
            /// <summary>
            /// Advances one frame: each live particle moves by its direction and loses up to fader
            /// alpha, dying the moment alpha reaches exactly 0. Returns true only when no particle
            /// is alive afterward, and callers use that to end a death or impact effect. A pool
            /// with nothing spawned returns true at once.
            /// </summary>
            public bool update()
            {

                moveOn = true;

                for (int i = 0; i < numberof; i++)
                {
                    

                    if (alive[i])
                    {
                        position[i] += direction[i];

                        // Alpha is lowered by 1 per step rather than by fader at once, so the
                        // exact-zero test below is hit. Starting from the whole number 255,
                        // repeated steps of 1 land on 0.
                        for (int j = 0; j < fader[i]; j++)
                            {
                                if (alpha[i] > 0)
                                {
                                    alpha[i] -= 1;

                                    if (alpha[i] == 0)
                                    {
                                        alive[i] = false;
                                        // Stops further steps so alpha never goes below 0.
                                        break;
                                    }



                                }
                            }
                        



                    }
                    // Checked after the fade, so a particle that died this call no longer keeps
                    // the pool running.
                    if (alive[i])
                    {
                        moveOn = false;
                    }

                   
                   
                }
                if (moveOn)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }




        }
        public Particle particle;

        //textures
        public Texture2D blueEnemy, redEnemy, purpleEnemy, orangeEnemy;
        /// <summary>
        /// Explosion sheets are strips of frames picked by sourceRect. load sizes every bullet
        /// explosion from the red sheet's dimensions.
        /// </summary>
        public Texture2D redExplosion, blueExplosion, purpleExplosion, orangeExplosion;
        public Texture2D redBullet, blueBullet, purpleBullet, orangeBullet;
        public Texture2D blueExhaust, redExhaust, purpleExhaust, orangeExhaust;

        /// <summary>
        /// Shared spawn counter and cap, plus the random ranges for jet targets, hover length and
        /// hover depth.
        /// </summary>
        public EnemyController enemyController;
        /// <summary>
        /// An array of structs: change members through enemies[i] in place. Copying an element into
        /// a local and editing it would change only the copy.
        /// </summary>
        public Enemies[] enemies;
        /// <summary>
        /// Must stay 4, because drawEnemies and the health bar colors in load index slots 0 to 3
        /// directly.
        /// </summary>
        public int numEnemies;
        /// <summary>
        /// Textures load before the loop because the bullet, explosion and enemy rects are sized
        /// from redBullet, redExplosion and blueEnemy.
        /// </summary>
        public void load(ContentManager content)
        {
            redExplosion = content.Load<Texture2D>("Explosions\\redExplosion");
            blueExplosion = content.Load<Texture2D>("Explosions\\blueExplosion");
            purpleExplosion = content.Load<Texture2D>("Explosions\\purpleExplosion");
            orangeExplosion = content.Load<Texture2D>("Explosions\\orangeExplosion");
            

            numEnemies = 4;
            blueEnemy = content.Load<Texture2D>("Enemy\\blueEnemy");
            redEnemy = content.Load<Texture2D>("Enemy\\redEnemy");
            purpleEnemy = content.Load<Texture2D>("Enemy\\purpleEnemy");
            orangeEnemy = content.Load<Texture2D>("Enemy\\orangeEnemy");
            blueExhaust = content.Load<Texture2D>("Enemy\\blueExhaust");
            redExhaust = content.Load<Texture2D>("Enemy\\redExhaust");
            purpleExhaust = content.Load<Texture2D>("Enemy\\purpleExhaust");
            orangeExhaust = content.Load<Texture2D>("Enemy\\orangeExhaust");
            blueBullet = content.Load<Texture2D>("Bullets\\blueSaber");
            redBullet = content.Load<Texture2D>("Bullets\\redSaber");
            purpleBullet = content.Load<Texture2D>("Bullets\\purpleSaber");
            orangeBullet = content.Load<Texture2D>("Bullets\\orangeSaber");

            enemyController = new EnemyController();
            
            // Targets come from Random.Next, so X falls in 200 to 889 and Y in 80 to 557.
            enemyController.minX = 200;
            enemyController.maxX = 890;

            enemyController.minY = 80;
            enemyController.maxY = 558;

            // A hover lasts 140 to 159 updates, and the bob depth is 40 to 99 pixels.
            enemyController.minHoverTimer = 140;
            enemyController.maxHoverTimer = 160;

            enemyController.spawnTimer = 0;
            // Counter ticks needed between spawns; decreaseSpawnTimer lowers the cap and set
            // restores it.
            enemyController.spawnTimerCap = 600;

            enemyController.minHoverAmount = 40;
            enemyController.maxHoverAmount = 100;

            enemies = new Enemies[numEnemies];

            
                for (int i = 0; i < numEnemies; i++)
                {
                    enemies[i] = new Enemies();
                    enemies[i].particle = new Enemy.Particle();
                    enemies[i].particle.loadEnemy(content);

                    enemies[i].healthbar = new HealthBar();
                    enemies[i].healthbar.load(content);

                    enemies[i].bullet = new BulletStruct();
                    enemies[i].bullet.rect = new Rectangle(0, 0, redBullet.Width, redBullet.Height);
                    enemies[i].bullet.damage = 6;
                    enemies[i].bullet.speed = 15;
                    // With timerCap 1, spawnBullet spends one waiting call counting before it can
                    // fire, each time the bullet returns.
                    enemies[i].bullet.timerCap = 1;
                    enemies[i].bullet.timer = 0;
                    enemies[i].alive = false;
                    enemies[i].bullet.particle = new Enemy.Particle();
                    enemies[i].bullet.particle.loadBullet(content);
                    enemies[i].bullet.explosionStruct = new ExplosionStruct();
                    // The explosion is drawn at half the sheet's width and twice its height. Each
                    // frame shows one fifth of the sheet's width.
                    enemies[i].bullet.explosionStruct.rect = new Rectangle(0, 0, redExplosion.Width / 2, redExplosion.Height * 2);
                    enemies[i].bullet.explosionStruct.sourceRect = new Rectangle(0, 0, redExplosion.Width / 5, redExplosion.Height);
                    enemies[i].bullet.explosionStruct.timerCap = 3;

                    enemies[i].exhaust = new ExhuastStruct();
                    // The flame is drawn at 60x60 from a 40x40 frame, alternating between source X
                    // 0 and 40.
                    enemies[i].exhaust.rect = new Rectangle(0, 0, 60, 60);
                    enemies[i].exhaust.sourceRect = new Rectangle(0, 0, 40, 40);
                    enemies[i].exhaust.sourceOne = 0;
                    enemies[i].exhaust.sourceTwo = 40;
                    enemies[i].exhaust.timerCap = 3;
                    enemies[i].exhaust.timer = 0;

                    // Starts 500 px above the origin, so nothing shows before a spawn places it.
                    enemies[i].rect = new Rectangle(0, -500, blueEnemy.Width, blueEnemy.Height);
                    enemies[i].alive = false;
                    enemies[i].jetSpeed = 12;
                    enemies[i].hoverSpeed = 2;
                    enemies[i].hoverBool = true;
                    // Drawn per enemy, so hover spans usually differ between slots.
                    enemies[i].hoverTimerCap = random.Next(enemyController.minHoverTimer, enemyController.maxHoverTimer);
                }
            

            // These colors follow the texture order in drawEnemies and also tint each enemy's
            // death and impact particles.
            enemies[0].healthbar.color = new Color(0, 165, 255, 255);
            enemies[1].healthbar.color = Color.Red;
            enemies[2].healthbar.color = new Color(255, 132, 0, 255);
            enemies[3].healthbar.color = new Color(193, 0, 255, 255);
        }
        /// <summary>
        /// Resets a round: every enemy is dead and parked above the top edge, particle pools are
        /// re-randomized, bullets wait, explosions are off, and the spawn cap is back to 600.
        /// </summary>
        public void set(Score score)
        {
            // Starting at -100 adds 100 ticks before the first spawn. The counter ticks once per
            // dead enemy per update, so with all four dead the first spawn comes on tick 701, in
            // the 176th update.
            enemyController.spawnTimer = -100;
            enemyController.spawnTimerCap = 600;
            for (int i = 0; i < numEnemies; i++)
            {

                enemies[i].bullet.particle.setBullet();
                enemies[i].particle.set();
                enemies[i].healthbar.set();
                enemies[i].bullet.explosionStruct.set();
                enemies[i].bullet.state = BulletState.waiting;
                enemies[i].bullet.alive = false;
                enemies[i].alive = false;
                // Parks the enemy 10 px above the top edge.
                enemies[i].rect.Y = -enemies[i].rect.Height-10;
                // Moves the flame with the rect; this call also advances the flame's frame timer.
                enemies[i].exhaust.update(enemies[i].rect);
                // The hovering state does nothing while the enemy is dead; spawning switches it to
                // jet through setTargetXAndY.
                enemies[i].state = State.hovering;
                enemies[i].hoverTimer = 0;
                enemies[i].hoverTimerCap = random.Next(enemyController.minHoverTimer, enemyController.maxHoverTimer);
                // The only place hoverAmountCap is drawn, so the bob depth stays fixed for the
                // whole round.
                enemies[i].hoverAmountCap = random.Next(enemyController.minHoverAmount, enemyController.maxHoverAmount);
            }
            



        }
        /// <summary>
        /// Starts a jet leg to a random point inside the controller bounds, and draws the length of
        /// the hover that follows arrival.
        /// </summary>
        public void setTargetXAndY(int i)
        {
            enemies[i].hoverTimer = 0;
            enemies[i].hoverTimerCap = random.Next(enemyController.minHoverTimer, enemyController.maxHoverTimer);
            enemies[i].targetX = random.Next(enemyController.minX, enemyController.maxX);
            enemies[i].targetY = random.Next(enemyController.minY, enemyController.maxY);
            enemies[i].state = State.jet;
            enemies[i].exhaust.update(enemies[i].rect);
        }
        /// <summary>
        /// Picks an off-screen entry point with X in [-width - 100, 1280 + width + 100). If the
        /// rect lies fully left of 0 or starts at or past 1280, it enters from the side at a random
        /// Y from 0 to 599; otherwise it drops in from just above the top. With width 100, X = -150
        /// gives Right = -50 and a side entry, while X = 500 starts at Y = -110.
        /// </summary>
        public void spawnAnEnemy(int i)
        {
            enemies[i].rect.X = random.Next(-enemies[i].rect.Width - 100, 1280 + enemies[i].rect.Width + 100);
            if (enemies[i].rect.Right <= 0 || enemies[i].rect.X >= 1280)
            {
                enemies[i].rect.Y = random.Next(0, 600);
            }
            else
            {
                enemies[i].rect.Y = -enemies[i].rect.Height - 10;
            }
            enemies[i].alive = true;
            enemies[i].exhaust.update(enemies[i].rect);
            // Refills health to 132 and parks the bar off-screen until updateHealth positions it.
            enemies[i].healthbar.set();



        }
        /// <summary>
        /// Runs each living enemy's state machine. Each dead slot instead ticks the shared spawn
        /// counter, and the slot being checked when the counter passes the cap is spawned and sent
        /// on a jet leg.
        /// </summary>
        public void update(Game1 game1)
        {
            for (int i = 0; i < numEnemies; i++)
            {
                if (enemies[i].alive)
                {
                    switch (enemies[i].state)
                    {



                        case State.jet:
                            {
                                // Arrival is tested at the start of a call, so the switch to
                                // hovering comes one update after the rect reaches its target.
                                if (!(enemies[i].rect.X == enemies[i].targetX && enemies[i].rect.Y == enemies[i].targetY))
                                {

                                    // Steps one pixel at a time so the rect stops exactly on
                                    // target without overshooting. X moves up to jetSpeed (12) px
                                    // per update and Y up to jetSpeed / 3 (4) px. For example,
                                    // (1000, 100) to (400, 300) takes 50 updates on each axis.
                                    for (int j = 0; j < enemies[i].jetSpeed; j++)
                                    {
                                        if (enemies[i].rect.X < enemies[i].targetX)
                                        {
                                            enemies[i].rect.X += 1;
                                        }
                                        else if (enemies[i].rect.X > enemies[i].targetX)
                                        {
                                            enemies[i].rect.X -= 1;
                                        }
                                        else
                                        {
                                            break;
                                        }


                                    }

                                    for (int j = 0; j < enemies[i].jetSpeed / 3; j++)
                                    {
                                        if (enemies[i].rect.Y < enemies[i].targetY)
                                        {
                                            enemies[i].rect.Y += 1;
                                        }
                                        else if (enemies[i].rect.Y > enemies[i].targetY)
                                        {
                                            enemies[i].rect.Y -= 1;
                                        }
                                        else
                                        {
                                            break;
                                        }


                                    }



                                }
                                else
                                {
                                    enemies[i].state = State.hovering;
                                }
                            }
                            break;
                        case State.hovering:
                            {
                                // Once the enemy's left edge is left of the kube's right edge, it
                                // stops hovering, plays the jet sound and flies to X = 1150 -
                                // width at a random height.
                                if (enemies[i].rect.X < game1.kube.rect.Right)
                                {
                                    game1.sounds.enemies.jet.play(game1.music);
                                    enemies[i].state = State.jet;
                                    enemies[i].targetX = 1150 - enemies[i].rect.Width;
                                    enemies[i].targetY = random.Next(enemyController.minY, enemyController.maxY);
                                }
                                else
                                {
                                    // Tries to fire on every hovering update;
                                    // BulletStruct.spawnBullet applies the cooldown, aim and
                                    // one-bullet-at-a-time checks.
                                    enemies[i].bullet.spawnBullet(enemies[i].rect, game1.kube.rect, game1);

                                    // Bobs for hoverTimerCap updates, then picks a new target and
                                    // jets.
                                    if (enemies[i].hoverTimer < enemies[i].hoverTimerCap)
                                    {
                                        enemies[i].hoverTimer++;
                                        // Moves up to hoverSpeed (2) px per update. While
                                        // hoverBool is true the sprite moves down; after
                                        // hoverAmountCap pixels the direction flips and the count
                                        // restarts, and the flipping step moves no pixel.
                                        // hoverAmount and hoverBool carry over between hovers, so
                                        // a new hover resumes mid-swing.
                                        for (int j = 0; j < enemies[i].hoverSpeed; j++)
                                        {
                                            if (enemies[i].hoverBool)
                                            {
                                                if (enemies[i].hoverAmount < enemies[i].hoverAmountCap)
                                                {
                                                    enemies[i].hoverAmount++;
                                                    enemies[i].rect.Y += 1;
                                                }
                                                else
                                                {
                                                    enemies[i].hoverBool = false;
                                                    enemies[i].hoverAmount = 0;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                if (enemies[i].hoverAmount < enemies[i].hoverAmountCap)
                                                {
                                                    enemies[i].hoverAmount++;
                                                    enemies[i].rect.Y -= 1;
                                                }
                                                else
                                                {
                                                    enemies[i].hoverBool = true;
                                                    enemies[i].hoverAmount = 0;
                                                    break;
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        enemies[i].hoverTimer = 0;
                                        setTargetXAndY(i);
                                    }

                                }
                            }
                            break;
                        case State.particles:
                            {
                                // When the death burst has fully faded, the enemy becomes dead,
                                // and the spawn counter can reuse this slot.
                                if (enemies[i].particle.update())
                                {
                                    enemies[i].alive = false;
                                }
                            }
                            break;
                    }

                    // Keeps the flame on the rect after any move in the states above.
                    enemies[i].exhaust.update(enemies[i].rect);
                }
                else
                {
                    // One counter is shared by all dead slots, so it fills faster the more enemies
                    // are dead.
                    if (enemyController.spawnTimer < enemyController.spawnTimerCap)
                    {
                        enemyController.spawnTimer++;
                    }
                    else
                    {
                        enemyController.spawnTimer = 0;
                        spawnAnEnemy(i);
                        setTargetXAndY(i);
                    }

                }

            }

        }
        /// <summary>
        /// Restarts the explosion animation at its first frame with a fresh timer.
        /// </summary>
        public void spawnExplosion(int i)
        {
            enemies[i].bullet.explosionStruct.alive = true;
            enemies[i].bullet.explosionStruct.timer = 0;
            enemies[i].bullet.explosionStruct.sourceRect.X = 0;

        }
        /// <summary>
        /// Advances the impact effect of every enemy's bullet. Returns true if any bullet finished
        /// its effect this call and went back to waiting. spawnBullet fires only from waiting, so a
        /// bullet that hit cannot fire again until this runs.
        /// </summary>
        public bool updateExplosion(Rectangle kubeRect, Rectangle shipRect)
        {
            bool finished = false;
            for (int i = 0; i < numEnemies; i++)
            {
                

                

                if (enemies[i].bullet.state == BulletState.explosion)
                {
                    if (enemies[i].bullet.explosionStruct.alive)
                    {
                        // Pinned to the kube on each update, 35 px left of it and centered on its
                        // middle, so it follows a moving kube.
                        enemies[i].bullet.explosionStruct.rect.X = kubeRect.X - 35;
                        enemies[i].bullet.explosionStruct.rect.Y = kubeRect.Center.Y - enemies[i].bullet.explosionStruct.rect.Height / 2;

                        // Each frame shows for 4 updates: timer counts 0 to timerCap (3), and the
                        // call that finds it at 3 moves sourceRect 50 px along.
                        if (enemies[i].bullet.explosionStruct.timer < enemies[i].bullet.explosionStruct.timerCap)
                        {
                            enemies[i].bullet.explosionStruct.timer++;
                        }
                        else
                        {
                            enemies[i].bullet.explosionStruct.timer = 0;
                            enemies[i].bullet.explosionStruct.sourceRect.X += 50;

                            // Frames at source X 0, 50, and so on up to 250 play, six in all.
                            // Reaching 300 ends the effect, 24 updates after spawnExplosion.
                            if (enemies[i].bullet.explosionStruct.sourceRect.X >= 300)
                            {
                                enemies[i].bullet.explosionStruct.alive = false;
                                enemies[i].bullet.state = BulletState.waiting;
                                finished = true;
                            }
                        }



                    }
                }
                else if (enemies[i].bullet.state == BulletState.particles)
                {
                    // The impact spray is done once every particle has faded.
                    if (enemies[i].bullet.particle.update())
                    {
                        enemies[i].bullet.state = BulletState.waiting;
                        finished = true;

                    }
                }


            }
            return finished;


        }
        /// <summary>
        /// Moves each live missile 15 px left per update and tests it against the kube, then
        /// purpleKube, then ships; only the first match in that order applies. A kube hit plays the
        /// explosion animation, and the other two hits play a particle spray. Each hit subtracts
        /// the bullet's damage (6) from that target's health and stops the missile.
        /// </summary>
        public void updateBullets(Game1 game1)
        {
            for (int i = 0; i < numEnemies; i++)
            {
                if (enemies[i].bullet.alive)
                {
                    if (enemies[i].bullet.state == BulletState.missile)
                    {
                        enemies[i].bullet.rect.X -= enemies[i].bullet.speed;
                        if (enemies[i].bullet.rect.Intersects(game1.kube.rect))
                        {
                            game1.sounds.enemies.shotLanding.play(game1.music);
                            // Kube hits rumble playerIndex[0] at 0.5; purpleKube hits rumble
                            // playerIndex[2].
                            game1.setBigVibration(game1.playerIndex[0],0.5f);
                            game1.kube.setPainLong();
                            spawnExplosion(i);
                            enemies[i].bullet.state = BulletState.explosion;
                            enemies[i].bullet.alive = false;
                            game1.kube.healthBar.health -= enemies[i].bullet.damage;
                            

                        }
                        else if(enemies[i].bullet.rect.Intersects(game1.purpleKube.rect))
                        {
                            game1.sounds.enemies.shotLanding.play(game1.music);
                            game1.setBigVibration(game1.playerIndex[2], 0.5f);
                            game1.purpleKube.setPainLong();
                            enemies[i].bullet.particle.spawnBullet(enemies[i].bullet.rect);
                            enemies[i].bullet.state = BulletState.particles;
                            enemies[i].bullet.alive = false;
                            game1.purpleKube.healthBar.health -= enemies[i].bullet.damage;
                        }
                        else if(enemies[i].bullet.rect.Intersects(game1.ships.rect))
                        {
                            // A dead ship does not stop the missile, which keeps flying left.
                            if (game1.ships.alive)
                            {
                                game1.sounds.enemies.shotLanding.play(game1.music);
                                game1.setBigVibration(game1.playerIndex[0], 0.1f);
                                enemies[i].bullet.particle.spawnBullet(enemies[i].bullet.rect);
                                enemies[i].bullet.state = BulletState.particles;
                                enemies[i].bullet.alive = false;
                                game1.ships.healthBar.health -= enemies[i].bullet.damage;
                            }
                            


                        }
                        // A missile that passes the left edge returns to waiting, so its enemy can
                        // fire again.
                        if (enemies[i].bullet.rect.Right <= 0)
                        {
                            enemies[i].bullet.state = BulletState.waiting;
                            enemies[i].bullet.alive = false;
                        }




                    }


                }
            }
        }
        /// <summary>
        /// Each kill shortens the spawn delay by 30 while the cap is above 70. From 600 it reaches
        /// 90 after 17 kills and 60 on the 18th, where it stays until set restores 600.
        /// </summary>
        public void decreaseSpawnTimer()
        {
            if (enemyController.spawnTimerCap > 70)
            {
                enemyController.spawnTimerCap -= 30;
            }

        }
        /// <summary>
        /// Checks each living enemy whose death burst has not started. At 0 health or below, it
        /// awards sound, experience, kill counts, +500 score to both modes and a pop-up, and
        /// shortens the spawn delay. The enemy then turns into a particle burst, and the particles
        /// state excludes it from this check, so the rewards happen once per death.
        /// </summary>
        public void updateHealth(Game1 game1)
        {
            for (int i = 0; i < numEnemies; i++)
            {
                if (enemies[i].state != State.particles && enemies[i].alive)
                {
                    if (enemies[i].healthbar.health <= 0)
                    {
                        game1.sounds.enemies.explode.play(game1.music);
                        game1.experience.addExp2(game1);
                        game1.singleKinetic.enemiesBeaten++;
                        game1.multiPlayerKinetic.enemiesBeaten++;
                        decreaseSpawnTimer();
                        // Clamped to 0 so the bar width set below is never negative.
                        enemies[i].healthbar.health = 0;
                        enemies[i].state = State.particles;
                        // The burst is laid over the enemy's own rect.
                        enemies[i].particle.spawn(enemies[i].rect);
                        game1.singleKinetic.currentScore += 500;
                        game1.multiPlayerKinetic.currentScore += 500;
                        game1.numbers.p_500.spawnOne(enemies[i].rect.X, enemies[i].rect.Y);
                    }
                    else if (enemies[i].healthbar.health > enemies[i].healthbar.maxHealth)
                    {
                        // Clamping also keeps the front bar from growing past the back bar.
                        enemies[i].healthbar.health = enemies[i].healthbar.maxHealth;
                    }
                    // The bar's width follows health, and the bar follows the rect, on each call.
                    enemies[i].healthbar.updateHealthPosition(enemies[i].rect);

                }

            }

        }
        /// <summary>
        /// Draws all four enemies the same way, each with its own color set. First comes its
        /// bullet: the missile sprite, the current explosion frame, or impact particles tinted with
        /// the health bar color. Then, if the enemy is alive, it draws either the exhaust, body and
        /// health bar, or the fading death particles.
        /// </summary>
        public void drawEnemies(SpriteBatch spriteBatch)
        {
            

            if (enemies[0].bullet.state == BulletState.missile)
            {
                if (enemies[0].bullet.alive)
                {
                    spriteBatch.Draw(blueBullet, enemies[0].bullet.rect, Color.White);
                }

            }
            else if (enemies[0].bullet.state == BulletState.explosion)
            {
                if (enemies[0].bullet.explosionStruct.alive)
                {
                    spriteBatch.Draw(blueExplosion, enemies[0].bullet.explosionStruct.rect, enemies[0].bullet.explosionStruct.sourceRect, Color.White);
                }
            }
            else if (enemies[0].bullet.state == BulletState.particles)
            {
                for (int i = 0; i < enemies[0].bullet.particle.numberof; i++)
                {
                    if (enemies[0].bullet.particle.alive[i])
                    {
                        // Impact particles are drawn at full tint; they vanish when update marks
                        // them dead rather than fading on screen.
                        spriteBatch.Draw(enemies[0].bullet.particle.texture, enemies[0].bullet.particle.position[i], enemies[0].healthbar.color);
                    }


                }
            }

            if (enemies[0].alive)
            {
                if (enemies[0].state != State.particles)
                {
                    spriteBatch.Draw(blueExhaust, enemies[0].exhaust.rect, enemies[0].exhaust.sourceRect, Color.White);
                    spriteBatch.Draw(blueEnemy, enemies[0].rect, Color.White);
                    // The black back bar is drawn first, then the colored bar on top, inset 2 px.
                    spriteBatch.Draw(enemies[0].healthbar.whiteTexture, enemies[0].healthbar.backRect, Color.Black);
                    spriteBatch.Draw(enemies[0].healthbar.whiteTexture, enemies[0].healthbar.forwardRect, enemies[0].healthbar.color);
                }
                else
                {
                    for (int i = 0; i < enemies[0].particle.numberof; i++)
                    {
                        if (enemies[0].particle.alive[i])
                        {
                            // Tint scaled by alpha / 255 fades the particle out, and size scales
                            // the texture.
                            spriteBatch.Draw(enemies[0].particle.texture, enemies[0].particle.position[i],null, enemies[0].healthbar.color * (enemies[0].particle.alpha[i] / 255),0f,Vector2.Zero,enemies[0].particle.size[i],SpriteEffects.None,0);


                        }

                    }
                }

            }

            // Red enemy, slot 1, drawn in the same order as slot 0.
            if (enemies[1].bullet.state == BulletState.missile)
            {
                if (enemies[1].bullet.alive)
                {
                    spriteBatch.Draw(redBullet, enemies[1].bullet.rect, Color.White);
                }

            }
            else if (enemies[1].bullet.state == BulletState.explosion)
            {
                if (enemies[1].bullet.explosionStruct.alive)
                {
                    spriteBatch.Draw(redExplosion, enemies[1].bullet.explosionStruct.rect, enemies[1].bullet.explosionStruct.sourceRect, Color.White);
                }
            }
            else if (enemies[1].bullet.state == BulletState.particles)
            {
                for (int i = 0; i < enemies[1].bullet.particle.numberof; i++)
                {
                    if (enemies[1].bullet.particle.alive[i])
                    {
                        spriteBatch.Draw(enemies[1].bullet.particle.texture, enemies[1].bullet.particle.position[i], enemies[1].healthbar.color);
                    }


                }
            }

            if (enemies[1].alive)
            {
                if (enemies[1].state != State.particles)
                {
                    spriteBatch.Draw(redExhaust, enemies[1].exhaust.rect, enemies[1].exhaust.sourceRect, Color.White);
                    spriteBatch.Draw(redEnemy, enemies[1].rect, Color.White);
                    spriteBatch.Draw(enemies[1].healthbar.whiteTexture, enemies[1].healthbar.backRect, Color.Black);
                    spriteBatch.Draw(enemies[1].healthbar.whiteTexture, enemies[1].healthbar.forwardRect, enemies[1].healthbar.color);
                }
                else
                {
                    for (int i = 0; i < enemies[1].particle.numberof; i++)
                    {
                        if (enemies[1].particle.alive[i])
                        {
                            spriteBatch.Draw(enemies[1].particle.texture, enemies[1].particle.position[i], null, enemies[1].healthbar.color * (enemies[1].particle.alpha[i] / 255), 0f, Vector2.Zero, enemies[1].particle.size[i], SpriteEffects.None, 0);


                        }

                    }
                }

            }

            // Orange enemy, slot 2, drawn in the same order as slot 0.
            if (enemies[2].bullet.state == BulletState.missile)
            {
                if (enemies[2].bullet.alive)
                {
                    spriteBatch.Draw(orangeBullet, enemies[2].bullet.rect, Color.White);
                }

            }
            else if (enemies[2].bullet.state == BulletState.explosion)
            {
                if (enemies[2].bullet.explosionStruct.alive)
                {
                    spriteBatch.Draw(orangeExplosion, enemies[2].bullet.explosionStruct.rect, enemies[2].bullet.explosionStruct.sourceRect, Color.White);
                }
            }
            else if (enemies[2].bullet.state == BulletState.particles)
            {
                for (int i = 0; i < enemies[2].bullet.particle.numberof; i++)
                {
                    if (enemies[2].bullet.particle.alive[i])
                    {
                        spriteBatch.Draw(enemies[2].bullet.particle.texture, enemies[2].bullet.particle.position[i], enemies[2].healthbar.color);
                    }


                }
            }

            if (enemies[2].alive)
            {
                if (enemies[2].state != State.particles)
                {
                    spriteBatch.Draw(orangeExhaust, enemies[2].exhaust.rect, enemies[2].exhaust.sourceRect, Color.White);
                    spriteBatch.Draw(orangeEnemy, enemies[2].rect, Color.White);
                    spriteBatch.Draw(enemies[2].healthbar.whiteTexture, enemies[2].healthbar.backRect, Color.Black);
                    spriteBatch.Draw(enemies[2].healthbar.whiteTexture, enemies[2].healthbar.forwardRect, enemies[2].healthbar.color);
                }
                else
                {
                    for (int i = 0; i < enemies[2].particle.numberof; i++)
                    {
                        if (enemies[2].particle.alive[i])
                        {
                            spriteBatch.Draw(enemies[2].particle.texture, enemies[2].particle.position[i], null, enemies[2].healthbar.color * (enemies[2].particle.alpha[i] / 255), 0f, Vector2.Zero, enemies[2].particle.size[i], SpriteEffects.None, 0);


                        }

                    }
                }

            }

            // Purple enemy, slot 3, drawn in the same order as slot 0.
            if (enemies[3].bullet.state == BulletState.missile)
            {
                if (enemies[3].bullet.alive)
                {
                    spriteBatch.Draw(purpleBullet, enemies[3].bullet.rect, Color.White);
                }

            }
            else if (enemies[3].bullet.state == BulletState.explosion)
            {
                if (enemies[3].bullet.explosionStruct.alive)
                {
                    spriteBatch.Draw(purpleExplosion, enemies[3].bullet.explosionStruct.rect, enemies[3].bullet.explosionStruct.sourceRect, Color.White);
                }
            }
            else if (enemies[3].bullet.state == BulletState.particles)
            {
                for (int i = 0; i < enemies[3].bullet.particle.numberof; i++)
                {
                    if (enemies[3].bullet.particle.alive[i])
                    {
                        spriteBatch.Draw(enemies[3].bullet.particle.texture, enemies[3].bullet.particle.position[i], enemies[3].healthbar.color);
                    }


                }
            }

            if (enemies[3].alive)
            {
                if (enemies[3].state != State.particles)
                {
                    spriteBatch.Draw(purpleExhaust, enemies[3].exhaust.rect, enemies[3].exhaust.sourceRect, Color.White);
                    spriteBatch.Draw(purpleEnemy, enemies[3].rect, Color.White);
                    spriteBatch.Draw(enemies[3].healthbar.whiteTexture, enemies[3].healthbar.backRect, Color.Black);
                    spriteBatch.Draw(enemies[3].healthbar.whiteTexture, enemies[3].healthbar.forwardRect, enemies[3].healthbar.color);
                }
                else
                {
                    for (int i = 0; i < enemies[3].particle.numberof; i++)
                    {
                        if (enemies[3].particle.alive[i])
                        {
                            spriteBatch.Draw(enemies[3].particle.texture, enemies[3].particle.position[i], null, enemies[3].healthbar.color * (enemies[3].particle.alpha[i] / 255), 0f, Vector2.Zero, enemies[3].particle.size[i], SpriteEffects.None, 0);


                        }

                    }
                }

            }




        }
        /// <summary>
        /// hovering bobs and shoots; jet flies to the target; particles plays the death burst while
        /// alive stays true until the burst ends.
        /// </summary>
        public enum State
        {
            hovering, jet, particles
        }
        /// <summary>
        /// Spawn bounds and ranges; its min values are inclusive and its max values exclusive
        /// wherever Random.Next draws from them.
        /// </summary>
        public struct EnemyController
        {
            public int minX, maxX, minY, maxY, minHoverTimer, maxHoverTimer, minHoverAmount, maxHoverAmount, spawnTimer, spawnTimerCap;

        }
        /// <summary>
        /// Per-enemy record. targetX and targetY are the jet destination; hoverAmount counts pixels
        /// moved in the current bob direction.
        /// </summary>
        public struct Enemies
        {
            public Particle particle;
            public HealthBar healthbar;
            public BulletStruct bullet;
            public ExhuastStruct exhaust;
            public State state;
            public Rectangle rect;
            public bool alive;
            public int jetSpeed, hoverSpeed, targetX, targetY, hoverTimer, hoverTimerCap, hoverAmount, hoverAmountCap;
            public bool hoverBool;
        }
        /// <summary>
        /// set only clears alive; spawnExplosion resets the timer and frame when a hit starts the
        /// effect.
        /// </summary>
        public struct ExplosionStruct
        {
            public Rectangle rect, sourceRect;
            public bool alive;
            public int timer, timerCap;
            public void set()
            {
                alive = false;
            }
            
        }
        /// <summary>
        /// One bullet per enemy, reused for every shot. timer is the fire cooldown, and rect is the
        /// missile's position while in flight.
        /// </summary>
        public struct BulletStruct
        {
            public int timer, timerCap, damage;
            public bool alive;
            public int speed;
            public Rectangle rect;
            public BulletState state;
            public ExplosionStruct explosionStruct;
            public Particle particle;
            /// <summary>
            /// Fires only when the bullet is waiting, the cooldown has reached timerCap, the kube's
            /// center Y lies strictly inside the enemy's vertical span, and no missile is in
            /// flight. For an enemy spanning Y 200 to 300, a kube centered at 250 draws fire, but
            /// one centered at 200 or 300 does not. The missile starts 20 px right of and 35 px
            /// below the enemy's corner. Returns true only on a shot.
            /// </summary>
            public bool spawnBullet( Rectangle rectangle, Rectangle kubeRect, Game1 game1)
            {
                if (state == BulletState.waiting)
                {
                    if (timer >= timerCap)
                    {

                        if (kubeRect.Center.Y > rectangle.Y && kubeRect.Center.Y < rectangle.Bottom)
                        {
                            if (!alive)
                            {
                                game1.sounds.enemies.shoot.playSoundEffectLow(game1.music);
                                timer = 0;
                                state = BulletState.missile;
                                alive = true;
                                rect.X = rectangle.X + 20;
                                rect.Y = rectangle.Y + 35;
                                return true;
                               
                               
                            }
                        }

                    }
                    else
                    {
                        // The cooldown counts only while the bullet is waiting and below the cap,
                        // and firing resets it to 0.
                        timer++;
                    }
                }
                return false;
            }
                
               
          
            
        }
        /// <summary>
        /// waiting, then missile, then explosion on a kube hit, particles on a purpleKube or ship
        /// hit, or straight back to waiting when the missile leaves the left edge; explosion and
        /// particles return to waiting in updateExplosion.
        /// </summary>
        public enum BulletState
        {
            waiting, explosion, missile, particles
        }
        public struct ExhuastStruct
        {
            public Rectangle rect;
            public Rectangle sourceRect;
            public int timer;
            public int timerCap, sourceOne, sourceTwo;
            /// <summary>
            /// Places the flame 5 px inside the enemy's right edge and 15 px below its top. It
            /// swaps frames every fourth call: timer counts 0 to timerCap (3), and the call that
            /// finds it at the cap toggles.
            /// </summary>
            public void update(Rectangle rectangle)
            {
                rect.X = rectangle.Right - 5;
                rect.Y = rectangle.Y + 15;
                if (timer >= timerCap)
                {
                    timer = 0;
                    // Any X other than sourceOne goes back to sourceOne.
                    if (sourceRect.X == sourceOne)
                    {
                        sourceRect.X = sourceTwo;
                    }
                    else
                    {
                        sourceRect.X = sourceOne;
                    }
                }
                else
                {
                    timer++;
                }
            }
        }
        public struct HealthBar
        {
            public int health, maxHealth;
            public Rectangle backRect, forwardRect;
            public Texture2D whiteTexture;
            public Color color;
            public void load(ContentManager content)
            {
                // The back bar is 4 px wider and taller than the front, so a 2 px black border
                // shows around it.
                backRect = new Rectangle(0, 0, 136, 20);
                forwardRect = new Rectangle(0, 0, 132, 16);
                whiteTexture = content.Load<Texture2D>("whitebox");
            }
            public void set()
            {
                // Full health equals the front bar's 132 px width, so one point of health is one
                // pixel of bar.
                health = 132;
                maxHealth = health;
                // Each bar is parked left of the origin by its own width, keeping it off-screen
                // until positioned.
                backRect.X = -backRect.Width;
                forwardRect.X = -forwardRect.Width;
                
            }
            /// <summary>
            /// Centers the back bar over the enemy and 30 px (1.5 × 20) above its top. For an enemy
            /// at X 500 with width 100, the back bar's X is 500 - 68 + 50 = 482 and the front bar's
            /// X is 484.
            /// </summary>
            public void updateHealthPosition(Rectangle enemyRect)
            {
                forwardRect.Width = health;
                backRect.X = enemyRect.X - backRect.Width / 2 + enemyRect.Width / 2;
                backRect.Y = enemyRect.Y - (int)(backRect.Height * 1.5f);
                forwardRect.X = backRect.X + 2;
                forwardRect.Y = backRect.Y + 2;
            }
        }
        /// <summary>
        /// One generator shared by the class and its nested structs; Particle.set and setBullet
        /// draw from it too.
        /// </summary>
        private static Random random = new Random();
    }
}
