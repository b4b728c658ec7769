/*
 * Drives three bomb tutorial scenes on the shared game objects, drawing the one that matches the
 * tutorials' current bomb state. Each scene's set stops sounds, resets the kube to the floor at
 * (400, 350) and resets bombs, numbers and buildings. Each scene's update runs one kind of bomb
 * logic against the kube and calls that scene's own set to restart it, either when the kube's
 * particle effect reports it has finished or, in the green scene, when health is full. The
 * slow-motion scene also waits for a faded background and gates its updates through the
 * slow-motion controller.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Kinetic_Kube_S_Xbox
{
    public class BombTutorials
    {
        public GreenBombMode healthGrab;
        public GreenBombMode greenBombMode;
        public RedBombMode redBombMode;
        public SlowMotionMode slowMotionMode;
        public void load(ContentManager content)
        {
            // healthGrab and greenBombMode are separate values of the same struct type; draw uses
            // only greenBombMode.
            healthGrab = new GreenBombMode();
            greenBombMode = new GreenBombMode();
            redBombMode = new RedBombMode();
            slowMotionMode = new SlowMotionMode();
        }
        public void draw(SpriteBatch spriteBatch, Game1 game1)
        {
            // Bomb states without a case here draw nothing.
            switch (game1.tutorials.bombState)
            {

                case Tutorials.BombState.GreenBomb:
                    greenBombMode.draw(spriteBatch, game1);
                    break;
                case Tutorials.BombState.RedBomb:
                    redBombMode.draw(spriteBatch, game1);
                    break;
                case Tutorials.BombState.SlowMotion:
                    slowMotionMode.draw(spriteBatch, game1);
                    break;
            }
        }
        public struct GreenBombMode
        {
            /// <summary>
            /// Unlike the red scene, this also sets health to 10; update restarts the scene once
            /// health reaches maxHealth.
            /// </summary>
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.kube.set(game1);
                game1.kube.rect.Y = 350;
                game1.kube.rect.X = 400;
                game1.kube.state = KineticKube.State.onFloor;
                game1.kube.healthBar.health = 10;
                game1.bombs.set();
                game1.numbers.set();
                game1.buildings.set(game1);
            
            }
            public void update(Game1 game1)
            {
                // Forced back onto the floor each frame before the bomb and health updates, so the
                // particle check below sees only a state those updates set.
                game1.kube.state = KineticKube.State.onFloor;
                game1.bombs.updateGreenBomb(game1);
                game1.kube.updateHealth(game1);
                if (game1.kube.state == KineticKube.State.particles)
                {
                    if (game1.kube.particle.update())
                    {
                        set(game1);
                    }
                }
                // Reaching full health restarts the scene the same way a finished particle effect
                // does.
                if (game1.kube.healthBar.health >= game1.kube.healthBar.maxHealth)
                {
                    set(game1);
                }
                game1.kube.updatePain();
                game1.numbers.update();
            }
            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.kube.draw(spriteBatch);
                game1.bombs.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
            }
        }
        public struct RedBombMode
        {
            /// <summary>
            /// Health is not set here, unlike the green scene.
            /// </summary>
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.kube.set(game1);
                game1.kube.rect.Y = 350;
                game1.kube.rect.X = 400;
                game1.kube.state = KineticKube.State.onFloor;
                game1.bombs.set();
                game1.numbers.set();
                game1.buildings.set(game1);
            }
            public void update(Game1 game1)
            {
                game1.bombs.updateRedBomb(game1);
                // While not breaking apart, the kube is pinned to y 350 on the floor every frame;
                // once particles start, they run until particle.update reports done and the scene
                // restarts.
                if (game1.kube.state == KineticKube.State.particles)
                {
                    if (game1.kube.particle.update())
                    {
                        set(game1);
                    }
                }else{
                    game1.kube.rect.Y = 350;
                    game1.kube.state = KineticKube.State.onFloor;
                }
                game1.kube.updateHealth(game1);
                game1.kube.updatePain();
                game1.numbers.update();
            }
            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.kube.draw(spriteBatch);
                game1.bombs.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
            }
        }
        public struct SlowMotionMode
        {
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.kube.set(game1);
                game1.kube.rect.Y = 350;
                game1.kube.rect.X = 400;
                game1.kube.state = KineticKube.State.onFloor;
                game1.bombs.set();
                game1.numbers.set();
                game1.buildings.set(game1);
                // Also resets the gray overlay, which draw renders with the slow-motion flag.
                game1.background.grayScreen.set();
            }
            public void update(Game1 game1)
            {
                // Nothing in this scene updates until the background has faded.
                if (game1.singleJump.backgroundIsFaded(game1))
                {
                    // stop is tried only on frames where begin returns false; neither result is
                    // used further here.
                    if (game1.singleJump.slowMotion.begin(game1))
                    {

                    }
                    else
                    {
                        if (game1.singleJump.slowMotion.stop(game1))
                        {

                        }
                    }
                    // While updates are allowed, this frame runs red bombs, health, sideways
                    // movement and numbers. Otherwise bombs, movement and numbers are held, and
                    // only health, the particle effect and pain advance.
                    if (game1.singleJump.slowMotion.allowUpdate())
                    {
                        game1.bombs.updateRedBomb(game1);
                        game1.kube.updateHealth(game1);
                        if (game1.kube.state == KineticKube.State.onFloor)
                        {
                            game1.kube.moveLeftAndRight(game1);
                            // Movement may start the particle effect; if it does not, the kube is
                            // kept on the floor at y 350.
                            if (game1.kube.state != KineticKube.State.particles)
                            {
                                game1.kube.rect.Y = 350;
                                game1.kube.state = KineticKube.State.onFloor;
                            }
                        }
                        else
                        {
                            if (game1.kube.state == KineticKube.State.particles)
                            {
                                if (game1.kube.particle.update())
                                {
                                    set(game1);
                                }
                            }
                        }

                        game1.kube.updatePain();
                        game1.numbers.update();
                    }
                    else
                    {
                        game1.kube.updateHealth(game1);
                        if (game1.kube.state == KineticKube.State.particles)
                        {
                            if (game1.kube.state == KineticKube.State.onFloor)
                            {
                                game1.kube.moveLeftAndRight(game1);
                                if (game1.kube.state != KineticKube.State.particles)
                                {
                                    game1.kube.rect.Y = 350;
                                    game1.kube.state = KineticKube.State.onFloor;
                                }
                            }
                            else
                            {
                                if (game1.kube.particle.update())
                                {
                                    set(game1);
                                }
                            }
                        }
                        game1.kube.updatePain();
                    }
                }
            }
            /// <summary>
            /// The background and gray overlay come first and the slow-motion overlay last; the
            /// gray overlay receives slowMotion.on.
            /// </summary>
            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.background.draw(spriteBatch);
                game1.background.grayScreen.draw(spriteBatch, game1.singleJump.slowMotion.on);
                game1.kube.draw(spriteBatch);
                game1.bombs.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
                game1.singleJump.slowMotion.draw(spriteBatch);
            }
        }
    }
}
