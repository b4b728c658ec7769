/*
 * Runs a targeting cursor that shoots the falling bombs and live enemies under it, plus a pool of
 * short-lived colored burst sprites shown at each hit. The cursor is steered by a gamepad's right
 * stick, or by a simple AI that walks it toward random points near the purple kube. In set, the AI
 * is switched on in multiKinetic mode when pad slot 3 is absent. load must run before set, and set
 * before update and draw, because set clears the bursts and decides whether the cursor spawns and
 * who drives it. Aim reaches the AI target and the burst pool through game1.aiming rather than
 * taking them as arguments.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Kinetic_Kube_S_Xbox
{
    public class Aiming
    {
        public Aim aim;
        public Bangs bangs;
        public ArtificialIntelligence ai;

        /// <summary>
        /// One generator is used by every nested struct here, for AI targets and burst rolls.
        /// </summary>
        private static Random random = new Random();

        /// <summary>
        /// The AI gets a first target drawn around (640, 350), which puts X in [440, 840) and Y in
        /// [150, 350).
        /// </summary>
        public void load(ContentManager content)
        {
            bangs = new Bangs();
            bangs.load(content);

            aim = new Aim();
            aim.load(content);

            ai = new ArtificialIntelligence();
            ai.setGoToPosition(640, 350);
        }

		/// <summary>
		/// Clears the bursts and hides the cursor for a new round, then picks the driver. A
		/// connected pad in slot 3, or the tutorial state, gives a human-driven cursor with the AI
		/// off; otherwise only multiKinetic spawns it, with the AI on. In any other state the
		/// cursor stays not alive and is not drawn, and ai.on keeps its previous value.
		/// </summary>
		public void set(Game1 game1)
        {
            bangs.set();
            aim.set();
            // playerInt is forced to slot 3 before the check, so the pad tested here is always
            // slot 3, even in the tutorial.
            aim.playerInt = 3;

            if (game1.padAlive[aim.playerInt] || 
                game1.gameState.generalState == GameState.GeneralState.tutorial)
            {
                aim.spawn();
                ai.on = false;
            }
            else if (game1.gameState.generalState == GameState.GeneralState.multiKinetic)
            {
                aim.spawn();
                ai.on = true;
            }
        }

        /// <summary>
        /// The player argument is ignored. The tutorial drives the cursor from pad slot 0 and every
        /// other state from slot 3, and playerInt is rewritten each frame before Aim.update reads
        /// it for input and vibration.
        /// </summary>
        public void update(Game1 game1, int player)
        {
            if (game1.gameState.generalState == GameState.GeneralState.tutorial)
            {
                player = 0;
                aim.playerInt = player;
            }
            else
            {
                player = 3;
                aim.playerInt = player;
            }

			// Aim.update does not check alive, so movement and hits are not gated on the cursor
			// having spawned.
			aim.update(game1);
            bangs.update();
        }

        public void draw(SpriteBatch spriteBatch)
        {
			aim.draw(spriteBatch);
            bangs.draw(spriteBatch);
        }

        /// <summary>
        /// Holds the AI target; the AI walks the cursor's top-left corner toward goToPosition one
        /// pixel per axis per step.
        /// </summary>
        public struct ArtificialIntelligence
        {
            public bool on;
            public Vector2 goToPosition;

            /// <summary>
            /// Picks a random target around (x, y): X in [x-200, x+200) and Y in [y-200, y),
            /// because Random.Next excludes its upper bound, so the target is never below y. It is
            /// then clamped to X 200..1030 and Y 150..520. These lie inside the range the cursor's
            /// top-left can reach after updateBounds (X 130..1030, Y 80..520), so the target can
            /// always be met exactly. Example: x=100 gives X in [-100, 300), and any value under
            /// 200 becomes 200.
            /// </summary>
            public void setGoToPosition(int x, int y)
            {
                goToPosition.X = random.Next(x - 200, x + 200);
                goToPosition.Y = random.Next(y - 200, y);
                if (goToPosition.X < 200)
                {
					goToPosition.X = 200;
                }
                else if (goToPosition.X > 1030)
                {
                    goToPosition.X = 1030;
                }

                if (goToPosition.Y < 150)
                {
                    goToPosition.Y = 150;
                }
                else if (goToPosition.Y > 520)
                {
                    goToPosition.Y = 520;
                }
            }
        }

        /// <summary>
        /// The cursor. displayRect is what is drawn and is kept inside bounds; collisionRect is a
        /// larger box centered on it and is used for every hit test.
        /// </summary>
        public struct Aim
        {
            public int playerInt;
            public Texture2D texture;
            public Rectangle displayRect;
            public Rectangle collisionRect;
            public Bounds bounds;
            public int damage;
            public int speed;
            public bool alive;

            public void load(ContentManager content)
            {
                playerInt = 3;
                bounds = new Bounds();
                bounds.load();
                texture = content.Load<Texture2D>(@"Aiming\cursor");
                displayRect = new Rectangle(0, 0, 120, 120);
                // The 160-pixel hit box is 40 larger than the 120-pixel sprite, so once centered
                // it reaches 20 pixels past each edge.
                collisionRect = new Rectangle(0, 0, 160, 160);
                damage = 15;
                speed = 16;
                alive = false;
            }

            public void set()
            {
                alive = false;
            }

            public void spawn()
            {
                alive = true;
                // Places the sprite so its bottom-right corner sits at (640, 360), giving X 520
                // and Y 240. collisionRect is not moved here; it follows at the next
                // setCollisionRect.
                displayRect.X = 640 - displayRect.Width;
                displayRect.Y = 360 - displayRect.Height;
            }

            public void update(Game1 game1)
            {
                // Each frame either the AI or the pad moves the cursor, never both; the AI takes
                // over whenever ai.on is set, whatever the pads are doing.
                if (game1.aiming.ai.on == true)
                {
                    // The AI pauses entirely while the kube is in its particles state.
                    if (game1.kube.state != KineticKube.State.particles)
                    {
                        // Up to four steps per frame. Each step moves X one pixel toward the
                        // target, then Y one pixel. As soon as either axis already matches at its
                        // check, the cursor fires where it stands, a new target is drawn around
                        // the purple kube's rect position, and the loop ends for the frame.
                        // Example: from (520, 240) toward (600, 300), after 60 steps the cursor is
                        // at (580, 300); on the next step X moves to 581 and the Y check fires.
                        for (int i = 0; i < 4; i++)
                        {
                            if (displayRect.X > game1.aiming.ai.goToPosition.X)
                            {
                                displayRect.X--;
                                // Clamping and re-centering after every pixel keeps the hit box on
                                // the sprite at the moment a shot fires.
                                updateBounds();
                                setCollisionRect();
						    }
                            else if (displayRect.X < game1.aiming.ai.goToPosition.X)
						    {
	                            displayRect.X++;
	                            updateBounds();
	                            setCollisionRect();
						    }
						    else
						    {
								intersectBombs(game1);
								intersectEnemies(game1);
                                game1.aiming.ai.setGoToPosition(game1.purpleKube.rect.X, game1.purpleKube.rect.Y);
							    break;
						    }

						    if (displayRect.Y > game1.aiming.ai.goToPosition.Y)
						    {
							    displayRect.Y--;
							    updateBounds();
							    setCollisionRect();
						    }
						    else if (displayRect.Y < game1.aiming.ai.goToPosition.Y)
						    {
							    displayRect.Y++;
							    updateBounds();
							    setCollisionRect();
						    }
						    else
						    {
								intersectBombs(game1);
								intersectEnemies(game1);
                                game1.aiming.ai.setGoToPosition(game1.purpleKube.rect.X, game1.purpleKube.rect.Y);
							    break;
						    }
                        }
                    }
                }
                else if (game1.padAlive[playerInt])
                {
                    // Stick deflection times speed gives up to 16 pixels per axis per frame. Stick
                    // Y is negated because up on the stick is positive while screen Y grows
                    // downward. The int cast truncates toward zero, so deflections under 1/16 move
                    // nothing.
                    displayRect.X += (int)(speed * game1.pad[playerInt].ThumbSticks.Right.X);
                    displayRect.Y += (int)(speed * -game1.pad[playerInt].ThumbSticks.Right.Y);
                    updateBounds();
                    setCollisionRect();

                    // Fires only on the frame the right trigger crosses from at or below 0.1 to
                    // above it, so holding the trigger gives a single shot.
                    if (game1.pad[playerInt].Triggers.Right > 0.1f &&
                        game1.oldPad[playerInt].Triggers.Right <= 0.1f)
                    {
                        intersectEnemies(game1);
                        intersectBombs(game1);
                    }
                }
            }

			/// <summary>
			/// Every falling bomb overlapping the hit box is exploded, so one shot can hit several.
			/// Each hit adds a burst, a half-strength rumble on the driving player's pad, a 120
			/// popup and 120 points to the multiplayer score. Bombs in any other state are skipped.
			/// </summary>
			public void intersectBombs(Game1 game1)
			{
				for (int i = 0; i < game1.bombs.numBombs; i++)
				{
					if (game1.bombs.bomb[i].bombState == Bombs.BombState.falling)
					{
						if (collisionRect.Intersects(game1.bombs.bomb[i].rect))
						{
                            game1.aiming.bangs.spawnOne(game1.bombs.bomb[i].rect);
							game1.setBigVibration(game1.playerIndex[playerInt], .5f);
                            game1.bombs.bomb[i].startExplosion();
							game1.numbers.p_120.spawnOne(game1.bombs.bomb[i].rect.X, game1.bombs.bomb[i].rect.Y);
							game1.multiPlayerKinetic.currentScore += 120;
						}
					}
				}
			}

			/// <summary>
			/// Each alive enemy overlapping the hit box loses damage (15) health and scores 120.
			/// This method does not itself kill or remove an enemy at zero health.
			/// </summary>
			public void intersectEnemies(Game1 game1)
			{
				for (int i = 0; i < game1.enemy.numEnemies; i++)
				{
                    if (game1.enemy.enemies[i].alive == true)
					{
						if (collisionRect.Intersects(game1.enemy.enemies[i].rect))
						{
                            game1.aiming.bangs.spawnOne(game1.enemy.enemies[i].rect);
							game1.setBigVibration(game1.playerIndex[playerInt], .5f);
							game1.enemy.enemies[i].healthbar.health -= damage;
							game1.numbers.p_120.spawnOne(game1.enemy.enemies[i].rect.X, game1.enemy.enemies[i].rect.Y);
							game1.multiPlayerKinetic.currentScore += 120;
						}
					}
				}
			}

            /// <summary>
            /// Clamps the sprite inside bounds, so X ends in 130..1030 and Y in 80..520. For
            /// example, X 1100 has Right 1220 &gt; 1150 and becomes 1030. Must run before
            /// setCollisionRect so the hit box centers on the clamped spot.
            /// </summary>
            public void updateBounds()
            {
                if (displayRect.Left < bounds.leftX)
                {
                    displayRect.X = bounds.leftX;
                }
                else if (displayRect.Right > bounds.rightX)
                {
                    displayRect.X = bounds.rightX - displayRect.Width;
                }

                if (displayRect.Top < bounds.topY)
                {
                    displayRect.Y = bounds.topY;
                }
                else if (displayRect.Bottom > bounds.bottomY)
                {
                    displayRect.Y = bounds.bottomY - displayRect.Height;
                }
            }

            /// <summary>
            /// With the sprite at (520, 240) the center is (580, 300) and the hit box moves to
            /// (500, 220). The hit box is not clamped itself, so it can reach 20 pixels past
            /// bounds.
            /// </summary>
            public void setCollisionRect()
            {
                collisionRect.X = displayRect.Center.X - collisionRect.Width / 2;
                collisionRect.Y = displayRect.Center.Y - collisionRect.Height / 2;
            }

            public void draw(SpriteBatch spriteBatch)
            {
                if (alive)
                {
                    spriteBatch.Draw(texture, displayRect, Color.White);
                }
            }
        }

        /// <summary>
        /// Edges of the area the cursor sprite may cover. right and bottom are compared against the
        /// sprite's Right and Bottom, not its X and Y.
        /// </summary>
        public struct Bounds
        {
            public int leftX;
            public int rightX;
            public int topY;
            public int bottomY;

            public void load()
            {
                leftX = 130;
                rightX = 1150;
                topY = 80;
                bottomY = 640;
            }
        }

        /// <summary>
        /// Fixed pool of 50 bursts held in parallel arrays indexed by slot. alive marks the slots
        /// in use, and spawnOne reuses the first free one.
        /// </summary>
        public struct Bangs
        {
            public Vector2 center;
            public float[] rotation;
            public Texture2D texture;
            public int numBangs;
            public Vector2[] position;
            public float[] size;
            public float minSize;
            public float maxSize;
            public Color blue;
            public Color orange;
            public Color yellow;
            public Color red;
            public Color pink;
            public Color purple;
            public Color green;
            public Color[] color;
            public int[] life;
            public int maxLife;
            public int minLife;
            /// <summary>
            /// Scratch value for spawnOne's random rolls; it carries nothing between calls.
            /// </summary>
            public int randomHolder;
            public bool[] alive;

            public void load(ContentManager content)
            {
                blue = new Color(2, 249, 211);
                orange = new Color(249, 137, 2);
                yellow = new Color(246, 249, 2);
                red = new Color(255, 0, 0);
                pink = new Color(255, 105, 214);
                purple = new Color(210, 0, 255);
                green = new Color(12, 255, 0);

                texture = content.Load<Texture2D>(@"Aiming\bang");
                // The draw origin is the texture's middle, so bursts rotate and scale about their
                // center; integer division drops a half pixel on odd sizes.
                center = new Vector2(texture.Width / 2, texture.Height / 2);
                numBangs = 50;
                minSize = 5f;
                maxSize = 8f;
                maxLife = 20;
                minLife = 14;
                color = new Color[numBangs];
                position = new Vector2[numBangs];
                size = new float[numBangs];
                life = new int[numBangs];
                alive = new bool[numBangs];
                rotation = new float[numBangs];

                // spawnOne overwrites these values before a slot becomes alive, so only
                // alive=false matters for drawing.
                for (int i = 0; i < numBangs; i++)
                {
                    rotation[i] = 0;
                    color[i] = Color.White;
                    position[i] = Vector2.Zero;
                    size[i] = .2f;
                    life[i] = 4;
                    alive[i] = false;
                }
            }

            public void set()
            {
                for (int i = 0; i < numBangs; i++)
                {
                    alive[i] = false;
                }
            }

            /// <summary>
            /// Takes the first free slot; if all 50 are alive, the call spawns nothing.
            /// </summary>
            public void spawnOne(Rectangle rect)
            {
                for (int i = 0; i < numBangs; i++)
                {
                    if (alive[i] == false)
                    {
                        // Rotation is 1 to 349 degrees, converted to radians.
                        randomHolder = random.Next(1, 350);
                        rotation[i] = MathHelper.ToRadians(randomHolder);

                        // Next(1, 100) yields 1..99. Each of seven colors covers 14 values (1-14
                        // blue, 15-28 orange, up to 85-98 green), and 99 falls through to blue, so
                        // blue gets 15 of the 99 values.
                        randomHolder = random.Next(1, 100);
                        if (randomHolder <= 14)
                        {
                            color[i] = blue;
                        }
                        else if (randomHolder <= 28)
                        {
                            color[i] = orange;
                        }
                        else if (randomHolder <= 42)
                        {
                            color[i] = yellow;
                        }
                        else if (randomHolder <= 56)
                        {
                            color[i] = red;
                        }
                        else if (randomHolder <= 70)
                        {
                            color[i] = pink;
                        }
                        else if (randomHolder <= 84)
                        {
                            color[i] = purple;
                        }
                        else if (randomHolder <= 98)
                        {
                            color[i] = green;
                        }
                        else
                        {
                            color[i] = blue;
                        }

                        alive[i] = true;
                        // Position is uniform inside the target's rect, with the right and bottom
                        // edges excluded.
                        position[i].X = random.Next(rect.Left, rect.Right);
                        position[i].Y = random.Next(rect.Top, rect.Bottom);
                        // Next(5, 8) yields 5, 6 or 7, so after dividing by 10 the scale is 0.5,
                        // 0.6 or 0.7; life is 14 to 19 frames.
                        size[i] = random.Next((int)minSize, (int)maxSize);
                        size[i] /= 10.0f;
                        life[i] = random.Next(minLife, maxLife);
                        break;
                    }
                }
            }

            /// <summary>
            /// Each frame a burst shrinks by 0.02 and its life counts down; it dies on the update
            /// after life reaches 0. The longest life, 19, lasts 20 updates and shrinks by 0.4, so
            /// even a 0.5 burst ends at 0.1 and the scale stays positive.
            /// </summary>
            public void update()
            {
                for (int i = 0; i < numBangs; i++)
                {
                    if (alive[i])
                    {
                        size[i] -= .02f;
						if (life[i] > 0)
						{
							life[i] -= 1;
						}
						else
						{
							alive[i] = false;
						}
                    }
                }
            }

            public void draw(SpriteBatch spriteBatch)
            {
                for (int i = 0; i < numBangs; i++)
                {
                    if (alive[i])
                    {
                        spriteBatch.Draw(texture, position[i], null, color[i], rotation[i], center, size[i], SpriteEffects.None, 0);                    
                    }                  
                }
            }
        }
    }
}
