/*
 * Runs the single-player jump mode: a pre-game menu with high scores and a slow-motion upgrade
 * store, a difficulty screen, the play loop and pause, all driven by a per-frame update and a
 * matching draw that both switch on the same State field. The host game object is passed into
 * every call, and this class reaches through it to the pads, sounds, music, score store, kube,
 * buildings, bombs and background, so it owns little state of its own besides score, difficulty
 * and the nested helper structs. load must run before set, update and draw, since the textures,
 * fonts and layout values they use are assigned there. Control moves from preGame to
 * chooseDifficulty on A, to playing on X or Y, to paused on Start, and back to preGame when the
 * kube's particle effect ends. The slow-motion tier bought in the store is kept in a static field
 * that the store writes and the round start reads to size the slow-motion bar.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Kinetic_Kube_S_Xbox
{
    /// <summary>
    /// Each nested helper is a struct held in a field, so its methods are called directly on the
    /// field and their changes persist; copying one into a local and calling a method on the copy
    /// would leave the field unchanged.
    /// </summary>
    public class SingleJump
    {
        //////////////////////////////////////////////////////////////////////////
        /////////////////////FONTS/////////////////////////////////////////////
        public static SpriteFont equipReg, equipLarge;

        /////////////////////////////////////////////////////////
        public EquipMent equipment;
        /// <summary>
        /// Banner that slides across the screen when an achievement unlocks during play.
        /// </summary>
        public AwardUnlocked awardUnlocked;
        /// <summary>
        /// Bomb-dodge counter and the five thresholds that checkJumpAchievements compares it
        /// against.
        /// </summary>
        public AchievementsStruct achievements;
        public TurnOffAward turnOffAward;
        public JumpPlatform jumpPlatform;
        public Difficulty difficulty;
        public ChooseDifficulty chooseDifficulty;

        /// <summary>
        /// Slow-motion bar: whether slow motion is running and how much of it remains, stored as
        /// the bar's pixel width.
        /// </summary>
        public SlowMotion slowMotion;
        /// <summary>
        /// The purchased slow-motion tier; EquipMent writes it on load, on restore from saved flags
        /// and on purchase, and the A press in the play menu passes it to slowMotion.set to size
        /// the bar for the new round.
        /// </summary>
        public static SlowMotionState slowMotionState, nextSlowMotionState;
        ///////////////////////////////////////////////////

        //misc
        public Texture2D highScoreScreen;
        /// <summary>
        /// Whole 1280 by 720 screen, used to stretch the difficulty art over it.
        /// </summary>
        public Rectangle fullRect;
        public PreGameState preGameState;
        public State state;

        ///scoring
        public SpriteFont scoreFont;
        public Vector2 scoreVector;
        public int stateDecision = 0; //0=main,1=High,2=top
        /// <summary>
        /// Points of the current round: 500 for each jump that updateJump reports as scoring, reset
        /// to 0 when a round starts.
        /// </summary>
        public int currentScore = 0;
        /// <summary>
        /// Score last written into scoreString; rewriteScores compares against it so the string and
        /// gamer presence are rebuilt only when the score changes.
        /// </summary>
        public int oldScore = 0;
        /// <summary>
        /// Text drawn at scoreVector during play, kept in step with currentScore by rewriteScores.
        /// </summary>
        public string scoreString = "Score: 0";




        //////////////////////////////////////////////////////////////////////////
        /////////////////////LOAD/////////////////////////////////////////////

        public void load(ContentManager content)
        {
            // Each helper struct is assigned a new value before its load runs, so any earlier
            // state is discarded; the slow-motion tier starts at none until decideFromLoading sets
            // it from saved flags.
            equipLarge = content.Load<SpriteFont>("JumpEquipLarge");
            equipReg = content.Load<SpriteFont>("JumpEquipReg");

            equipment = new EquipMent();
            equipment.load(content);
            turnOffAward = new TurnOffAward();
            turnOffAward.load(content);
            jumpPlatform = new JumpPlatform();
            jumpPlatform.load(content);
            chooseDifficulty = new ChooseDifficulty();
            chooseDifficulty.texture = content.Load<Texture2D>("SingleJump\\JumpDifficultyScreen");
            slowMotion = new SlowMotion();
            slowMotion.load(content);
            slowMotionState = SlowMotionState.none;
            nextSlowMotionState = SlowMotionState.none;
            achievements = new AchievementsStruct();
            achievements.load(content);
            awardUnlocked = new AwardUnlocked();
            awardUnlocked.load(content);

            scoreVector = new Vector2(140, 75);
            scoreFont = content.Load<SpriteFont>("scoreFont");
            highScoreScreen = content.Load<Texture2D>("HighScores\\highScores");
            fullRect = new Rectangle(0, 0, 1280, 720);
            awardUnlocked = new AwardUnlocked();
            awardUnlocked.load(content);
        }
        //////////////////////////////////////////////////////////////////////////
        /////////////////////SET/////////////////////////////////////////////
        public void set(Game1 game1)
        {
            // Refreshes the experience text from the saved total, hides any award banner and opens
            // the pre-game menu on its play entry.
            equipment.writeExp(game1);
            awardUnlocked.set();
            state = State.preGame;
            preGameState = PreGameState.play;
        }

        /// <summary>
        /// Acts on at most one button per frame because of the else-if chain: B returns to the main
        /// menu, A resets the round, Y opens the share message, and only when none of these was
        /// just pressed does the X-button upgrade check run. Each test pairs the current pad with
        /// the previous frame's pad, so holding a button fires once.
        /// </summary>
        public void updatePreGamePlay(Game1 game1)
        {

            if (game1.pad[0].Buttons.B == ButtonState.Pressed && game1.oldPad[0].Buttons.B == ButtonState.Released)
            {
                // Leaving the mode plays the back sound, switches the general state, resets the
                // main menu and restarts menu music.
                game1.sounds.menu.back.play(game1.music);
                game1.gameState.generalState = GameState.GeneralState.mainMenu;
                game1.mainMenu.set();
                game1.music.playMenu();
            }
            else if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
            {
                // Every shared game object is reset before the state moves to chooseDifficulty, so
                // the difficulty screen leads into a fresh round.
                game1.background.grayScreen.set();
                // The bar is sized from the tier bought in the store, so an upgrade bought just
                // before pressing A already counts for this round.
                slowMotion.set(slowMotionState);
                achievements.set();
                awardUnlocked.set();
                game1.revive.set();

                game1.enemy.set(game1.score);
                // Zeroing the score and rebuilding scoreString here keeps the previous round's
                // score from showing when play starts.
                currentScore = 0;
                rewriteScores();
                state = State.chooseDifficulty;
                game1.kube.set(game1);
                game1.buildings.set(game1);
                game1.background.setBuildings();
                game1.laserBeam.set(game1);
                game1.psychic.set();
                game1.ships.set();
                game1.numbers.set();
                game1.bombs.set();
            }
            else if (game1.pad[0].Buttons.Y == ButtonState.Pressed && game1.oldPad[0].Buttons.Y == ButtonState.Released)
            {
                sendHighScore(game1);
            }
            else
            {
                // With no menu button pressed, the X press for buying the next slow-motion tier is
                // checked.
                equipment.upgrade(game1);
            }
        }

        /// <summary>
        /// B leaves to the main menu and up on the D-pad or a left-stick hold returns to the play
        /// entry; a Y press returns early and a down press changes nothing.
        /// </summary>
        public void updatePreGameHighScore(Game1 game1)
        {

            if (game1.pad[0].Buttons.B == ButtonState.Pressed && game1.oldPad[0].Buttons.B == ButtonState.Released)
            {
                game1.sounds.menu.back.play(game1.music);
                game1.gameState.generalState = GameState.GeneralState.mainMenu;
                game1.mainMenu.set();
                game1.music.playMenu();
            }
            else if (game1.pad[0].Buttons.Y == ButtonState.Pressed && game1.oldPad[0].Buttons.Y == ButtonState.Released)
            {
                return;
            }
            else if (game1.holdingLefttoUp(0) || (game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released))
            {
                game1.sounds.menu.scroll.play(game1.music);
                preGameState = PreGameState.play;
            }
            else if (game1.holdingLefttoDown(0) || (game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released))
            {
            }
        }


        /// <summary>
        /// B leaves to the main menu, up moves to the high-score entry and down to the awards
        /// entry, each move with a scroll sound.
        /// </summary>
        public void updatePreGameExp(Game1 game1)
        {

            if (game1.pad[0].Buttons.B == ButtonState.Pressed && game1.oldPad[0].Buttons.B == ButtonState.Released)
            {
                game1.sounds.menu.back.play(game1.music);
                game1.gameState.generalState = GameState.GeneralState.mainMenu;
                game1.mainMenu.set();
                game1.music.playMenu();
            }
            else if (game1.holdingLefttoUp(0) || (game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released))
            {
                game1.sounds.menu.scroll.play(game1.music);
                preGameState = PreGameState.highScore;
            }
            else if (game1.holdingLefttoDown(0) || (game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released))
            {
                game1.sounds.menu.scroll.play(game1.music);
                preGameState = PreGameState.awards;
            }
            else
            {
            }
        }
        /// <summary>
        /// Takes no input, so once preGameState is awards no button moves the menu from here.
        /// </summary>
        public void updatePreGameAwards(Game1 game1)
        {

        }

        /// <summary>
        /// B returns to the pre-game menu; X starts casual and Y starts pro, both switching to
        /// action music. Casual also clears the buildings and stands the kube on the fixed jump
        /// platform, while pro leaves the buildings and kube as the A press reset them.
        /// </summary>
        public void updateChooseDifficulty(Game1 game1)
        {
            if (game1.pad[0].Buttons.B == ButtonState.Pressed && game1.oldPad[0].Buttons.B == ButtonState.Released)
            {
                state = State.preGame;
            }
            else if (game1.pad[0].Buttons.X == ButtonState.Pressed && game1.oldPad[0].Buttons.X == ButtonState.Released)
            {
                // Every platform is marked dead and parked at X 1285, five pixels past the right
                // edge of the 1280-wide screen, so none is left on screen in casual play.
                for (int a = 0; a < game1.buildings.numPlatforms; a++)
                {
                    game1.buildings.platforms[a].alive = false;
                    game1.buildings.platforms[a].rect.X = 1285;
                }
                difficulty = Difficulty.casual;
                state = State.playing;
                game1.music.playAction();

                // Puts the kube's bottom edge on the platform top: with the platform at Y 550 and
                // a kube 40 pixels tall, for example, rect.Y becomes 510.
                game1.kube.rect.Y = jumpPlatform.rect.Y - game1.kube.rect.Height;
                game1.kube.state = KineticKube.State.onFloor;
            }
            else if (game1.pad[0].Buttons.Y == ButtonState.Pressed && game1.oldPad[0].Buttons.Y == ButtonState.Released)
            {
                difficulty = Difficulty.pro;
                state = State.playing;
                game1.music.playAction();
            }
        }
        ////////////////////////////////////////////////////
        ///update preGame
        //////////////////////////////////////////////////
        public void updatePreGame(Game1 game1)
        {
            // Only the handler for the highlighted entry runs each frame.
            switch (preGameState)
            {
                case PreGameState.play:
                    updatePreGamePlay(game1);
                    break;
                case PreGameState.highScore:
                    updatePreGameHighScore(game1);
                    break;
                case PreGameState.expStore:
                    updatePreGameExp(game1);
                    break;
                case PreGameState.awards:
                    updatePreGameAwards(game1);
                    break;
            }
        }


        ////////////////////////////////////////////////////
        //////////////////////////////////////////////////
        public bool backgroundIsFaded(Game1 game1)
        {
            // Returns what the overlay's fadeIn or fadeOut returns: fadeIn while slow motion is
            // on, fadeOut while it is off. The play update in update runs only on frames where
            // that call returns true.
            if (slowMotion.on)
            {
                if (game1.background.grayScreen.fadeIn())
                {
                    return true;
                }
            }
            else
            {
                if (game1.background.grayScreen.fadeOut())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Per-frame entry point; draw switches on the same State value, so both show the same
        /// screen.
        /// </summary>
        public void update(Game1 game1)
        {
            switch (state)
            {
                case State.preGame:
                    updatePreGame(game1);
                    break;
                case State.chooseDifficulty:
                    updateChooseDifficulty(game1);
                    break;
                case State.playing:
                    // Nothing in the round advances on frames where the overlay call returns
                    // false, not even the pause check.
                    if (backgroundIsFaded(game1))
                    {
                        // Pro spawns and moves buildings each update and plays a sound for a new
                        // table entry or best score at the end; the casual branch below does
                        // neither.
                        if (difficulty == Difficulty.pro)
                        {
                            // A Y press either starts slow motion or, if it is already running,
                            // stops it; because begin is tried first and stop sits behind else,
                            // the same press cannot start and then stop it in one frame.
                            if (slowMotion.begin(game1))
                            {
                            }
                            else if (slowMotion.stop(game1))
                            {
                            }
                            // allowUpdate returns false on alternate frames while slow motion
                            // runs, halving the speed of everything inside this branch; the else
                            // branch keeps pause, jump start, health and pain running on those
                            // skipped frames.
                            if (slowMotion.allowUpdate())
                            {
                                // Pauses on a fresh Start press, a disconnected pad or an open
                                // Guide overlay, and the rest of the frame is skipped.
                                if ((game1.pad[0].Buttons.Start == ButtonState.Pressed && game1.oldPad[0].Buttons.Start == ButtonState.Released) || !game1.pad[0].IsConnected || Guide.IsVisible)
                                {
                                    state = State.paused;
                                }
                                else
                                {
                                    switch (game1.kube.state)
                                    {
                                        case KineticKube.State.onFloor:
                                            // On the floor the kube either starts a jump or, if it
                                            // does not, moves sideways.
                                            if (game1.kube.startJump(game1))
                                            {
                                            }
                                            else
                                            {
                                                game1.kube.moveLeftAndRight(game1);
                                            }
                                            break;
                                        case KineticKube.State.jumping:
                                            // updateJump returning true scores 500 points and
                                            // spawns a floating 500 marker at the kube's left and
                                            // bottom edges.
                                            if (game1.kube.updateJump(game1))
                                            {
                                                currentScore += 500;
                                                game1.numbers.p_500.spawnOne(game1.kube.rect.X, game1.kube.rect.Bottom);
                                            }
                                            break;
                                        case KineticKube.State.particles:
                                            // Particle update returning true marks the end of the
                                            // death effect: sounds stop, the score is checked
                                            // against the table, the experience text is refreshed
                                            // and the menu returns.
                                            if (game1.kube.particle.update())
                                            {
                                                game1.sounds.stopSingleJump();
                                                // checkJumpHighScores returns one of the
                                                // Score.HighScoresCheck values; the branches below
                                                // play no sound, clapping or cheering for no entry,
                                                // a table entry and a new best, and each returns to
                                                // the pre-game menu.
                                                stateDecision = game1.score.checkJumpHighScores(currentScore, game1);
                                                equipment.writeExp(game1); //this will update the exp points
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
                                    // Buildings spawn on every update but move only while the kube
                                    // is alive, so after death they stay where they are during the
                                    // particle effect.
                                    game1.buildings.spawn(game1);
                                    if (game1.kube.alive)
                                    {
                                        game1.buildings.move(game1);
                                    }
                                    game1.background.updateBuilding();
                                    game1.background.changeColor();
                                    game1.background.moveBuildings();

                                    game1.kube.updateHealth(game1);
                                    game1.kube.updatePain();
                                    game1.bombs.updateBombs(game1);
                                    // Called every frame; it does work only when the score has
                                    // changed.
                                    rewriteScores();
                                    game1.numbers.update();

                                    game1.score.writeExp.update(game1.score);
                                    // An unlocked achievement sets both save flags so the storage
                                    // manager persists the jump data; awardUnlocked.spawn then
                                    // shows the banner queued by setSpawn.
                                    if (checkJumpAchievements(game1))
                                    {
                                        game1.score.storageManager.waitingToSave = true;
                                        game1.score.storageManager.waitingToSaveJump = true;
                                    }
                                    awardUnlocked.spawn(game1);
                                    awardUnlocked.update();
                                }
                            }
                            else
                            {
                                // On slowed frames only pause, jump start, health and pain run, so
                                // a press to start a jump is still seen.
                                if ((game1.pad[0].Buttons.Start == ButtonState.Pressed && game1.oldPad[0].Buttons.Start == ButtonState.Released) || !game1.pad[0].IsConnected || Guide.IsVisible)
                                {
                                    state = State.paused;
                                }
                                else
                                {
                                    if (game1.kube.state == KineticKube.State.onFloor)
                                    {
                                        if (game1.kube.startJump(game1))
                                        {
                                        }
                                    }
                                    game1.kube.updateHealth(game1);
                                    game1.kube.updatePain();
                                }
                            }

                        }
                        else
                        {

                            if (difficulty == Difficulty.casual)
                            {
                                if (slowMotion.begin(game1))
                                {
                                }
                                else if (slowMotion.stop(game1))
                                {
                                }
                                if (slowMotion.allowUpdate())
                                {
                                    if ((game1.pad[0].Buttons.Start == ButtonState.Pressed && game1.oldPad[0].Buttons.Start == ButtonState.Released) || !game1.pad[0].IsConnected || Guide.IsVisible)
                                    {
                                        state = State.paused;
                                    }
                                    else
                                    {
                                        switch (game1.kube.state)
                                        {
                                            case KineticKube.State.onFloor:
                                                if (game1.kube.startJump(game1))
                                                {
                                                }
                                                else
                                                {
                                                    game1.kube.moveLeftAndRight(game1);
                                                }
                                                break;
                                            case KineticKube.State.jumping:
                                                if (game1.kube.updateJump(game1))
                                                {
                                                    currentScore += 500;
                                                    game1.numbers.p_500.spawnOne(game1.kube.rect.X, game1.kube.rect.Bottom);
                                                }
                                                break;
                                            case KineticKube.State.particles:
                                                if (game1.kube.particle.update())
                                                {
                                                    // Casual ignores the high-score result, plays no
                                                    // sound and returns straight to the menu.
                                                    game1.score.checkJumpHighScores(currentScore, game1);
                                                    equipment.writeExp(game1); //this will update the exp points
                                                    state = State.preGame;
                                                }
                                                break;
                                        }
                                        if (game1.kube.alive)
                                        {
                                        }
                                        game1.background.updateBuilding();
                                        game1.background.changeColor();
                                        game1.background.moveBuildings();

                                        game1.kube.updateHealth(game1);
                                        game1.kube.updatePain();
                                        game1.bombs.updateBombs(game1);
                                        rewriteScores();
                                        game1.numbers.update();
                                        game1.score.writeExp.update(game1.score);
                                        if (checkJumpAchievements(game1))
                                        {
                                            game1.score.storageManager.waitingToSave = true;
                                            game1.score.storageManager.waitingToSaveJump = true;
                                        }
                                        awardUnlocked.spawn(game1);
                                        awardUnlocked.update();

                                    }
                                }
                                else
                                {
                                    if ((game1.pad[0].Buttons.Start == ButtonState.Pressed && game1.oldPad[0].Buttons.Start == ButtonState.Released) || !game1.pad[0].IsConnected || Guide.IsVisible)
                                    {
                                        state = State.paused;
                                    }
                                    else
                                    {
                                        if (game1.kube.state == KineticKube.State.onFloor)
                                        {
                                            if (game1.kube.startJump(game1))
                                            {
                                            }
                                            else
                                            {
                                                game1.kube.moveLeftAndRight(game1); //allow for decceleration
                                            }
                                        }
                                    }
                                    game1.kube.updateHealth(game1);
                                    game1.kube.updatePain();
                                }
                            }

                        }
                    }
                    break;
                case State.paused:
                    // Paused input is handled by the options screen; no round object updates in
                    // this state.
                    game1.options.updatePause(game1);
                    break;
                // postgame takes no input here and draw has no case for it, so nothing of this
                // class is drawn in it.
                case State.postgame:
                    break;
            }
        }
        ////////////////////////////////////////////////////
        ////////////////////////////////////////////////////
        public void sendHighScore(Game1 game1)
        {
            // Opens the compose-message screen with the first entry of the jump score table for
            // the first controller's player. Nothing happens while the Guide is already visible; a
            // null gamer or one not signed in to Live gets the sign-in screen with one pane and
            // online profiles only; a gamer whose communication privilege is blocked gets nothing.
            // Any exception from these calls is caught and dropped so the menu keeps running.
            try
            {
                if (!Guide.IsVisible)
                {
                    SignedInGamer gamer = Gamer.SignedInGamers[game1.playerIndex[0]];
                    if (gamer != null)
                    {
                        if (gamer.IsSignedInToLive)
                        {
                            if (gamer.Privileges.AllowCommunication != GamerPrivilegeSetting.Blocked)
                            {
                                Guide.ShowComposeMessage(
                                    game1.playerIndex[0],
                                    "Kinetic Kube S\r\n\r\nHighscore: " + game1.score.jumpHighScores.score[0] + "\r\nMode: Single - Jump\r\n\r\nDownload Kinetic Kube S from the 'Indie Games' section of the Dashboard and try to beat my score!",
                                    null);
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
            catch
            {
            }
        }

        /// <summary>
        /// Raises the count that checkJumpAchievements tests; achievements.set zeroes it when a
        /// round starts, so the thresholds are reached within a single round.
        /// </summary>
        public void addDodged()
        {
            achievements.numBombsDodged++;
        }

        /// <summary>
        /// Unlocks at most one achievement per call and in order, because each else-if is reached
        /// only when every earlier flag is already set. With tier one locked and 250 bombs dodged,
        /// this call unlocks tier one (100) and adds 50 experience; the next call sees tier one set
        /// and unlocks tier two (220) with 150 more. Rewards are 50, 150, 350, 500 and 1000
        /// experience for 100, 220, 400, 650 and 800 dodges. Returns true only on an unlock, which
        /// the play update uses to request a save.
        /// </summary>
        public bool checkJumpAchievements(Game1 game1)
        {
            if (!game1.score.jumpHighScores.achievementOne)
            {
                if (achievements.numBombsDodged >= achievements.one)
                {
                    game1.score.jumpHighScores.achievementOne = true;
                    // Queues the banner; it appears on the next awardUnlocked.spawn call unless
                    // one is still on screen.
                    awardUnlocked.setSpawn();
                    game1.score.sKineticHighScores.experiencePoints += 50;
                    return true;
                }
            }
            else if (!game1.score.jumpHighScores.achievementTwo)
            {
                if (achievements.numBombsDodged >= achievements.two)
                {
                    game1.score.jumpHighScores.achievementTwo = true;
                    awardUnlocked.setSpawn();
                    game1.score.sKineticHighScores.experiencePoints += 150;
                    return true;
                }
            }
            else if (!game1.score.jumpHighScores.achievementThree)
            {
                if (achievements.numBombsDodged >= achievements.three)
                {
                    game1.score.jumpHighScores.achievementThree = true;
                    awardUnlocked.setSpawn();
                    game1.score.sKineticHighScores.experiencePoints += 350;
                    return true;
                }
            }
            else if (!game1.score.jumpHighScores.achievementFour)
            {
                if (achievements.numBombsDodged >= achievements.four)
                {
                    game1.score.jumpHighScores.achievementFour = true;
                    awardUnlocked.setSpawn();
                    game1.score.sKineticHighScores.experiencePoints += 500;
                    return true;
                }
            }
            else if (!game1.score.jumpHighScores.achievementFive)
            {
                if (achievements.numBombsDodged >= achievements.five)
                {
                    game1.score.jumpHighScores.achievementFive = true;
                    awardUnlocked.setSpawn();
                    game1.score.sKineticHighScores.experiencePoints += 1000;
                    return true;
                }
            }
            return false;
        }

        //////////////////////////////////////////////////////////////////////////
        /////////////////////DRAW/////////////////////////////////////////////

        public void draw(SpriteBatch spriteBatch, Game1 game1)
        {

            // Mirrors update's state switch; the paused case draws nothing here.
            switch (state)
            {
                case State.preGame:
                    // Menu art first, then a gray box over each of the first four award slots
                    // whose achievement is still locked, then the highlighted entry's panel, the
                    // jump score table and the store text.
                    game1.preGame.drawSingleJump(spriteBatch, false);
                    if (!game1.score.jumpHighScores.achievementOne)
                    {
                        spriteBatch.Draw(turnOffAward.texture, turnOffAward.rect[0], Color.White);
                    }
                    if (!game1.score.jumpHighScores.achievementTwo)
                    {
                        spriteBatch.Draw(turnOffAward.texture, turnOffAward.rect[1], Color.White);
                    }
                    if (!game1.score.jumpHighScores.achievementThree)
                    {
                        spriteBatch.Draw(turnOffAward.texture, turnOffAward.rect[2], Color.White);
                    }
                    if (!game1.score.jumpHighScores.achievementFour)
                    {
                        spriteBatch.Draw(turnOffAward.texture, turnOffAward.rect[3], Color.White);
                    }
                    switch (preGameState)
                    {
                        case PreGameState.play:
                            break;
                        case PreGameState.highScore:
                            // The high-score entry adds the list from drawKineticScores; the jump
                            // table below is drawn for every entry.
                            game1.score.drawKineticScores(spriteBatch);
                            break;
                        case PreGameState.expStore:
                            game1.experience.draw(spriteBatch);
                            break;
                        case PreGameState.awards:
                            break;
                    }
                    game1.score.drawJumpScores(spriteBatch);
                    equipment.draw(spriteBatch);
                    break;
                case State.chooseDifficulty:
                    // The difficulty art fills the full 1280 by 720 screen.
                    spriteBatch.Draw(chooseDifficulty.texture, fullRect, Color.White);
                    break;

                case State.playing:
                    // Play draws in this order: background, gray slow-motion overlay, the casual
                    // jump platform, buildings, laser, psychic, kube, bombs, outlined score and
                    // experience text, score markers, slow-motion bar and, last, the award banner.
                    game1.background.draw(spriteBatch);
                    game1.background.grayScreen.draw(spriteBatch, slowMotion.on);
                    if (difficulty == Difficulty.casual)
                    {
                        spriteBatch.Draw(jumpPlatform.texture, jumpPlatform.rect, Color.White);
                    }
                    game1.buildings.draw(spriteBatch);  //draw before laser
                    game1.laserBeam.draw(spriteBatch);
                    game1.psychic.draw(spriteBatch);
                    game1.kube.draw(spriteBatch);

                    game1.bombs.draw(spriteBatch);

                    // Each text is first drawn eight times in black at small offsets, then once in
                    // white at the exact position, giving an outline.
                    drawTextBackground(spriteBatch, scoreVector, scoreString);
                    spriteBatch.DrawString(scoreFont, scoreString, scoreVector, Color.White);

                    drawTextBackground(spriteBatch, game1.score.writeExp.expVector, game1.score.writeExp.expString);
                    spriteBatch.DrawString(scoreFont, game1.score.writeExp.expString, game1.score.writeExp.expVector, Color.White);

                    game1.numbers.draw(spriteBatch);
                    slowMotion.draw(spriteBatch);
                    if (awardUnlocked.alive)
                    {
                        spriteBatch.Draw(awardUnlocked.texture, awardUnlocked.rect, Color.White);
                    }
                    break;
                case State.paused:
                    break;
            }
        }


        ////////////////////////
        ///
        /// 
        public void drawTextBackground(SpriteBatch spriteBatch, Vector2 back, string text)
        {
            // Vector2 is a struct passed by value, so these moves change only the local copy.
            // Traced from the start point, the eight black copies sit at offsets (-2,0), (-1,-1),
            // (-1,+1), (+2,0), (+1,-1), (+1,+1), (0,+2) and (0,-2).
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
        public void rewriteScores()
        {
            // The string and presence are rebuilt only when the score differs from the last call,
            // so calling this every frame does no work on unchanged frames.
            if (oldScore != currentScore)
            {
                oldScore = currentScore;
                scoreString = "Score: " + currentScore;

                try
                {
                    // Every signed-in gamer's presence is set to show the score; any exception is
                    // caught and ignored so scoring continues.
                    foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers)
                    {
                        gamer.Presence.PresenceMode = GamerPresenceMode.Score;
                        gamer.Presence.PresenceValue = currentScore;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Entries of the pre-game menu; updatePreGame and draw both switch on it.
        /// </summary>
        public enum PreGameState
        {
            play, highScore, expStore, awards
        }
        /// <summary>
        /// Screens of the mode; update and draw both switch on it.
        /// </summary>
        public enum State
        {
            preGame, chooseDifficulty, playing, paused, postgame
        }
        /// <summary>
        /// casual uses the fixed jump platform with buildings cleared; pro keeps the buildings.
        /// </summary>
        public enum Difficulty
        {
            casual, pro
        }
        /// <summary>
        /// Purchased slow-motion tier, none to three; SlowMotion.set gives each higher tier a
        /// longer bar.
        /// </summary>
        public enum SlowMotionState
        {
            none, one, two, three
        }

        /// <summary>
        /// Slow-motion upgrade store. It holds the current and next tier names and the cost of the
        /// next tier, and spends the shared experience total from the score store when X is
        /// pressed. The tier itself lives in the outer static slowMotionState, so the store and the
        /// round start read the same value. Costs rise 100, 200, 300; at the top tier the next name
        /// is Done and the cost 0.
        /// </summary>
        public struct EquipMent
        {
            public Vector2 expVector;
            public string expString;
            public Vector2 currentVector, nextVector;
            public string currentString, nextString;
            public string oneString;
            public int costOne;
            public string twoString;
            public int costTwo;
            public string threeString;
            public int costThree;
            public Vector2 costVector;
            public string costString;
            public int cost;

            /// <summary>
            /// Sets layout positions, names and costs and starts at no tier, so the first purchase
            /// costs 100.
            /// </summary>
            public void load(ContentManager content)
            {
                costString = "";
                currentString = "";
                nextString = "";
                expString = "";
                expVector = new Vector2(716, 570);
                currentVector = new Vector2(220, 451);
                nextVector = new Vector2(220, 498);
                costVector = new Vector2(440, 550);
                oneString = "Slow Motion 1";
                twoString = "Slow Motion 2";
                threeString = "Slow Motion 3";
                costOne = 100;
                costTwo = 200;
                costThree = 300;
                cost = 0;
                currentString = "None";
                nextString = oneString;
                cost = costOne;
                costString = "Cost: " + cost;
                slowMotionState = SlowMotionState.none;
                expString = "Exp: 0";
            }

            /// <summary>
            /// Restores the store from the saved slowOne, slowTwo and slowThree flags, testing the
            /// highest first so a save with several flags set gets its top tier. The cost becomes
            /// that of the next tier, and the experience text is refreshed last.
            /// </summary>
            public void decideFromLoading(Game1 game1)
            {
                if (game1.score.jumpHighScores.slowThree)
                {
                    currentString = threeString;
                    nextString = "Done";
                    cost = 0;
                    costString = "Cost: " + cost;
                    slowMotionState = SlowMotionState.three;
                }
                else if (game1.score.jumpHighScores.slowTwo)
                {
                    currentString = twoString;
                    nextString = threeString;
                    cost = costThree;
                    costString = "Cost: " + cost;
                    slowMotionState = SlowMotionState.two;
                }
                else if (game1.score.jumpHighScores.slowOne)
                {
                    currentString = oneString;
                    nextString = twoString;
                    cost = costTwo;
                    costString = "Cost: " + cost;
                    slowMotionState = SlowMotionState.one;
                }
                else
                {
                    currentString = "None";
                    nextString = oneString;
                    cost = costOne;
                    costString = "Cost: " + cost;
                    slowMotionState = SlowMotionState.none;
                }
                writeExp(game1);
            }


            /// <summary>
            /// On a fresh X press with enough experience, deducts the cost, refreshes the
            /// experience text, then moves up one tier: sets the saved flag, updates the names and
            /// next cost and sets both save flags. With 250 experience at tier none, the 100 cost
            /// leaves 150, the tier becomes one and the next cost 200, which the remaining 150 does
            /// not cover.
            /// </summary>
            public void upgrade(Game1 game1)
            {
                if (game1.pad[0].Buttons.X == ButtonState.Pressed && game1.oldPad[0].Buttons.X == ButtonState.Released)
                {
                    // Without enough experience the press does nothing, not even a sound.
                    if (game1.score.sKineticHighScores.experiencePoints >= cost)
                    {
                        game1.sounds.ralbevik.radio.play(game1.music);
                        game1.score.sKineticHighScores.experiencePoints -= cost;
                        writeExp(game1);
                        if (slowMotionState == SlowMotionState.none)
                        {
                            game1.score.jumpHighScores.slowOne = true;
                            currentString = oneString;
                            nextString = twoString;
                            cost = costTwo;
                            costString = "Cost: " + cost;
                            slowMotionState = SlowMotionState.one;
                            game1.score.storageManager.waitingToSaveJump = true;
                            game1.score.storageManager.waitingToSave = true;
                        }
                        else if (slowMotionState == SlowMotionState.one)
                        {
                            game1.score.jumpHighScores.slowTwo = true;
                            currentString = twoString;
                            nextString = threeString;
                            cost = costThree;
                            costString = "Cost: " + cost;
                            slowMotionState = SlowMotionState.two;
                            game1.score.storageManager.waitingToSaveJump = true;
                            game1.score.storageManager.waitingToSave = true;
                        }
                        else if (slowMotionState == SlowMotionState.two)
                        {
                            game1.score.jumpHighScores.slowThree = true;
                            currentString = threeString;
                            nextString = "Done";
                            cost = 0;
                            costString = "Cost: " + cost;
                            slowMotionState = SlowMotionState.three;
                            game1.score.storageManager.waitingToSaveJump = true;
                            game1.score.storageManager.waitingToSave = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Draws the current and next tier in the regular font and the cost and experience
            /// lines in the large font, all in black.
            /// </summary>
            public void draw(SpriteBatch spriteBatch)
            {
                spriteBatch.DrawString(equipReg, currentString, currentVector, Color.Black);
                spriteBatch.DrawString(equipReg, nextString, nextVector, Color.Black);
                spriteBatch.DrawString(equipLarge, costString, costVector, Color.Black);
                spriteBatch.DrawString(equipLarge, expString, expVector, Color.Black);
            }

            /// <summary>
            /// Rebuilds the experience line from the saved total; it is called after experience is
            /// spent in the store and after a round ends.
            /// </summary>
            public void writeExp(Game1 game1)
            {
                expString = "Exp: " + game1.score.sKineticHighScores.experiencePoints;
            }
        }

        /// <summary>
        /// Award banner that slides right to left across the screen. setSpawn only queues it; spawn
        /// shows it when none is on screen, and update moves it each frame until it leaves on the
        /// left.
        /// </summary>
        public struct AwardUnlocked
        {
            public Texture2D texture;
            public Rectangle rect;
            public bool alive;
            public int speed;
            public bool readyToSpawn;

            /// <summary>
            /// The banner's bottom edge sits at Y 640, and it moves 14 pixels per update.
            /// </summary>
            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>("Award\\awardUnlocked");
                rect = new Rectangle(0, 0, texture.Width, texture.Height);
                rect.Y = 640 - rect.Height;
                speed = 14;
            }

            /// <summary>
            /// Hides the banner and drops any queued one.
            /// </summary>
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
            /// Shows a queued banner from X 1280, just off the right edge, and plays the laughing
            /// sound. While a banner is still alive the request stays queued and is shown on the
            /// first call after that banner leaves. Returns true only when a banner appears.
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
                        rect.X = 1280;
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Its right edge starts at 1280 plus its width and must reach 0; a banner 280 pixels
            /// wide, for example, needs 1560 / 14, rounded up to 112 calls.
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
        /// Bomb-dodge counter for the current round and the five dodge thresholds for the jump
        /// achievements.
        /// </summary>
        public struct AchievementsStruct
        {
            public int numBombsDodged;
            public int one;
            public int two;
            public int three;
            public int four;
            public int five;
            public void load(ContentManager content)
            {
                numBombsDodged = 0;
                one = 100;
                two = 220;
                three = 400;
                four = 650;
                five = 800;
            }

            /// <summary>
            /// Zeroes the count at round start; the thresholds stay as loaded.
            /// </summary>
            public void set()
            {
                numBombsDodged = 0;
            }
        }

        /// <summary>
        /// Gray boxes drawn over the award slots of locked achievements on the pre-game screen.
        /// </summary>
        public struct TurnOffAward
        {
            public Texture2D texture;
            public Rectangle[] rect;
            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>("SingleJump\\grayBox");
                rect = new Rectangle[4];
                for (int a = 0; a < 4; a++)
                {
                    // Four 83 by 73 boxes at Y 333, each 91 pixels after the previous (width plus
                    // an 8-pixel gap): X is 163, 254, 345 and 436.
                    rect[a] = new Rectangle(163 + (a * 83) + (a * 8), 333, 83, 73);
                }
            }
        }

        /// <summary>
        /// Fixed platform drawn in casual play; the kube is placed on its top edge when casual
        /// starts.
        /// </summary>
        public struct JumpPlatform
        {
            public Texture2D texture;
            public Rectangle rect;
            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>("SingleJump\\Platform\\jumpPlatform");
                // Left edge at X 0 and top at Y 550, sized to its texture.
                rect = new Rectangle(0, 550, texture.Width, texture.Height);
            }
        }

        /// <summary>
        /// Slow-motion bar and timer. frontRect.Width is the remaining slow-motion time in pixels;
        /// while on, allowUpdate drains it by one every second call and lets the round update only
        /// on alternate calls. begin and stop toggle it with the Y button, and set refills it at
        /// round start from the tier.
        /// </summary>
        public struct SlowMotion
        {
            //extra
            public Texture2D yTexture;
            /// <summary>
            /// Y-button prompt, drawn only while the bar has time left.
            /// </summary>
            public Rectangle yRect;

            //base
            public Texture2D whiteTexture;
            /// <summary>
            /// backRect is the black frame and frontRect the gray fill, inset by 4 pixels on each
            /// side.
            /// </summary>
            public Rectangle backRect, frontRect;
            public Color color;

            //settings
            public int levelOne, levelTwo, levelThree;
            /// <summary>
            /// True while slow motion is running; read by backgroundIsFaded and the overlay draw.
            /// </summary>
            public bool on;
            /// <summary>
            /// Flips on each slowed call; the bar shrinks only when it flips back to true, so one
            /// pixel lasts two calls.
            /// </summary>
            public bool widthBool;
            /// <summary>
            /// Flips on each slowed call; allowUpdate returns false when it becomes 1 and true when
            /// it becomes 0.
            /// </summary>
            public int onInt;//speed on / off

            /// <summary>
            /// Frame is 720 by 40 at (280, 600) and the fill 712 by 32 at (284, 604). Tier widths
            /// come from the fill: 712 / 3 = 237, (int)(712 / 1.7) = 418, and 712. The prompt sits
            /// 20 pixels right of and 25 pixels above the frame's corner at 80 percent of its
            /// texture size.
            /// </summary>
            public void load(ContentManager content)
            {
                widthBool = true;
                whiteTexture = content.Load<Texture2D>("whitebox");
                backRect = new Rectangle(280, 600, 720, 40);
                frontRect = new Rectangle(284, 604, 712, 32);
                color = Color.Gray;
                levelOne = frontRect.Width / 3;
                levelTwo = (int)(frontRect.Width / 1.7f);
                levelThree = frontRect.Width;
                on = false;
                onInt = 0;

                yTexture = content.Load<Texture2D>("SingleJump\\SlowMotion\\y");
                yRect = new Rectangle(backRect.X + 20, backRect.Y - 25, (int)(yTexture.Width * .8), (int)(yTexture.Height * .8));
            }

            /// <summary>
            /// Stops slow motion and sets the fill width for the tier, 0 for none; a tier-one round
            /// gets 237 pixels, which allowUpdate drains over about 474 slowed calls.
            /// </summary>
            public void set(SlowMotionState level)
            {
                on = false;
                onInt = 0;
                if (level == SlowMotionState.one)
                {
                    frontRect.Width = levelOne;
                }
                else if (level == SlowMotionState.two)
                {
                    frontRect.Width = levelTwo;
                }
                else if (level == SlowMotionState.three)
                {
                    frontRect.Width = levelThree;
                }
                else
                {
                    frontRect.Width = 0;
                }
            }

            /// <summary>
            /// Returns whether this frame's round update should run. Off: true. On with width left:
            /// one pixel drains every second call and the return alternates false, true, so the
            /// round runs at half speed. On with width 0: slow motion turns off and this call
            /// returns true.
            /// </summary>
            public bool allowUpdate()
            {
                if (on)
                {
                    if (frontRect.Width > 0)
                    {
                        if (widthBool)
                        {
                            widthBool = false;
                        }
                        else
                        {
                            widthBool = true;
                            frontRect.Width--;
                        }
                    }
                    else
                    {
                        on = false;
                        return true; //this will run the update
                    }
                    if (onInt == 0)
                    {
                        onInt = 1;
                        return false;
                    }
                    else
                    {
                        onInt = 0;
                        return true;
                    }
                }
                else
                {
                    return true; //this will run the update
                }
            }

            /// <summary>
            /// Starts slow motion on a fresh Y press while it is off and returns true only when it
            /// starts. Outside the tutorial the bar must have width left; in the tutorial the press
            /// works with an empty bar and tops it up to at least 500 pixels, even with no tier
            /// bought.
            /// </summary>
            public bool begin(Game1 game1)
            {
                if (!on)
                {
                    if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                    {
                        if (game1.pad[0].Buttons.Y == ButtonState.Pressed && game1.oldPad[0].Buttons.Y == ButtonState.Released)
                        {
                            if (frontRect.Width < 500)
                            {
                                frontRect.Width = 500;
                            }
                            game1.sounds.time.slow.playSoundEffectLoud(game1.music);
                            on = true;
                            return true;
                        }
                    }
                    else
                    {
                        if (frontRect.Width > 0)
                        {
                            if (game1.pad[0].Buttons.Y == ButtonState.Pressed && game1.oldPad[0].Buttons.Y == ButtonState.Released)
                            {
                                game1.sounds.time.slow.playSoundEffectLoud(game1.music);
                                on = true;
                                return true;
                            }
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Ends slow motion early on a fresh Y press while time remains, keeping the remaining
            /// width for a later begin. Returns true only when it stops.
            /// </summary>
            public bool stop(Game1 game1)
            {
                //this only gets called while its on and stops it 
                if (on)
                {
                    if (frontRect.Width > 0)
                    {
                        if (game1.pad[0].Buttons.Y == ButtonState.Pressed && game1.oldPad[0].Buttons.Y == ButtonState.Released)
                        {
                            game1.sounds.time.slow.playSoundEffectLoud(game1.music);
                            on = false;
                            return true;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// The black frame is always drawn; the gray fill shrinks as time drains, and the Y
            /// prompt is hidden once the bar is empty.
            /// </summary>
            public void draw(SpriteBatch spriteBatch)
            {
                spriteBatch.Draw(whiteTexture, backRect, Color.Black);
                spriteBatch.Draw(whiteTexture, frontRect, color);

                if (frontRect.Width > 0)
                {
                    spriteBatch.Draw(yTexture, yRect, Color.White);
                }
            }
        }

        /// <summary>
        /// Holds only the difficulty screen texture, which load assigns directly.
        /// </summary>
        public struct ChooseDifficulty
        {
            public Texture2D texture;
        }
    }
}
