/*
 * Runs the survival practice scenarios, one nested struct per scenario, each with a set, update
 * and draw method. The structs hold no state of their own; everything lives on game1. set stops
 * sounds, puts game1.decisionMaker into single mode with the scenario's hazard state, prepares
 * that hazard, and resets game1.planes. update restarts the scenario whenever planes.update
 * returns true. draw chooses which scenario to render from game1.tutorials.survivalState.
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
    public class SurvivalTutorial
    {
        public HealthGrabTutorial healthGrabTutorial;

        public struct HealthGrabTutorial
        {
            /// <summary>
            /// Order matters: decisionMaker.setSingle runs before its state is assigned, and
            /// healthGrab.set runs before initiate. planes.setSingle comes last in every scenario's
            /// set.
            /// </summary>
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.decisionMaker.setSingle();
                game1.decisionMaker.state = DecisionMaker.State.healthGrab;
                game1.healthGrab.set();
                game1.healthGrab.initiate();
                game1.planes.setSingle();
            }
            public void update(Game1 game1)
            {
                // When planes.update returns true, set runs first, so decisionMaker.update and
                // numbers.update work on the freshly restarted scenario in the same call.
                if (game1.planes.update(game1))
                {
                    set(game1);
                }
                game1.decisionMaker.update(game1);
                game1.numbers.update();
            }

            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.healthGrab.draw(spriteBatch);
                game1.planes.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
            }
        }
        public BlockerTutorial blockerTutorial;

        public struct BlockerTutorial
        {
            /// <summary>
            /// Same sequence as the health grab scenario, but with the block state and blockers.set
            /// followed by blockers.spawn(game1).
            /// </summary>
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.decisionMaker.setSingle();
                game1.decisionMaker.state = DecisionMaker.State.block;
                game1.blockers.set();
                game1.blockers.spawn(game1);
                game1.planes.setSingle();
            }
            public void update(Game1 game1)
            {
                if (game1.planes.update(game1))
                {
                    set(game1);
                }
                game1.decisionMaker.update(game1);
                game1.numbers.update();
            }

            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.blockers.draw(spriteBatch);
                game1.planes.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
            }
        }
        public LaserBombTutorial laserBombTutorial;

        public struct LaserBombTutorial
        {
            /// <summary>
            /// Prepares the bomb scenario with bigBomb.set and then bigBomb.Initiate(10, game1).
            /// </summary>
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.decisionMaker.setSingle();
                game1.decisionMaker.state = DecisionMaker.State.bomb;
                game1.bigBomb.set();
                game1.bigBomb.Initiate(10, game1);
                game1.planes.setSingle();
            }
            public void update(Game1 game1)
            {
                if (game1.planes.update(game1))
                {
                    // stopSurvivalKinetic runs before set, which then also calls stopAllSounds as
                    // its first step.
                    game1.sounds.stopSurvivalKinetic();
                    set(game1);
                }
                game1.decisionMaker.update(game1);
                game1.numbers.update();
            }

            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.bigBomb.draw(spriteBatch);
                game1.planes.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
            }
        }
        public PodSwarmTutorial podSwarmTutorial;

        public struct PodSwarmTutorial
        {
            /// <summary>
            /// Pod scenario with 10 pods: pod.setSingle runs before pod.Initiate(10).
            /// </summary>
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.decisionMaker.setSingle();
                game1.decisionMaker.state = DecisionMaker.State.pods;
                game1.pod.setSingle();
                game1.pod.Initiate(10);
                game1.planes.setSingle();
            }
            public void update(Game1 game1)
            {
                if (game1.planes.update(game1))
                {
                    game1.sounds.stopSurvivalKinetic();
                    set(game1);
                }
                game1.decisionMaker.update(game1);
                game1.numbers.update();
            }

            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.pod.draw(spriteBatch);
                game1.planes.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
            }
        }
        public ReviveTutorial reviveTutorial;

        public struct ReviveTutorial
        {
            /// <summary>
            /// Same 10-pod setup as the swarm, but afterwards players 1, 2 and 3 are set to none,
            /// leaving player 0 as planes.setSingle left it.
            /// </summary>
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.decisionMaker.setSingle();
                game1.decisionMaker.state = DecisionMaker.State.pods;
                game1.pod.setSingle();
                game1.pod.Initiate(10);
                game1.planes.setSingle();
                game1.planes.player[2].state = Planes.PlaneState.none;
                game1.planes.player[1].state = Planes.PlaneState.none;
                game1.planes.player[3].state = Planes.PlaneState.none;
            }
            public void update(Game1 game1)
            {
                // equipState is forced to green only for the length of this call and reset to none
                // at the end. planes.update and decisionMaker.update see green, while code that
                // reads equipState outside this call sees none.
                game1.singleSurvival.equipState = SingleSurvival.EquipState.green;
                if (game1.planes.update(game1))
                {
                    game1.sounds.stopSurvivalKinetic();
                    set(game1);
                }
                game1.decisionMaker.update(game1);
                game1.numbers.update();
                game1.singleSurvival.equipState = SingleSurvival.EquipState.none;
            }

            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.pod.draw(spriteBatch);
                game1.planes.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
            }
        }
        public ExplodeTutorial explodeTutorial;

        public struct ExplodeTutorial
        {
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.decisionMaker.setSingle();
                game1.decisionMaker.state = DecisionMaker.State.pods;
                game1.pod.setSingle();
                // Same pod setup as the swarm, but with 30 pods. update forces the purple
                // equipment the same way the revive scenario forces green.
                game1.pod.Initiate(30);
                game1.planes.setSingle();
            }
            public void update(Game1 game1)
            {
                game1.singleSurvival.equipState = SingleSurvival.EquipState.purple;
                if (game1.planes.update(game1))
                {
                    game1.sounds.stopSurvivalKinetic();
                    set(game1);
                }
                game1.decisionMaker.update(game1);
                game1.numbers.update();
                game1.singleSurvival.equipState = SingleSurvival.EquipState.none;
            }

            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.pod.draw(spriteBatch);
                game1.planes.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
            }
        }

        public ShieldTutorial shieldTutorial;

        public struct ShieldTutorial
        {
            public void set(Game1 game1)
            {
                game1.sounds.stopAllSounds();
                game1.decisionMaker.setSingle();
                game1.decisionMaker.state = DecisionMaker.State.pods;
                game1.pod.setSingle();
                // Uses 35 pods, and update forces the laser equipment only while it runs.
                game1.pod.Initiate(35);
                game1.planes.setSingle();
            }
            public void update(Game1 game1)
            {
                game1.singleSurvival.equipState = SingleSurvival.EquipState.laser;
                if (game1.planes.update(game1))
                {
                    game1.sounds.stopSurvivalKinetic();
                    set(game1);
                }
                game1.decisionMaker.update(game1);
                game1.numbers.update();
                game1.singleSurvival.equipState = SingleSurvival.EquipState.none;
            }

            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                game1.pod.draw(spriteBatch);
                game1.planes.draw(spriteBatch);
                game1.numbers.draw(spriteBatch);
            }
        }

    /// <summary>
    /// Only creates the seven scenario structs; nothing is loaded from content here.
    /// </summary>
    public void load(ContentManager content)
    {
        healthGrabTutorial = new HealthGrabTutorial();


        blockerTutorial = new BlockerTutorial();



        laserBombTutorial = new LaserBombTutorial();


        podSwarmTutorial = new PodSwarmTutorial();


        reviveTutorial = new ReviveTutorial();


        explodeTutorial = new ExplodeTutorial();


        shieldTutorial = new ShieldTutorial();


    }

    /// <summary>
    /// Each scenario draws its hazard first, then planes, then numbers. A survivalState without a
    /// case here draws nothing.
    /// </summary>
    public void draw(SpriteBatch spriteBatch, Game1 game1)
    {
        switch (game1.tutorials.survivalState)
        {
            case Tutorials.SurvivalState.HealthGrab:

                healthGrabTutorial.draw(spriteBatch, game1);

                break;
            case Tutorials.SurvivalState.Block:

                blockerTutorial.draw(spriteBatch, game1);

                break;
            case Tutorials.SurvivalState.LaserBomb:

                laserBombTutorial.draw(spriteBatch, game1);

                break;
            case Tutorials.SurvivalState.PodBarrage:

                podSwarmTutorial.draw(spriteBatch, game1);

                break;
            // The revive, explode and shield scenarios draw pods because their set methods all
            // start a pod wave.
            case Tutorials.SurvivalState.Revive:

                reviveTutorial.draw(spriteBatch, game1);

                break;
            case Tutorials.SurvivalState.Explode:

                explodeTutorial.draw(spriteBatch, game1);

                break;
            case Tutorials.SurvivalState.Shield:

                shieldTutorial.draw(spriteBatch, game1);

                break;
        }
    }
}
}
