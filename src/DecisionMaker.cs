/*
 * Runs the survival wave loop as a state machine that is polled once per update. It picks a random
 * enemy wave, waits until that wave's own update returns true, then runs a health pickup phase
 * before picking again. Each wave it starts raises difficulty, adds experience and raises the
 * score storage's waitingToSave flag. In tutorial mode the transitions also call the matching
 * survival tutorial's set, so tutorial steps follow the waves. load must run before update so the
 * chance thresholds exist, and setSingle puts the machine into choose to begin a run.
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
    public class DecisionMaker
    {
        //CONTROL RANDOM SPAWNINGS
        public int randomHolder;
        /// <summary>
        /// Wave counter. load sets it to 0 and setSingle to 1, and choose adds one for each wave it
        /// starts. The bomb and pod waves receive it, and the experience each wave pays is based on
        /// it.
        /// </summary>
        public int difficulty;
        /// <summary>
        /// If setSingle is never called, state keeps its default value. That is healthGrab, the
        /// first (zero) member, so update would begin by polling the health pickup instead of
        /// choosing a wave.
        /// </summary>
        public enum State
        {
            healthGrab, choose, pods, block, bomb
        }
        public State state;
        public Chances chances;
        /// <summary>
        /// Cumulative cut-offs tested in order against one roll of 0 to 99 in choose. They are not
        /// independent percentages, so each value only matters relative to the one tested before
        /// it.
        /// </summary>
        public struct Chances
        {
            public int podChance; //CHANCE OF ONE ENEMY THROUGH
            public int blockChance; //CHANCE OF CIRCLE OF BLOCKERS THROUGH
            public int bombChance; //CHANCE OF BOMB THROUGH

            /// <summary>
            /// With these values a roll of 0–20 (21 of 100) gives a bomb, 21–59 (39) gives pods and
            /// 60–99 (40) gives blockers. A blockChance above 99 makes the last branch take every
            /// remaining roll.
            /// </summary>
            public void load()
            {
                bombChance = 20;
                podChance = 60;
                blockChance = 101;
            }
        }

        /// <summary>
        /// Static, so every DecisionMaker draws from the one shared sequence.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// Starts a run at difficulty 1 so the next update rolls a wave. It leaves chances
        /// untouched, so load must already have filled them.
        /// </summary>
        public void setSingle()
        {
            difficulty = 1;
            state = State.choose;
        }

        /// <summary>
        /// The content manager is not used. This only resets difficulty to 0 and rebuilds the
        /// chance thresholds.
        /// </summary>
        public void load(ContentManager content)
        {
            difficulty = 0; //ESTABLISH DIFFDICUTLY
            chances = new Chances();
            chances.load();
        }

        public void update(Game1 game1)
        {
            // One branch runs per call. A wave state stays put until its object's update returns
            // true, so each enemy phase lasts as many calls as that object needs.
            switch (state)
            {
                #region choose
                //CHOOSE WHAT ENEMY SHOULD COME, START DIFFERENT ENEMIES
                case (State.choose):
                    {
                        //SURVIVAL TUTORIALS
                        if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                        {
                            //BLOCK TUTORIAL
                            if (game1.tutorials.survivalState == Tutorials.SurvivalState.Block)
                            {
                                // In tutorial mode, the tutorial for the current survival step is
                                // set just before the wave roll. Only one step can match, and
                                // HealthGrab is handled only when the pickup phase ends.
                                game1.tutorials.survivalTutorials.blockerTutorial.set(game1);
                            }
                            //LASER BOMB TUTORIAL
                            else if (game1.tutorials.survivalState == Tutorials.SurvivalState.LaserBomb)
                            {
                                game1.tutorials.survivalTutorials.laserBombTutorial.set(game1);
                            }
                            //POD SWARM TUTORIAL
                            else if (game1.tutorials.survivalState == Tutorials.SurvivalState.PodBarrage)
                            {
                                game1.tutorials.survivalTutorials.podSwarmTutorial.set(game1);
                            }
                            //REVIVE TUTORIAL
                            else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Revive)
                            {
                                game1.tutorials.survivalTutorials.reviveTutorial.set(game1);
                            }
                            //EXPLODE TUTORIAL
                            else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Explode)
                            {
                                game1.tutorials.survivalTutorials.explodeTutorial.set(game1);
                            }
                            //SHIELD TUTORIAL
                            else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Shield)
                            {
                                game1.tutorials.survivalTutorials.shieldTutorial.set(game1);
                            }
                        }

                        // Next(0, 100) yields 0 to 99. The three branches below cover that whole
                        // range with load's values, so choose always starts a wave and lasts a
                        // single call.
                        randomHolder = random.Next(0, 100); //CHOOSE A RANDOM NUMBER					
                        //IS IT IN BOMB CHANCE
                        if (randomHolder <= chances.bombChance)
                        {
                            state = State.bomb;
                            // The wave starts with the difficulty from before the increment, while
                            // experience uses the raised value. For example, difficulty 3 starts a
                            // bomb at level 3 and then adds 2 × 4 = 8 experience points.
                            game1.bigBomb.Initiate(difficulty, game1);
                            difficulty++;
                            game1.score.sKineticHighScores.experiencePoints += 2 * difficulty;
                            game1.score.storageManager.waitingToSave = true;
                        }

                        //IS IT IN POD CHANCE
                        else if (randomHolder < chances.podChance)
                        {
                            state = State.pods;
                            // Pods get the same pre-increment difficulty as the bomb, and the
                            // experience and save flag follow the same pattern.
                            game1.pod.Initiate(difficulty);
                            difficulty++;
                            game1.score.sKineticHighScores.experiencePoints += 2 * difficulty;
                            game1.score.storageManager.waitingToSave = true;
                        }
                        //OR BLOCK CHANCE
                        else if (randomHolder <= chances.blockChance)
                        {
                            state = State.block;
                            // Blockers take no difficulty value here. The increment still raises
                            // the experience paid and the level of later bomb and pod waves.
                            game1.blockers.spawn(game1);
                            difficulty++;
                            game1.score.sKineticHighScores.experiencePoints += 2 * difficulty;
                            game1.score.storageManager.waitingToSave = true;
                        }
                        break;
                    }
                #endregion
                #region pods
                //POD IS CURRENTLY OUT
                case (State.pods):
                    {
                        // pod.update both advances the wave and reports when it is over. The
                        // health pickup only starts on the call where it returns true.
                        if (game1.pod.update(game1))
                        {
                            game1.healthGrab.initiate();
                            state = State.healthGrab;

                            // After a pod wave the PodBarrage, Revive, Explode and Shield tutorial
                            // steps are set again, whichever is current.
                            if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                            {
                                if (game1.tutorials.survivalState == Tutorials.SurvivalState.PodBarrage)
                                {
                                    game1.tutorials.survivalTutorials.podSwarmTutorial.set(game1);
                                }
                                else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Revive)
                                {
                                    game1.tutorials.survivalTutorials.reviveTutorial.set(game1);
                                }
                                else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Explode)
                                {
                                    game1.tutorials.survivalTutorials.explodeTutorial.set(game1);
                                }
                                else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Shield)
                                {
                                    game1.tutorials.survivalTutorials.shieldTutorial.set(game1);
                                }
                            }
                        }
                        break;
                    }
                #endregion
                #region block
                //BLOCKERS ARE OUT
                case (State.block):
                    {
                        // Same handoff as pods: once blockers report done, the health pickup
                        // starts, and in tutorial mode only the Block step is set again.
                        if (game1.blockers.update(game1))
                        {
                            game1.healthGrab.initiate();
                            state = State.healthGrab;


                            //BLOCKER TUTORIAL
                            if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                            {
                                if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                                {
                                    if (game1.tutorials.survivalState == Tutorials.SurvivalState.Block)
                                    {
                                        game1.tutorials.survivalTutorials.blockerTutorial.set(game1);
                                    }
                                }
                            }
                        }
                        break;
                    }
                #endregion
                #region bomb
                //BOMB IS OUT
                case (State.bomb):
                    {
                        // When the bomb reports done, the health pickup starts, and in tutorial
                        // mode only the LaserBomb step is set again.
                        if (game1.bigBomb.update(game1))
                        {
                            game1.healthGrab.initiate();
                            state = State.healthGrab;
                            if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                            {
                                if (game1.tutorials.survivalState == Tutorials.SurvivalState.LaserBomb)
                                {
                                    game1.tutorials.survivalTutorials.laserBombTutorial.set(game1);
                                }
                            }
                        }
                        break;
                    }
                #endregion
                #region healthGrab
                case (State.healthGrab):
                    {
                        // When the pickup phase reports done, the machine goes back to choose,
                        // which starts the next wave on the following call. The HealthGrab
                        // tutorial step is set only here.
                        if (game1.healthGrab.update(game1))
                        {
                            state = State.choose;
                            if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                            {
                                if (game1.tutorials.survivalState == Tutorials.SurvivalState.HealthGrab)
                                {
                                    game1.tutorials.survivalTutorials.healthGrabTutorial.set(game1);
                                }
                            }

                        }
                        break;
                    }
                #endregion
            }
        }
    }
}
