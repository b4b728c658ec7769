/*
 * Runs the single-player Kinetic mode as a state machine that update advances each frame and draw
 * mirrors: a pre-game menu, a difficulty screen, play, and a pause hand-off. Pressing A on the
 * menu resets this mode's counters and the shared objects on game1, then opens the difficulty
 * screen, whose choice switches to playing. During play the kube is dispatched by its own state,
 * the world objects are updated in a fixed order, and award checks grant experience and queue a
 * sliding banner. When the kube's particle burst finishes, the high scores are checked and the
 * mode returns to the menu. load must run before update or draw, because it creates the nested
 * structs and loads the textures and font they use.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Linq;

namespace Kinetic_Kube_S_Xbox
{
    /// <summary>
    /// Keeps all per-run state in public fields, so other objects reached through game1 can read or
    /// change it directly.
    /// </summary>
    public class SingleKinetic
    {
        /// <summary>
        /// update and draw both switch on this value; play starts only through the difficulty
        /// screen.
        /// </summary>
        public enum State { preGame, playing, difficulty, paused, postgame };
        /// <summary>
        /// The declared order matches the vertical menu: Down moves play to highScore to expStore
        /// to awards, and Up moves back one step.
        /// </summary>
        public enum PreGameState { play, highScore, expStore, awards };

        /// <summary>
        /// These three are structs held in fields, so calls such as awardUnlocked.update() change
        /// the stored copy in place; copying one into a local and mutating that local would lose
        /// the change.
        /// </summary>
        public SingleKinetic.AwardUnlocked awardUnlocked;
        public SingleKinetic.TrialEnding trialEnding;
        /// <summary>
        /// difficulty.updateBombs doubles as the hard-mode flag that gates bomb update and draw
        /// during play.
        /// </summary>
        public SingleKinetic.Difficulty difficulty;

        public Texture2D highScoreScreen;
        public Rectangle fullRect;

        public SpriteFont scoreFont;
        public Vector2 scoreVector;
        /// <summary>
        /// Cached text for the score, rebuilt only by rewriteScores when currentScore differs from
        /// oldScore.
        /// </summary>
        public string scoreString = "Score: 0";
        /// <summary>
        /// oldScore is the value last written to scoreString and to gamer presence; comparing
        /// against it avoids rebuilding the string every frame.
        /// </summary>
        public int currentScore = 0, oldScore = 0;
        /// <summary>
        /// enemiesBeaten is compared with the stored best when a run ends; both pairs are zeroed
        /// when a run starts.
        /// </summary>
        public int enemiesBeaten, oldEnemiesBeaten;
        public int shipsRevived, oldShipsRevived;
        /// <summary>
        /// Receives the result of sKineticCheckHighScores, which is compared against the
        /// Score.HighScoresCheck constants to choose the end-of-run sound.
        /// </summary>
        public int stateDecision;

        public State state;
        public PreGameState preGameState;

        /// <summary>
        /// Builds each nested struct and then calls load on the field itself, so the loaded texture
        /// stays in the stored struct.
        /// </summary>
        public void load(ContentManager content)
        {
            difficulty = new Difficulty();
            difficulty.load(content);

            awardUnlocked = new AwardUnlocked();
            awardUnlocked.load(content);

            trialEnding = new TrialEnding();
            trialEnding.load(content);

            // Screen position of the score text; drawTextBackground outlines around this same
            // point.
            scoreVector = new Vector2(140, 75);
            scoreFont = content.Load<SpriteFont>("scoreFont");
            highScoreScreen = content.Load<Texture2D>("HighScores\\highScores");

            // Covers the whole 1280x720 screen and is used to stretch the difficulty texture.
            fullRect = new Rectangle(0, 0, 1280, 720);
        }

        /// <summary>
        /// Opens a message composer holding the top Kinetic high score, which is score[0]. Nothing
        /// happens while the Guide is already open. With no gamer at the first player index, or
        /// with one not signed in to Live, it opens the sign-in panel with one pane, online only.
        /// If communication is blocked, nothing is shown. Any exception is swallowed, so a failure
        /// leaves the menu unchanged.
        /// </summary>
        public void sendHighScore(Game1 game1)
        {
            try
            {
                if (!Guide.IsVisible)
                {
                    // SignedInGamers is indexed by PlayerIndex and gives null when no one is
                    // signed in at that index, which the next check handles.
                    SignedInGamer gamer = Gamer.SignedInGamers[game1.playerIndex[0]];
                    if (gamer != null)
                    {
                        if (gamer.IsSignedInToLive)
                        {
                            // Send message.
                            if (gamer.Privileges.AllowCommunication != GamerPrivilegeSetting.Blocked)
                            {
                                Guide.ShowComposeMessage(game1.playerIndex[0], "Kinetic Kube S" +
                                    "\r\n\r\nHighscore: " + game1.score.sKineticHighScores.score[0].ToString() +
                                    "\r\nMode: Single - Kinetic" +
                                    "\r\n\r\nDownload Kinetic Kube S from the 'Indie Games' section of the Dashboard and try to beat my score!", null);
                            }
                        }
                        else
                        {
                            Guide.ShowSignIn(1, true);
                        }
                    }
                    else
                    {
                        Guide.ShowSignIn(1, true);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Works like sendHighScore, but the message names the award title stored at
        /// column[columnInt].box[rowInt] of the pre-game award grid. The caller checks that the box
        /// is unlocked before calling.
        /// </summary>
        public void sendAward(Game1 game1, int columnInt, int rowInt)
        {
            try
            {
                if (!Guide.IsVisible)
                {
                    SignedInGamer gamer = Gamer.SignedInGamers[game1.playerIndex[0]];
                    if (gamer != null)
                    {
                        if (gamer.IsSignedInToLive)
                        {
                            // Send message.
                            if (gamer.Privileges.AllowCommunication != GamerPrivilegeSetting.Blocked)
                            {
                                Guide.ShowComposeMessage(game1.playerIndex[0], "Game: Kinetic Kube S" +
                                "\r\n\r\nMode: Single - Kinetic" +
                                "\r\n\r\nI unlocked <" + game1.preGame.column[columnInt].box[rowInt].title + ">.\r\nHave you? Check the 'Indie Games' section of the dashboard for Kinetic Kube S.", null);
                            }
                        }
                        else
                        {
                            Guide.ShowSignIn(1, true);
                        }
                    }
                    else
                    {
                        Guide.ShowSignIn(1, true);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the mode to the first menu item only; run counters are reset later, when A is
        /// pressed on play.
        /// </summary>
        public void set(Game1 game1)
        {
            state = State.preGame;
            preGameState = PreGameState.play;
        }

        /// <summary>
        /// Handles one frame of the pre-game menu. Each button test is an edge check: pressed this
        /// frame and released in oldPad, so holding a button acts once. In the direction tests,
        /// &amp;&amp; binds tighter than ||, so a test reads as holding the stick OR a fresh D-pad
        /// press.
        /// </summary>
        public void updatePreGame(Game1 game1)
        {
            // Clears the easy equip state chosen with X on the difficulty screen, so easy mode
            // lasts for one run only.
            if (game1.experience.equipState == Experience.EquipState.easy) game1.experience.equipState = Experience.EquipState.none;
            // Clears the hard-mode flag from the previous run before the next difficulty choice.
            if (difficulty.updateBombs) difficulty.updateBombs = false;
            switch (preGameState)
            {
                // B on any menu item leaves for the main menu and starts the menu music.
                case PreGameState.play:
                    if (game1.pad[0].Buttons.B == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.B == ButtonState.Released)
                    {
                        game1.sounds.menu.back.play(game1.music);
                        game1.gameState.generalState = GameState.GeneralState.mainMenu;
                        game1.mainMenu.set();
                        game1.music.playMenu();
                    }
                    else if (game1.pad[0].Buttons.A == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.A == ButtonState.Released)
                    {
                        // Starts a new run by zeroing this mode's counters and the banner and
                        // trial overlay, then resetting the shared game objects. currentScore is
                        // zeroed before rewriteScores, so a non-zero old score forces scoreString
                        // back to "Score: 0".
                        enemiesBeaten = 0;
                        oldEnemiesBeaten = 0;
                        shipsRevived = 0;
                        oldShipsRevived = 0;
                        awardUnlocked.set();
                        trialEnding.set();
                        game1.revive.set();
                        game1.enemy.set(game1.score);
                        currentScore = 0;
                        rewriteScores();
                        // state changes here, but the remaining set calls still run in this same
                        // frame, because state is only a field read on the next update.
                        state = State.difficulty;
                        game1.kube.set(game1);
                        game1.buildings.set(game1);
                        game1.background.setBuildings();
                        game1.laserBeam.set(game1);
                        game1.psychic.set();
                        game1.ships.set();
                        game1.numbers.set();

                    }
                    else if (game1.holdingLefttoDown(0) || game1.pad[0].DPad.Down == ButtonState.Pressed &&
                        game1.oldPad[0].DPad.Down == ButtonState.Released)
                    {
                        game1.sounds.menu.scroll.play(game1.music);
                        preGameState = PreGameState.highScore;
                    }

                    else if (game1.pad[0].Buttons.X == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.X == ButtonState.Released)
                    {
                        // X on play switches the general state to the Kinetic section of the
                        // tutorial menu.
                        game1.theTheater.setTutorials(game1.music.soundOn);
                        game1.gameState.generalState = GameState.GeneralState.tutorial;
                        game1.tutorials.state = Tutorials.State.Menu;
                        game1.tutorials.majorState = Tutorials.MajorState.Kinetic;
                    }
                    break;
                case PreGameState.highScore:
                    if (game1.pad[0].Buttons.B == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.B == ButtonState.Released)
                    {
                        game1.sounds.menu.back.play(game1.music);
                        game1.gameState.generalState = GameState.GeneralState.mainMenu;
                        game1.mainMenu.set();
                        game1.music.playMenu();
                    }
                    else if (game1.pad[0].Buttons.Y == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.Y == ButtonState.Released)
                    {
                        // Y on the high-score item shares the top score.
                        sendHighScore(game1);
                    }
                    else if (game1.holdingLefttoUp(0) || game1.pad[0].DPad.Up == ButtonState.Pressed &&
                        game1.oldPad[0].DPad.Up == ButtonState.Released)
                    {
                        game1.sounds.menu.scroll.play(game1.music);
                        preGameState = PreGameState.play;
                    }
                    else if (game1.holdingLefttoDown(0) || game1.pad[0].DPad.Down == ButtonState.Pressed &&
                        game1.oldPad[0].DPad.Down == ButtonState.Released)
                    {
                        game1.sounds.menu.scroll.play(game1.music);
                        preGameState = PreGameState.expStore;
                        // Each time the store item is entered, from here or from awards,
                        // experience.set runs again.
                        game1.experience.set(game1);
                    }
                    
                    break;
                case PreGameState.expStore:
                    if (game1.pad[0].Buttons.B == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.B == ButtonState.Released)
                    {
                        game1.sounds.menu.back.play(game1.music);
                        game1.gameState.generalState = GameState.GeneralState.mainMenu;
                        game1.mainMenu.set();
                        game1.music.playMenu();
                    }
                    else if (game1.holdingLefttoUp(0) || game1.pad[0].DPad.Up == ButtonState.Pressed &&
                        game1.oldPad[0].DPad.Up == ButtonState.Released)
                    {
                        game1.sounds.menu.scroll.play(game1.music);
                        preGameState = PreGameState.highScore;
                    }
                    else if (game1.holdingLefttoDown(0) || game1.pad[0].DPad.Down == ButtonState.Pressed &&
                        game1.oldPad[0].DPad.Down == ButtonState.Released)
                    {
                        game1.sounds.menu.scroll.play(game1.music);
                        preGameState = PreGameState.awards;
                        // Entering awards prepares the award grid data and its selector before
                        // they are drawn.
                        game1.preGame.setAward();
                        game1.preGame.set(game1);
                    }
                    else
                    {
                        // The store receives input only on frames when none of the navigation
                        // branches above fired, so one press never moves the menu and acts in the
                        // store at once.
                        game1.experience.update(game1);
                    }
                    break;
                case PreGameState.awards:
                    if (game1.pad[0].Buttons.B == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.B == ButtonState.Released)
                    {
                        game1.sounds.menu.back.play(game1.music);
                        game1.gameState.generalState = GameState.GeneralState.mainMenu;
                        game1.mainMenu.set();
                        game1.music.playMenu();
                    }
                    else if (game1.pad[0].Buttons.Y == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.Y == ButtonState.Released)
                    {
                        // Y shares the award under the selector only if that box is unlocked. The
                        // grid has four columns and six rows, mapped to indices 0–3 and 0–5; for
                        // example, columnState three with rowState two calls sendAward(game1, 2,
                        // 1).
                        switch (game1.preGame.columnState)
                        {
                            case PreGame.ColumnState.one:
                                switch (game1.preGame.column[0].rowState)
                                {
                                    case PreGame.RowState.one:
                                        if (game1.preGame.column[0].box[0].unlocked) sendAward(game1, 0, 0);
                                        break;
                                    case PreGame.RowState.two:
                                        if (game1.preGame.column[0].box[1].unlocked) sendAward(game1, 0, 1);
                                        break;
                                    case PreGame.RowState.three:
                                        if (game1.preGame.column[0].box[2].unlocked) sendAward(game1, 0, 2);
                                        break;
                                    case PreGame.RowState.four:
                                        if (game1.preGame.column[0].box[3].unlocked) sendAward(game1, 0, 3);
                                        break;
                                    case PreGame.RowState.five:
                                        if (game1.preGame.column[0].box[4].unlocked) sendAward(game1, 0, 4);
                                        break;
                                    case PreGame.RowState.six:
                                        if (game1.preGame.column[0].box[5].unlocked) sendAward(game1, 0, 5);
                                        break;
                                }
                                break;
                            case PreGame.ColumnState.two:
                                switch (game1.preGame.column[1].rowState)
                                {
                                    case PreGame.RowState.one:
                                        if (game1.preGame.column[1].box[0].unlocked) sendAward(game1, 1, 0);
                                        break;
                                    case PreGame.RowState.two:
                                        if (game1.preGame.column[1].box[1].unlocked) sendAward(game1, 1, 1);
                                        break;
                                    case PreGame.RowState.three:
                                        if (game1.preGame.column[1].box[2].unlocked) sendAward(game1, 1, 2);
                                        break;
                                    case PreGame.RowState.four:
                                        if (game1.preGame.column[1].box[3].unlocked) sendAward(game1, 1, 3);
                                        break;
                                    case PreGame.RowState.five:
                                        if (game1.preGame.column[1].box[4].unlocked) sendAward(game1, 1, 4);
                                        break;
                                    case PreGame.RowState.six:
                                        if (game1.preGame.column[1].box[5].unlocked) sendAward(game1, 1, 5);
                                        break;
                                }
                                break;
                            case PreGame.ColumnState.three:
                                switch (game1.preGame.column[2].rowState)
                                {
                                    case PreGame.RowState.one:
                                        if (game1.preGame.column[2].box[0].unlocked) sendAward(game1, 2, 0);
                                        break;
                                    case PreGame.RowState.two:
                                        if (game1.preGame.column[2].box[1].unlocked) sendAward(game1, 2, 1);
                                        break;
                                    case PreGame.RowState.three:
                                        if (game1.preGame.column[2].box[2].unlocked) sendAward(game1, 2, 2);
                                        break;
                                    case PreGame.RowState.four:
                                        if (game1.preGame.column[2].box[3].unlocked) sendAward(game1, 2, 3);
                                        break;
                                    case PreGame.RowState.five:
                                        if (game1.preGame.column[2].box[4].unlocked) sendAward(game1, 2, 4);
                                        break;
                                    case PreGame.RowState.six:
                                        if (game1.preGame.column[2].box[5].unlocked) sendAward(game1, 2, 5);
                                        break;
                                }
                                break;
                            case PreGame.ColumnState.four:
                                switch (game1.preGame.column[3].rowState)
                                {
                                    case PreGame.RowState.one:
                                        if (game1.preGame.column[3].box[0].unlocked) sendAward(game1, 3, 0);
                                        break;
                                    case PreGame.RowState.two:
                                        if (game1.preGame.column[3].box[1].unlocked) sendAward(game1, 3, 1);
                                        break;
                                    case PreGame.RowState.three:
                                        if (game1.preGame.column[3].box[2].unlocked) sendAward(game1, 3, 2);
                                        break;
                                    case PreGame.RowState.four:
                                        if (game1.preGame.column[3].box[3].unlocked) sendAward(game1, 3, 3);
                                        break;
                                    case PreGame.RowState.five:
                                        if (game1.preGame.column[3].box[4].unlocked) sendAward(game1, 3, 4);
                                        break;
                                    case PreGame.RowState.six:
                                        if (game1.preGame.column[3].box[5].unlocked) sendAward(game1, 3, 5);
                                        break;
                                }
                                break;
                        }
                    }
                    else if (game1.pad[0].Buttons.X == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.X == ButtonState.Released)
                    {
                    }
                    else if (game1.holdingLefttoUp(0) || game1.pad[0].DPad.Up == ButtonState.Pressed &&
                        game1.oldPad[0].DPad.Up == ButtonState.Released)
                    {
                        game1.sounds.menu.scroll.play(game1.music);
                        preGameState = PreGameState.expStore;
                        game1.experience.set(game1);
                    }
                    else
                    {
                        // With no menu input, the award selector handles the stick and D-pad
                        // itself.
                        game1.preGame.updateSelector(game1);
                    }
                    break;
            }
        }
        /// <summary>
        /// Per-frame entry point; only the branch for the current state runs.
        /// </summary>
        public void update(Game1 game1)
        {
            switch (state)
            {
                case State.preGame:
                    updatePreGame(game1);
                    break;
                case State.difficulty:
                    difficulty.updateDifficulty(game1);
                    break;
                case State.playing:
                    // Pauses on a fresh Start press, a disconnected controller, or an open Guide;
                    // on that frame none of the play updates below run.
                    if ((game1.pad[0].Buttons.Start == ButtonState.Pressed && game1.oldPad[0].Buttons.Start == ButtonState.Released) || !game1.pad[0].IsConnected || Guide.IsVisible)
                    {
                        state = State.paused;
                    }
                    else
                    {
                        // Move Cube
                        switch (game1.kube.state)
                        {
                            case KineticKube.State.onFloor:
                                // If startJump begins a jump this frame, sideways movement is
                                // skipped for that frame.
                                if (game1.kube.startJump(game1))
                                {
                                }
                                else
                                {
                                    game1.kube.moveLeftAndRight(game1);
                                }
                                break;
                            case KineticKube.State.jumping:
                                // updateJump returning true awards 500 points and spawns a
                                // floating 500 at the kube's X and bottom edge.
                                if (game1.kube.updateJump(game1))
                                {
                                    currentScore += 500;
                                    game1.numbers.p_500.spawnOne(game1.kube.rect.X, game1.kube.rect.Bottom);
                                }
                                break;
                            case KineticKube.State.particles:
                                // A true result from the particle update marks the end of the run.
                                // Sounds stop, the best enemies-beaten count is raised if this run
                                // beat it, and the high scores are checked. In the three handled
                                // outcomes the state returns to preGame, and they differ only in
                                // the sound played. The world updates below still run for the rest
                                // of this frame.
                                if (game1.kube.particle.update())
                                {
                                    game1.sounds.stopSingleKinetic();

                                    if (enemiesBeaten > game1.score.sKineticHighScores.enemiesBeaten)
                                    {
                                        game1.score.sKineticHighScores.enemiesBeaten = enemiesBeaten;
                                    }

                                    stateDecision = game1.score.sKineticCheckHighScores(currentScore, game1);

                                    if (stateDecision == Score.HighScoresCheck.noHighScores)
                                    {
                                        state = State.preGame;
                                    }
                                    else if (stateDecision == Score.HighScoresCheck.highScore)
                                    {
                                        game1.sounds.score.clapping.playSoundEffectLoud(game1.music);
                                        state = State.preGame;
                                    }
                                    else if (stateDecision == Score.HighScoresCheck.bestScore)
                                    {
                                        game1.sounds.score.cheer.playSoundEffectLoud(game1.music);
                                        state = State.preGame;
                                    }
                                }
                                break;
                        }
                        // move stuff
                        game1.buildings.spawn(game1);

                        if (game1.kube.alive)
                        {
                            game1.buildings.move(game1);
                        }

                        // Bombs update only in hard mode; the same flag gates their drawing in
                        // draw.
                        if (difficulty.updateBombs)
                        {
                            game1.bombs.updateBombs(game1);
                        }
                        game1.ships.update(game1, 0);
                        game1.revive.update(game1);
                        game1.enemy.updateBullets(game1);
                        game1.enemy.update(game1);
                        game1.psychic.update(game1);
                        game1.enemy.updateHealth(game1);
                        game1.background.updateBuilding();
                        game1.background.changeColor();
                        game1.background.moveBuildings();
                        if (game1.enemy.updateExplosion(game1.kube.rect, game1.ships.rect))
                        {
                        }

                        game1.laserBeam.update(game1);
                        game1.kube.updateHealth(game1);
                        game1.kube.updatePain();

                        // Runs after all the updates that may change the score, so the text shown
                        // this frame includes, for example, a jump bonus just earned.
                        rewriteScores();
                        game1.numbers.update();

                        // Each award check that returns non-zero queues the banner and grants
                        // experience: 450 for the dev score, 100 for enemies, 50 for high scores
                        // and 200 for revivals. Several checks can fire in one frame, but setSpawn
                        // only sets a flag, so a single banner appears.
                        if (game1.preGame.checkDevScore(game1) != 0)
                        {
                            awardUnlocked.setSpawn();
                            game1.experience.addExp450(game1);
                        }
                        
                        if (game1.preGame.checkEnemiesInGame(game1) != 0)
                        {
                            awardUnlocked.setSpawn();
                            game1.experience.addExp100(game1);
                        }
                        
                        if (game1.preGame.checkHighScores(game1) != 0)
                        {
                            awardUnlocked.setSpawn();
                            game1.experience.addExp50(game1);
                        }
                        
                        if (game1.preGame.checkRevivals(game1) != 0)
                        {
                            awardUnlocked.setSpawn();
                            game1.experience.addExp200(game1);
                        }

                        // Updates the experience text after this frame's experience awards have
                        // been added.
                        game1.score.writeExp.update(game1.score);
                        // spawn runs before update, so a new banner already moves on its first
                        // frame: X goes from 1280 to 1266.
                        awardUnlocked.spawn(game1);
                        awardUnlocked.update();
                        // The trial check runs last, after the score for this frame is final.
                        updateTrial(game1);
                    }
                    break;
                case State.paused:
                    game1.options.updatePause(game1);
                    break;
                case State.postgame:
                    break;
            }
        }

        /// <summary>
        /// Only in trial mode: above 85000 points the ending overlay fades in a little each frame,
        /// and above 100000 all sounds stop and the theater plays the Kinetic trial scene. A score
        /// of exactly 85000 does not start the fade; 85001 does.
        /// </summary>
        public void updateTrial(Game1 game1)
        {
            if (game1.trialOn)
            {
                if (currentScore > 85000)
                {
                    trialEnding.update(game1.trialOn);
                }
                if (currentScore > 100000)
                {
                    game1.sounds.stopAllSounds();
                    game1.theTheater.setKineticTrial(game1.music.soundOn);
                }
            }
        }

        /// <summary>
        /// Rebuilds the score text only when the score has changed, and sets Score presence with
        /// the current value for every signed-in gamer. Presence errors are swallowed, so the text
        /// still updates if they fail.
        /// </summary>
        public void rewriteScores()
        {
            if (oldScore != currentScore)
            {
                oldScore = currentScore;
                scoreString = "Score: " + currentScore.ToString();
                try
                {
                    foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                    {
                        gamer.Presence.PresenceMode = GamerPresenceMode.Score;
                        gamer.Presence.PresenceValue = currentScore;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Draws the current state. In play, layers go back to front: background, buildings, laser,
        /// ships, kube, bombs, enemies, psychic, score text, revive, numbers, banner, and the trial
        /// overlay last so it covers everything.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, Game1 game1)
        {
            switch (state)
            {
                case State.preGame:
                    // The menu is drawn with the current item; highScore and expStore then draw
                    // their own panels on top.
                    game1.preGame.drawSingleKinetic(spriteBatch, preGameState);
                    switch (preGameState)
                    {
                        case PreGameState.play:
                            break;
                        case PreGameState.highScore:
                            game1.score.drawKineticScores(spriteBatch);
                            break;
                        case PreGameState.expStore:
                            game1.experience.draw(spriteBatch);
                            break;
                        case PreGameState.awards:
                            break;
                    }
                    break;
                case State.difficulty:
                    // The difficulty texture is stretched across the full screen.
                    spriteBatch.Draw(difficulty.texture, fullRect, Color.White);
                    break;
                case State.playing:
                    game1.background.drawBuildings(spriteBatch);
                    game1.buildings.draw(spriteBatch);
                    game1.laserBeam.draw(spriteBatch);
                    game1.ships.draw(spriteBatch);
                    game1.kube.draw(spriteBatch);
                    if (difficulty.updateBombs)
                    {
                        game1.bombs.draw(spriteBatch);
                    }
                    game1.enemy.drawEnemies(spriteBatch);
                    game1.psychic.draw(spriteBatch);
                    // Each text line gets a black outline first, then the white text is drawn over
                    // it at the same position.
                    drawTextBackground(spriteBatch, scoreVector, scoreString);
                    spriteBatch.DrawString(scoreFont, scoreString, scoreVector, Color.White);
                    drawTextBackground(spriteBatch, game1.score.writeExp.expVector, game1.score.writeExp.expString);
                    spriteBatch.DrawString(scoreFont, game1.score.writeExp.expString, game1.score.writeExp.expVector, Color.White);
                    game1.revive.draw(spriteBatch);
                    game1.numbers.draw(spriteBatch);
                    if (awardUnlocked.alive)
                    {
                        spriteBatch.Draw(awardUnlocked.texture, awardUnlocked.rect, Color.White);
                    }
                    trialEnding.draw(spriteBatch, game1.trialOn);
                    break;
                // Paused draws nothing here.
                case State.paused:
                    break;
                case State.postgame:
                    break;
            }
        }
        /// <summary>
        /// Draws the text eight times in black around the given point to make an outline. Traced
        /// through the steps, the offsets are (-2,0), (-1,-1), (-1,1), (2,0), (1,-1), (1,1), (0,2)
        /// and (0,-2). back is a Vector2 passed by value, so the caller's position is not moved.
        /// </summary>
        public void drawTextBackground(SpriteBatch spriteBatch, Vector2 back, string text)
        {
            back.X -= 2;
            spriteBatch.DrawString(scoreFont, text, back, Color.Black);
            back.X += 1;
            back.Y -= 1;
            spriteBatch.DrawString(scoreFont, text, back, Color.Black);
            back.Y += 2;
            spriteBatch.DrawString(scoreFont, text, back, Color.Black);
            back.Y -= 1;
            back.X += 3;
            spriteBatch.DrawString(scoreFont, text, back, Color.Black);
            back.Y -= 1;
            back.X -= 1;
            spriteBatch.DrawString(scoreFont, text, back, Color.Black);
            back.Y += 2;
            spriteBatch.DrawString(scoreFont, text, back, Color.Black);
            back.Y += 1;
            back.X -= 1;
            spriteBatch.DrawString(scoreFont, text, back, Color.Black);
            back.Y -= 4;
            spriteBatch.DrawString(scoreFont, text, back, Color.Black);
        }

        /// <summary>
        /// A banner that slides from the right edge to the left along the bottom of the screen when
        /// an award is unlocked.
        /// </summary>
        public struct AwardUnlocked
        {
            public Texture2D texture;
            public Rectangle rect;
            public bool alive;
            public int speed;
            public bool readyToSpawn;
            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>("Award\\awardUnlocked");
                rect = new Rectangle(0, 0, texture.Width, texture.Height);
                // Places the banner so its bottom edge sits at y = 640.
                rect.Y = 640 - rect.Height;
                // Pixels moved left per update.
                speed = 14;
            }
            public void set()
            {
                alive = false;
                readyToSpawn = false;
            }
            public void setSpawn()
            {
                readyToSpawn = true;
            }
            /// <summary>
            /// Shows the banner only when one is queued and none is on screen. If one is already
            /// visible, readyToSpawn stays true, so a second award's banner follows once the first
            /// has left. Returns true only on the frame it spawns.
            /// </summary>
            public bool spawn(Game1 game1)
            {
                if (readyToSpawn)
                {
                    if (!alive)
                    {
                        game1.sounds.score.laughing.playSoundEffectLoud(game1.music);
                        readyToSpawn = false;
                        alive = true;
                        // X = 1280 starts the banner just past the right edge of the 1280-wide
                        // screen.
                        rect.X = 1280;
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Moves the banner left by speed each frame and hides it once its right edge reaches
            /// 0; a banner W pixels wide stays up for ceil((1280 + W) / 14) frames.
            /// </summary>
            public void update()
            {
                if (alive)
                {
                    rect.X -= speed;
                    if (rect.Right <= 0)
                    {
                        alive = false;
                    }
                }
            }
        }
        /// <summary>
        /// A full-screen trial overlay that fades in while updateTrial keeps calling update.
        /// </summary>
        public struct TrialEnding
        {
            public Texture2D texture;
            public Rectangle fullRect;
            /// <summary>
            /// Runs from 0 to 255 and is a float, so alpha / 255 in draw gives a fraction; with an
            /// int it would stay 0 until alpha reached 255.
            /// </summary>
            public float alpha;
            public Color color;
            /// <summary>
            /// The number of one-step alpha increments per update, so a fade from 0 takes 128
            /// updates.
            /// </summary>
            public int fader;
            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>("Trial\\trialEnding");
                color = Color.White;
                fullRect = new Rectangle(0, 0, 1280, 720);
                alpha = 0;
                fader = 2;
            }
            public void set()
            {
                alpha = 0;
            }
            public void update(bool trialOn)
            {
                if (trialOn)
                {
                    // Steps one unit at a time and stops at 255, so alpha never goes past full
                    // opacity whatever fader is.
                    for (int i = 0; i < fader; i++)
                    {
                        if (alpha < 255)
                        {
                            alpha++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            public void draw(SpriteBatch spriteBatch, bool trialOn)
            {
                if (trialOn)
                {
                    // Multiplying the Color scales all four channels by the fraction, which fades
                    // the texture in from fully transparent.
                    spriteBatch.Draw(texture, fullRect, color * (alpha / 255));
                }
            }
        }
        /// <summary>
        /// Handles the difficulty screen shown between the menu and play.
        /// </summary>
        public struct Difficulty
        {
            public Texture2D texture;
            public bool updateBombs;
            public void load(ContentManager content)
            {
                updateBombs = false;
                texture = content.Load<Texture2D>("SingleKinetic\\skDifficulty");
            }
            /// <summary>
            /// Y picks hard mode, turning bombs on, unless this is the trial, where it plays the
            /// Kinetic epic scene instead. X picks easy, A picks normal, and B returns to the menu.
            /// All four use edge checks, and the first match wins.
            /// </summary>
            public bool updateDifficulty(Game1 game1)
            {
                if (game1.pad[0].Buttons.Y == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.Y == ButtonState.Released)
                {
                    if (!game1.trialOn)
                    {
                        updateBombs = true;
                        game1.bombs.set();
                        // Sets the mode's state through game1.singleKinetic, because a nested
                        // struct holds no reference to the SingleKinetic that owns it.
                        game1.singleKinetic.state = State.playing;
                        game1.music.playAction();
                    }
                    else
                    {
                        game1.theTheater.setKineticEpic(game1.music.soundOn);
                    }
                }
                else if (game1.pad[0].Buttons.X == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.X == ButtonState.Released)
                {
                    //EASY
                    game1.singleKinetic.state = State.playing;
                    // Easy lasts until updatePreGame clears it on the next visit to the menu.
                    game1.experience.equipState = Experience.EquipState.easy;
                    game1.music.playAction();
                }
                else if (game1.pad[0].Buttons.A == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.A == ButtonState.Released)
                {
                    game1.singleKinetic.state = State.playing;
                    game1.music.playAction();
                }
                else if (game1.pad[0].Buttons.B == ButtonState.Pressed &&
                        game1.oldPad[0].Buttons.B == ButtonState.Released)
                {
                    // Going back does not undo the resets done when A was pressed; they run again
                    // on the next A.
                    game1.singleKinetic.state = State.preGame;
                }

                return false;
            }
        }
    }

    
}
