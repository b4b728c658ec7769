/*
 * Runs the four kinetic tutorials. Each is a struct with set, update and draw that drive the
 * shared objects held by Game1 and keep no state of their own. set stops all sounds and resets the
 * kube and the systems that tutorial uses, update advances them each frame, and draw renders them.
 * The class-level draw picks the mode from game1.tutorials.kineticState. When the kube's particle
 * update returns true, each mode calls its own set and restarts the tutorial.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;


namespace Kinetic_Kube_S_Xbox
{
    public class KineticTutorials
    {
        public KubeMode kubeMode;
        public ShipMode shipMode;
        public LaserMode laserMode;
        public AimMode aimMode;

        /// <summary>
        /// Only creates the four mode values, which carry no fields, so all tutorial state lives on
        /// Game1.
        /// </summary>
        public void load(ContentManager content)
        {
            this.kubeMode = new KubeMode();
            this.shipMode = new ShipMode();
            this.laserMode = new LaserMode();
            this.aimMode = new AimMode();
        }

        public void draw(SpriteBatch spriteBatch, Game1 game1)
        {
            // A kineticState with no matching case draws nothing for that frame.
            switch (game1.tutorials.kineticState)
            {
                case Tutorials.KineticState.kube:
                
                    this.kubeMode.draw(spriteBatch, game1);

                break;

                case Tutorials.KineticState.ship: 

                    this.shipMode.draw(spriteBatch, game1);

                break;

                case Tutorials.KineticState.lasers:

                    this.laserMode.draw(spriteBatch, game1);

                break;

                case Tutorials.KineticState.aim:

                    this.aimMode.draw(spriteBatch, game1);

                break;
            }
        }



        /// <summary>
        /// Tutorial that runs the kube's own jump and movement logic together with the buildings.
        /// </summary>
        public struct KubeMode
        {
            /// <summary>
            /// Also called from update once the kube's particles finish, so any reset needed after
            /// a death belongs here.
            /// </summary>
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.kube.set(game1);
                game1.buildings.set(game1);
            }

            public void update(Game1 game1)
            {
                switch (game1.kube.state)
                {
                    case KineticKube.State.onFloor:

                        // startJump is tried first, and moveLeftAndRight runs only on frames where
                        // it returns false.
                        if (!game1.kube.startJump(game1))
                        {
                            game1.kube.moveLeftAndRight(game1);
                        }

                    break;

                    case KineticKube.State.jumping:

                        // When updateJump returns true, a p_500 number is spawned at the kube's
                        // rect.X and rect.Bottom.
                        if (game1.kube.updateJump(game1))
                        {
                            game1.numbers.p_500.spawnOne
                                (game1.kube.rect.X, game1.kube.rect.Bottom);
                        }

                    break;

                    case KineticKube.State.particles:

                        // Once the particle update returns true, the single kinetic sound is
                        // stopped and the whole tutorial is reset through set.
                        if (game1.kube.particle.update())
                        {
                            game1.sounds.stopSingleKinetic();
                            this.set(game1);
                        }

                    break;
                }

                // Buildings spawn every frame whatever the kube's state, but they move only while
                // kube.alive is true.
                game1.buildings.spawn(game1);

                if (game1.kube.alive)
                {
                    game1.buildings.move(game1);
                }

                // Health, pain and numbers update after the state switch and building movement, in
                // every kube state.
                game1.kube.updateHealth(game1);
                game1.kube.updatePain();
                game1.numbers.update();
            }

            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.kube.draw(spriteBatch);
                game1.buildings.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
            }
        }



        /// <summary>
        /// Ship tutorial: the kube is held at a fixed spot while the ship, revive and enemy systems
        /// run.
        /// </summary>
        public struct ShipMode
        {
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.kube.set(game1);

                // Pins the kube at X 400, Y 350 in the floor state, overriding whatever kube.set
                // left.
                game1.kube.rect.Y = 350;
                game1.kube.rect.X = 400;
                game1.kube.state = KineticKube.State.onFloor;

                game1.ships.set();
                game1.enemy.set(game1.score);

                game1.revive.set();
                game1.buildings.set(game1);
            }

            public void update(Game1 game1)
            {
                switch (game1.kube.state)
                {
                    // Both the floor and jumping states snap the kube back to Y 350 on the floor,
                    // and there is no moveLeftAndRight call, so this switch neither moves nor
                    // jumps the kube. Only the particles case does anything else.
                    case KineticKube.State.onFloor:

                        game1.kube.rect.Y = 350;
                        game1.kube.state = KineticKube.State.onFloor;

                        break;

                    case KineticKube.State.jumping:

                        game1.kube.rect.Y = 350;
                        game1.kube.state = KineticKube.State.onFloor;


                        break;

                    case KineticKube.State.particles:

                        if (game1.kube.particle.update())
                        {
                            game1.sounds.stopSingleKinetic();
                            this.set(game1);
                        }

                        break;
                }

                // ships.update and revive.update run before the enemy calls, so the enemy updates
                // see whatever they changed this frame.
                game1.ships.update(game1, 0);
                game1.revive.update(game1);
                game1.enemy.updateBullets(game1);
                game1.enemy.update(game1);
                game1.enemy.updateHealth(game1);

                // Explosions are checked against both the kube's and the ships' rectangles.
                game1.enemy.updateExplosion(game1.kube.rect, game1.ships.rect);

                game1.kube.updateHealth(game1);
                game1.kube.updatePain();
                game1.numbers.update();
            }

            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.kube.draw(spriteBatch);
                game1.enemy.drawEnemies(spriteBatch);
                game1.revive.draw(spriteBatch);
                game1.ships.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
            }
        }



        /// <summary>
        /// Laser tutorial: the kube can walk along the floor but not jump, while the laser beam and
        /// psychic systems run alongside the enemies.
        /// </summary>
        public struct LaserMode
        {
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.kube.set(game1);

                game1.kube.rect.Y = 350;
                game1.kube.rect.X = 400;
                game1.kube.state = KineticKube.State.onFloor;

                game1.laserBeam.set(game1);
                game1.enemy.set(game1.score);
                game1.numbers.set();

                game1.psychic.set();
                game1.buildings.set(game1);
            }

            public void update(Game1 game1)
            {
                switch (game1.kube.state)
                {
                    // Walking is allowed, but Y is forced back to 350 on every floor frame.
                    case KineticKube.State.onFloor:

                        game1.kube.moveLeftAndRight(game1);
                        game1.kube.rect.Y = 350;
                        game1.kube.state = KineticKube.State.onFloor;

                        break;

                    case KineticKube.State.jumping:

                        // A jump is cancelled at once by returning to onFloor. Y is left unchanged
                        // here and is pinned to 350 in the next frame's floor case.
                        game1.kube.state = KineticKube.State.onFloor;

                        break;

                    case KineticKube.State.particles:

                        if (game1.kube.particle.update())
                        {
                            game1.sounds.stopSingleKinetic();
                            this.set(game1);
                        }

                        break;
                }

                game1.enemy.updateBullets(game1);
                game1.enemy.update(game1);
                game1.psychic.update(game1);
                game1.enemy.updateHealth(game1);

                game1.enemy.updateExplosion(game1.kube.rect, game1.ships.rect);

                game1.laserBeam.update(game1);
                game1.kube.updateHealth(game1);
                game1.kube.updatePain();
                game1.numbers.update();
            }

            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                // The beam is drawn first, and the kube, enemies, numbers and psychic sprites are
                // drawn after it.
                game1.laserBeam.draw(spriteBatch);
                game1.kube.draw(spriteBatch);
                game1.enemy.drawEnemies(spriteBatch);
                game1.numbers.draw(spriteBatch);
                game1.psychic.draw(spriteBatch);
            }
        }



        /// <summary>
        /// Aiming tutorial: the same floor-only kube handling as LaserMode, with the aiming system
        /// in place of the laser and psychic ones.
        /// </summary>
        public struct AimMode
        {
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.kube.set(game1);

                game1.kube.rect.Y = 350;
                game1.kube.rect.X = 400;
                game1.kube.state = KineticKube.State.onFloor;

                game1.aiming.set(game1);
                game1.enemy.set(game1.score);
                game1.numbers.set();
            }

            public void update(Game1 game1)
            {
                switch (game1.kube.state)
                {
                    case KineticKube.State.onFloor:

                        game1.kube.moveLeftAndRight(game1);
                        game1.kube.rect.Y = 350;
                        game1.kube.state = KineticKube.State.onFloor;

                        break;

                    case KineticKube.State.jumping:

                        game1.kube.state = KineticKube.State.onFloor;

                        break;

                    case KineticKube.State.particles:

                        if (game1.kube.particle.update())
                        {
                            game1.sounds.stopSingleKinetic();
                            this.set(game1);
                        }

                        break;
                }

                // Aiming updates before the enemies. In LaserMode the order is reversed, and the
                // beam updates after them.
                game1.aiming.update(game1, 0);
                game1.enemy.updateBullets(game1);
                game1.enemy.update(game1);
                game1.enemy.updateHealth(game1);

                game1.enemy.updateExplosion(game1.kube.rect, game1.ships.rect);

                game1.kube.updateHealth(game1);
                game1.kube.updatePain();
                game1.numbers.update();
            }

            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.kube.draw(spriteBatch);
                game1.enemy.drawEnemies(spriteBatch);
                game1.numbers.draw(spriteBatch);
                game1.aiming.draw(spriteBatch);
            }
        }
    }
}
