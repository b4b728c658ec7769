/*
 * Runs a wave of 45 green healing balls and 25 red damaging balls. They enter from the edges of a
 * 1280 by 720 area, cross it, and change the health of an alive plane they touch. HealthGrab owns
 * one Healthy and one Danger group; each group holds an array of Ball structs, and each ball owns
 * its own Particle burst. The calls must come in the order load, set, initiate, then update and
 * draw once per frame. update reports true once every ball in both groups has left the screen or
 * finished its burst, and all randomness comes from one static Random.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

namespace Kinetic_Kube_S_Xbox
{
    /// <summary>
    /// The nested structs read the static textures and the Random declared here, so load must run
    /// before any ball or draw code uses them.
    /// </summary>
    public class HealthGrab
    {
        /// <summary>
        /// Static so the nested structs can reach them; greenTexture also sizes every ball's
        /// rectangle, red ones included.
        /// </summary>
        public static Texture2D greenTexture;
        public static Texture2D redTexture;

        /// <summary>
        /// One generator shared by every ball and particle, so every spawn position, speed and
        /// direction draws from the same sequence.
        /// </summary>
        static Random random = new Random();

        public Healthy healthy;
        public Danger danger;

        /// <summary>
        /// Both are recomputed on each update call and hold whether each group had no ball left
        /// after that frame.
        /// </summary>
        bool finishHealthy = false;
        public bool finishDanger = false;

        /// <summary>
        /// A ball moves while alive, plays its burst while in particles, and is skipped by update
        /// and draw once it is none.
        /// </summary>
        public enum BallState
        {
            alive,
            particles,
            none
        }

        #region files
        /// <summary>
        /// Textures are assigned before the groups load because Ball.load reads greenTexture.Width
        /// and Height to size each rectangle; with the order reversed that read would hit a null
        /// texture.
        /// </summary>
        public void load(ContentManager content)
        {
            greenTexture = content.Load<Texture2D>(@"HealthGrab\greenHealth");
            redTexture = content.Load<Texture2D>(@"HealthGrab\redDanger");

            healthy = new Healthy();
            healthy.load(content);

            danger = new Danger();
            danger.load(content);
        }
        #endregion

        /// <summary>
        /// Puts every ball in the none state and keeps only one sign of its effect, so an update
        /// called before initiate reports the wave finished at once.
        /// </summary>
        public void set()
        {
            healthy.set();
            danger.set();
        }


        #region spawning
        /// <summary>
        /// Must follow set: spawn touches only state, position and speed, keeping the damage or
        /// healing that set chose.
        /// </summary>
        public void initiate()
        {
            healthy.spawn();
            danger.spawn();
        }
        #endregion
        #region movement
        /// <summary>
        /// Both groups are updated on every call with no short-circuit, so red balls keep moving
        /// after the green ones are done. The result is true only when both groups report that
        /// every ball is none.
        /// </summary>
        public bool update(Game1 game1)
        {
            finishHealthy = false;
            finishDanger = false;

            if (healthy.update(game1) == true)
            {
                finishHealthy = true;
            }
            if (danger.update(game1) == true)
            {
                finishDanger = true;
            }


            if (finishHealthy == true && finishDanger == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #region drawing
        public void draw(SpriteBatch spriteBatch)
        {
            healthy.draw(spriteBatch);
            danger.draw(spriteBatch);
        }
        #endregion

        /// <summary>
        /// Healthy is a struct, but its ball array is a reference, so calls made through
        /// HealthGrab's healthy field change the shared balls in place. Copying the struct to a
        /// local would still share the array, while numBalls and color would be separate copies.
        /// </summary>
        public struct Healthy
        {
            public Color color;
            public char colorChar;

            /// <summary>
            /// Balls are changed through ball[i] so the array element itself is updated; reading
            /// one into a local Ball would work on a copy.
            /// </summary>
            public Ball[] ball;
            public int numBalls;

            bool noBallsAlive;

            #region load
            public void load(ContentManager content)
            {
                color = Color.Green;
                colorChar = 'g';

                // 45 green balls; every loop in this struct runs to numBalls, so it must match the
                // array length.
                numBalls = 45;
                ball = new Ball[numBalls];
                for (int i = 0; i < numBalls; i++)
                {
                    ball[i] = new Ball();
                    ball[i].load(content);
                }
            }
            #endregion
            #region set
            /// <summary>
            /// setHealing zeroes damage, so contact with a green ball adds only its positive
            /// healing.
            /// </summary>
            public void set()
            {
                for (int i = 0; i < numBalls; i++)
                {
                    ball[i].setHealing();
                    
                }
            }
            #endregion
            #region spawn
            public void spawn()
            {
                for (int i = 0; i < numBalls; i++)
                {
                    ball[i].spawn();
                }
            }
            #endregion
            #region update
            /// <summary>
            /// Each frame, alive balls move and may switch to particles, running bursts advance,
            /// and finished bursts become none. A ball that switches to particles inside move only
            /// starts fading on the next call. The second loop returns false at the first ball
            /// still alive or in particles, and true only when all are none.
            /// </summary>
            public bool update(Game1 game1)
            {
                for (int i = 0; i < numBalls; i++)
                {
                    switch (ball[i].state)
                    {
                        #region alive
                        case BallState.alive:
                            ball[i].move(game1);

                            break;
                        #endregion
                        #region particles
                        // Particle.update returns true once all 15 particles have faded, which
                        // takes 29 calls with the loadBullet values.
                        case BallState.particles:
                            if (ball[i].particle.update() == true)
                            {
                                ball[i].state = BallState.none;
                            }

                            break;
                        #endregion
                        #region none
                        case BallState.none:
                            break;
                        #endregion
                    }
                }

                //check to see if there are currently any balls alive
                noBallsAlive = true;
                for (int i = 0; i < numBalls; i++)
                {
                    if (ball[i].state != BallState.none)
                    {
                        return false;
                    }
                }

                return true;
            }
            #endregion
            #region draw
            /// <summary>
            /// Alive balls draw the green texture untinted at their rectangle; bursts draw each
            /// live particle in the group color, faded by its alpha.
            /// </summary>
            public void draw(SpriteBatch spriteBatch)
            {
                for (int i = 0; i < numBalls; i++)
                {
                    switch (ball[i].state)
                    {
                        #region alive
                        case BallState.alive:
                            spriteBatch.Draw(greenTexture, ball[i].rect, Color.White);
                            break;
                        #endregion
                        #region particles
                        case BallState.particles:
                            for (int j = 0; j < ball[i].particle.numberof; j++)
                            {
                                if (ball[i].particle.alive[j] == true)
                                {
                                    // Multiplying a Color by alpha/255 scales all four channels,
                                    // e.g. alpha 51 draws green at one fifth strength.
                                    spriteBatch.Draw(ball[i].particle.texture, ball[i].particle.position[j], color * (ball[i].particle.alpha[j] / 255f));
                                }
                            }
                            break;
                        #endregion
                        #region none
                        case BallState.none:

                            break;
                        #endregion
                    }
                }
            }
            #endregion


        }

        /// <summary>
        /// Mirrors Healthy with 25 red balls, the red texture and tint, and negative damage in
        /// place of healing.
        /// </summary>
        public struct Danger
        {
            public Color color;
            public char colorChar;

            public Ball[] ball;
            public int numBalls;

            bool noBallsAlive;

            #region load
            public void load(ContentManager content)
            {
                color = Color.Red;
                colorChar = 'r';

                // 25 red balls; like Healthy, every loop here runs to numBalls.
                numBalls = 25;
                ball = new Ball[numBalls];
                for (int i = 0; i < numBalls; i++)
                {
                    ball[i] = new Ball();
                    ball[i].load(content);
                }
            }
            #endregion
            #region set
            /// <summary>
            /// setDamage zeroes healing, so contact with a red ball only subtracts.
            /// </summary>
            public void set()
            {
                for (int i = 0; i < numBalls; i++)
                {
                    ball[i].setDamage();

                }
            }
            #endregion
            #region spawn
            public void spawn()
            {
                for (int i = 0; i < numBalls; i++)
                {
                    ball[i].spawn();
                }
            }
            #endregion
            #region update
            /// <summary>
            /// Same per-frame steps and return rule as Healthy.update.
            /// </summary>
            public bool update(Game1 game1)
            {
                for (int i = 0; i < numBalls; i++)
                {
                    switch (ball[i].state)
                    {
                        #region alive
                        case BallState.alive:
                            ball[i].move(game1);

                            break;
                        #endregion
                        #region particles
                        case BallState.particles:
                            if (ball[i].particle.update() == true)
                            {
                                ball[i].state = BallState.none;
                            }

                            break;
                        #endregion
                        #region none
                        case BallState.none:
                            break;
                        #endregion
                    }
                }

                //check to see if there are currently any balls alive
                noBallsAlive = true;
                for (int i = 0; i < numBalls; i++)
                {
                    if (ball[i].state != BallState.none)
                    {
                        return false;
                    }
                }

                return true;
            }
            #endregion
            #region draw
            /// <summary>
            /// Same drawing rules as Healthy.draw, using redTexture for live balls.
            /// </summary>
            public void draw(SpriteBatch spriteBatch)
            {
                for (int i = 0; i < numBalls; i++)
                {
                    switch (ball[i].state)
                    {
                        #region alive
                        case BallState.alive:
                            spriteBatch.Draw(redTexture, ball[i].rect, Color.White);
                            break;
                        #endregion
                        #region particles
                        case BallState.particles:
                            for (int j = 0; j < ball[i].particle.numberof; j++)
                            {
                                if (ball[i].particle.alive[j] == true)
                                {
                                    spriteBatch.Draw(ball[i].particle.texture, ball[i].particle.position[j], color * (ball[i].particle.alpha[j] / 255f));
                                }
                            }
                            break;
                        #endregion
                        #region none
                        case BallState.none:

                            break;
                        #endregion
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// One ball: its rectangle, per-frame speed, health effect and its own particle burst. Both
        /// health fields are filled in load, and set then zeroes one of them.
        /// </summary>
        public struct Ball
        {
            public BallState state;
            public Vector2 speed;

            public int damage;
            public int healing;

            public Rectangle rect;
            public float scale;

            /// <summary>
            /// Each ball owns a separate 15-particle pool, loaded once and reused on every hit.
            /// </summary>
            public Particle particle;

            int randomHolder;
            int xDistance;
            int yDistance;

            #region load
            /// <summary>
            /// Size is fixed once here. Next(1, 5) excludes 5, so scale is 0.1, 0.2, 0.3 or 0.4
            /// after the division. For example, scale 0.3 on a 100 pixel texture gives a 30 by 30
            /// rectangle and an effect of about 24 health. The float product is truncated, so the
            /// effect ranges from about 8 to 32.
            /// </summary>
            public void load(ContentManager content)
            {
                xDistance = 0;
                yDistance = 0;
                particle = new Particle();
                particle.loadBullet(content);
                speed = Vector2.Zero;
                scale = random.Next(1, 5);
                scale = scale / 10;
                rect = new Rectangle(0, 0, (int)(greenTexture.Width * scale), (int)(greenTexture.Height * scale));
                healing = (int)(scale * 80);
                damage = -(int)(scale * 80);
            }
            #endregion
            #region set
            /// <summary>
            /// Re-rolls the burst directions, parks the ball in none and keeps only its negative
            /// damage.
            /// </summary>
            public void setDamage()
            {
                particle.set();
                state = BallState.none;
                healing = 0;
            }
            /// <summary>
            /// Re-rolls the burst directions, parks the ball in none and keeps only its positive
            /// healing.
            /// </summary>
            public void setHealing()
            {
                particle.set();
                state = BallState.none;
                damage = 0;
            }
            #endregion
            #region spawn
            /// <summary>
            /// Places the ball at one edge and aims it inward. xDistance stays 0 after load, so X
            /// is drawn from [-w, 1280 + w), where w is the width. Only X exactly -w counts as a
            /// left entry (rect.Right is then 0). X at 1280 or more becomes a right entry clamped
            /// to 1280, and anything between picks top or bottom with equal odds. With w 20, left
            /// entry has a 1 in 1320 chance and right entry 20 in 1320.
            /// </summary>
            public void spawn()
            {
                state = BallState.alive;
                rect.X = random.Next(-(rect.Width + xDistance), 1280 + (rect.Width + xDistance));
                if (rect.Right <= 0)
                {
                    rect.Y = random.Next(0, 720 - rect.Width);
                    // Inward speed of 2 to 4 and drift of -2 to 2, before the 1.5 factor below.
                    speed.X = random.Next(2, 5);
                    speed.Y = random.Next(-2, 3);
                }
                else if (rect.X >= 1280)
                {
                    rect.X = 1280;
                    rect.Y = random.Next(0, 720 - rect.Width);
                    speed.X = -random.Next(2, 5);
                    speed.Y = random.Next(-2, 3);
                }
                else
                {
                    randomHolder = random.Next(0, 10);
                    if (randomHolder < 5)
                    {
                        // Starts just above the top with Bottom at 0, so the Bottom >= 0 check in
                        // move keeps it on its first frame.
                        rect.Y = -rect.Height;
                        speed.X = random.Next(-2, 3);
                        speed.Y = random.Next(2, 5);
                    }
                    else
                    {
                        // Starts with its top on the bottom edge; Y <= 720 still holds after it
                        // moves up.
                        rect.Y = 720;
                        speed.X = random.Next(-2, 3);
                        speed.Y = -random.Next(2, 5);
                    }
                }

                // Scales inward speed to 3, 4.5 or 6 and drift to -3 through 3 in steps of 1.5.
                // move truncates these, so 4.5 becomes 4 and -1.5 becomes -1 pixel per frame.
                speed *= 1.5f;
            }
            #endregion
            #region movement
            /// <summary>
            /// Moves by the truncated speed, marks the ball none once it is fully past any edge,
            /// then tests it against each alive plane. The first plane touched gets damage plus
            /// healing added to its health, and the game gets a vibration request for that player's
            /// index along with a sound. A green hit also adds 25 to both survival scores. The
            /// break stops the search, so one ball hits at most one plane per frame.
            /// </summary>
            public void move(Game1 game1)
            {
                rect.X += (int)speed.X;
                rect.Y += (int)speed.Y;

                // These checks only set the state; the rectangle is left where it is.
                if (rect.Right >= 0)
                {
                }
                else
                {
                    state = BallState.none;
                }
                if (rect.X <= 1280)
                {
                }
                else
                {
                    state = BallState.none;
                }
                if (rect.Y <= 720)
                {
                }
                else
                {
                    state = BallState.none;
                }
                if (rect.Bottom >= 0)
                {
                }
                else
                {
                    state = BallState.none;
                }

                // The plane test runs even after a ball was marked none above, so a ball touching
                // a plane on the frame it leaves still switches to particles.
                for (int i = 0; i < game1.planes.numPlanes; i++)
                {
                    if (game1.planes.player[i].state == Planes.PlaneState.alive)
                    {
                        if (rect.Intersects(game1.planes.player[i].rect))
                        {
                            // After set one term is zero, e.g. a red ball with damage -16 and
                            // healing 0 lowers health by 16.
                            game1.planes.player[i].healthBar.health += damage + healing ;
                            state = BallState.particles;
                            game1.setBigVibration(game1.playerIndex[i], .5f);
                            // healing is positive only on green balls, since setDamage zeroes it
                            // on red ones.
                            if (healing > 0)
                            {
                                game1.sounds.bubbles.pop.playSoundEffectLow(game1.music);
                                game1.singleSurvival.currentScore += 25;
                                game1.multiSurvival.currentScore += 25;
                            }
                            else
                            {
                                game1.sounds.bubbles.hit.playSoundEffectLow(game1.music);
                            }
                            break;
                        }
                    }
                }

                // The burst starts at the rectangle's left edge, halfway down, on every hit.
                if(state == BallState.particles){
                    particle.spawnBullet(rect);
                }
            }
            #endregion
        }
        
        /// <summary>
        /// A fixed-size burst of particles stored as parallel arrays indexed by particle. One of
        /// the load methods allocates the arrays, and set or setBullet must run before spawning so
        /// directions are rolled. Each live particle moves in a straight line by its direction and
        /// fades through alpha.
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

            #region load
            /// <summary>
            /// A larger pool of 70 particles with speed 8, sized to fill the seven rows of ten laid
            /// out in spawn(Rectangle).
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
            /// A smaller pool of 15 particles with speed 5; every Ball here loads this one.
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
            #endregion
            #region set
            /// <summary>
            /// Rolls both direction components in [-speed, speed - 1], e.g. -5 to 4 for a bullet
            /// pool, because Next's upper bound is exclusive. The directions persist, and
            /// spawnBullet reuses them on every burst.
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
            /// Same as set, but X falls in [0, speed - 1], so the burst never moves left.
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
            #endregion
            #region spawn
            /// <summary>
            /// Stacks all particles at one point and restores alive and full alpha; their differing
            /// directions then spread them apart.
            /// </summary>
            public void spawnBullet(Rectangle bulletRect)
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
            /// Lays particles out in rows of ten, one texture width apart, starting a new row one
            /// texture height lower every ten entries. With 70 particles this fills seven rows from
            /// the rectangle's top-left corner, and entries past index 69 keep their old position.
            /// </summary>
            public void spawn(Rectangle kubeRect)
            {
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = true;
                    alpha[i] = 255;
                    if (i < 10)
                    {
                        position[i].X = kubeRect.X + (i * (size[i] * texture.Width));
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
            #endregion
            #region update
            /// <summary>
            /// Moves each live particle, then fades it by up to fader steps of one alpha unit. With
            /// alpha 255 and fader 9, alpha reaches 3 after 28 calls and 0 on the 29th, when the
            /// particle dies. Returns true once no particle is alive, which includes a pool with
            /// numberof 0.
            /// </summary>
            public bool update()
            {
                moveOn = true;
                for (int i = 0; i < numberof; i++)
                {
                    if (alive[i] == true)
                    {
                        position[i] += direction[i];
                        // The exact zero test holds because alpha starts at 255 and only drops by
                        // whole units.
                        for (int j = 0; j < fader[i]; j++)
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
                    // Checked after the fade, so a particle that died during this call no longer
                    // keeps the burst running.
                    if (alive[i] == true)
                    {
                        moveOn = false;
                    }
                }
                if (moveOn == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            #endregion
        }
    }
}
