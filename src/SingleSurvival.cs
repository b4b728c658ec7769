/*
 * Runs the single-player survival mode: a pre-game menu with four pages (experience store,
 * equipment, high scores, play), the round itself, and the hand-off to pause. update and draw
 * switch on state; in the pre-game state they delegate to the nested PreGame struct, which
 * dispatches to one page struct per PreGameState value. Most gameplay objects live on the Game1
 * instance passed into each call, so this class mainly orders their updates and keeps the score,
 * round and experience text. Store purchases also set flags in the multiplayer survival menus and
 * the saved score data, and raise save flags on the storage manager. load must run before set,
 * update or draw, because it creates the textures, font and fullRect they use.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Kinetic_Kube_S_Xbox
{
    public class SingleSurvival
    {
        //Draw Stuff
        public SpriteFont scoreFont;
        /// <summary>
        /// Top-left corner of the in-game score text. It is set in load and also drives the outline
        /// drawn by drawTextBackground.
        /// </summary>
        public Vector2 scoreVector;

        /// <summary>
        /// Top-left corner of the round text, placed at the right side of the 1280-wide screen by
        /// load.
        /// </summary>
        public Vector2 difficultyVector;

        //Rectangles
        public static Rectangle fullRect;

        /// <summary>
        /// Holds the result of the high-score check made when a round ends. It is compared against
        /// the Score.HighScoresCheck values to choose which sound, if any, plays.
        /// </summary>
        public int stateDecision = 0;
        /// <summary>
        /// Selects which branch update and draw take. set puts it in preGame, and PlayStruct.update
        /// moves it to playing.
        /// </summary>
        public State state;


        /// <summary>
        /// Top-level phases of the mode. Both update and draw have empty cases for postgame, so
        /// that value changes nothing here.
        /// </summary>
        public enum State
        {
            preGame,
            playing,
            paused,
            postgame,
        }

        /// <summary>
        /// Score of the round in progress. Other code adds to it during play, and PlayStruct.update
        /// resets it to 0 when a round starts.
        /// </summary>
        public int currentScore = 0;
        /// <summary>
        /// Last score turned into text. Comparing it with currentScore lets rewriteScores skip
        /// building a new string on frames where the score did not change.
        /// </summary>
        public int oldScore = 0;
        public string scoreString = "Score: 0";
        /// <summary>
        /// Called every playing frame. It rebuilds scoreString and pushes the score to each
        /// signed-in gamer's presence, but only when the score differs from the last value written.
        /// </summary>
        public void rewriteScores()
        {
            if (oldScore != currentScore)
            {
                // oldScore is updated first, so even if the presence update below throws, the same
                // score is not processed again next frame.
                oldScore = currentScore;
                scoreString = "Score: " + currentScore.ToString();

                // Any exception from the gamer services calls is swallowed, so a failed presence
                // update never stops the game loop. The score string has already been updated by
                // then.
                try
                {
                    foreach (SignedInGamer signedInGamer in Gamer.SignedInGamers)
                    {
                        // The presence mode is cast from a plain integer. The value that follows
                        // is shown alongside it.
                        signedInGamer.Presence.PresenceMode = (GamerPresenceMode)26;
                        signedInGamer.Presence.PresenceValue = currentScore;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Last round number turned into text. PlayStruct.update resets it to 0 so the next
        /// rewriteDifficulty rebuilds the string; if the round is still 0 at that point, the string
        /// keeps its previous text.
        /// </summary>
        public int oldDifficulty = 0;
        public string difficultyString = "";
        /// <summary>
        /// Same change-only pattern as rewriteScores, reading the round number from
        /// game1.decisionMaker.difficulty.
        /// </summary>
        public void rewriteDifficulty(Game1 game1)
        {
            if (oldDifficulty != game1.decisionMaker.difficulty)
            {
                oldDifficulty = game1.decisionMaker.difficulty;
                difficultyString = "Round: " + game1.decisionMaker.difficulty.ToString();
            }
        }

        /// <summary>
        /// Triggered by Y on the high-scores page. It opens the guide's message composer with the
        /// top single-survival score for the first player's gamer. If that gamer is missing or not
        /// signed in online, it opens the sign-in guide with one pane and online-only accounts.
        /// Nothing happens while the guide is already visible, and the outer catch swallows any
        /// failure.
        /// </summary>
        public void sendHighScore(Game1 game1)
        {
            try
            {
                if (!Guide.IsVisible)
                {
                    // game1.playerIndex[0] is the pad index of the player controlling the menus.
                    // Gamer.SignedInGamers returns null for an index with nobody signed in, which
                    // the next check handles.
                    SignedInGamer signedInGamer = Gamer.SignedInGamers[game1.playerIndex[0]];
                    if (signedInGamer != null)
                    {
                        if (signedInGamer.IsSignedInToLive)
                        {
                            try
                            {
                                // The composer opens only when communication is not blocked for
                                // the gamer. Otherwise the press does nothing, with no message to
                                // the player.
                                if (signedInGamer.Privileges.AllowCommunication != GamerPrivilegeSetting.Blocked)
                                {
                                    // Reads score[0] of the single-survival table, the first entry
                                    // of the stored scores. The message body is fixed apart from
                                    // that number.
                                    Guide.ShowComposeMessage(game1.playerIndex[0], "Kinetic Kube S\r\n\r\nHighscore: " + game1.score.singleSurvivalScores.score[0].ToString() + "\r\nMode: Single - Survival" + "\r\n\r\nDownload Kinetic Kube S from the 'Indie Games' section of the Dashboard and try to beat my score!", null);
                                }
                            }
                            catch
                            {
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
        /// Creates the fonts, vectors, the whole pre-game menu and the shared full-screen
        /// rectangle. Must run before set, because set reaches into preGame.expstore.
        /// </summary>
        public void load(ContentManager content)
        {
            //Draw Stuff
            scoreVector = new Vector2(140, 75);
            // The font is shared by the score, experience and round text and by their outlines.
            scoreFont = content.Load<SpriteFont>("scoreFont");

            // Example: with X 950, the round text starts 330 pixels from the right edge of the
            // 1280-wide screen.
            difficultyVector = new Vector2(950, 75);


            //Rectangles
            preGame = new PreGame();
            // preGame is a struct field, so calling load on it here changes the stored menu in
            // place rather than a copy.
            preGame.load(content);
            // Static and set to the 1280x720 screen. Every page's draw uses it as the destination
            // for its full-screen background.
            fullRect = new Rectangle(0, 0, 1280, 720);
        }

        /// <summary>
        /// Held by value. Callers reach its inner structs through game1.singleSurvival.preGame...,
        /// so changes land on this field and not on a copy.
        /// </summary>
        public PreGame preGame;
        /// <summary>
        /// Enters the mode from the main menu. It copies the saved experience total into the store
        /// text, switches to the pre-game state and opens the store page with the selector on the
        /// first unbought item.
        /// </summary>
        public void set(Game1 game1)
        {
            preGame.expstore.writeExp(game1.score.sKineticHighScores.experiencePoints);

            state = State.preGame;
            preGame.setFromMenu();
        }

        /// <summary>
        /// Which weapon is equipped for single survival. It starts as none and is changed only by
        /// EquipmentStruct.equipOne.
        /// </summary>
        public enum EquipState
        {
            none,
            laser,
            purple,
            green,
        }

        public EquipState equipState = EquipState.none;

        /// <summary>
        /// One frame of the mode. The planet background updates in every state before the
        /// state-specific work runs.
        /// </summary>
        public void update(Game1 game1)
        {
           game1.planet.update();
           switch (state)
            {
                case State.preGame:
                    // Each button check here and below compares the current and previous pad
                    // states, so an action fires once on the press edge and not again while the
                    // button is held.
                    if (game1.pad[0].Buttons.B == ButtonState.Pressed && game1.oldPad[0].Buttons.B == ButtonState.Released)
                    {
                        // B on any pre-game page returns to the main menu and restarts menu music.
                        // In that case preGame.update is skipped for the frame.
                        game1.gameState.generalState = GameState.GeneralState.mainMenu;
                        game1.mainMenu.set();
                        game1.music.playMenu();
                    }
                    else
                    {
                        preGame.update(game1);
                    }
                    break;
                case State.playing:
                    // The game pauses on a new Start press, when the system guide opens, or when
                    // the first pad disconnects. On that frame planes.update is skipped, but the
                    // updates below the if/else still run once.
                    if ((game1.pad[0].Buttons.Start == ButtonState.Pressed && game1.oldPad[0].Buttons.Start == ButtonState.Released) || Guide.IsVisible || !game1.pad[0].IsConnected)
                    {
                        state = State.paused;
                    }
                    else
                    {
                        // A true result from planes.update ends the round. The code then stops the
                        // round's sound, checks and stores high scores, refreshes the store's
                        // experience text and returns to the pre-game menu.
                        if (game1.planes.update(game1) == true)
                        {
                            game1.sounds.stopSurvivalKinetic();

                            stateDecision = game1.score.checkSingleSurvivalHighScores(currentScore, game1);
                            // Refreshes the store text from the experience total after the
                            // high-score check, so the total shown reflects that check.
                            preGame.expstore.writeExp(game1.score.sKineticHighScores.experiencePoints);

                            // All three results send play back to preGame. Only the sound differs:
                            // none, clapping for a table entry, or a cheer for the best score.
                            if (stateDecision == Score.HighScoresCheck.noHighScores)
                            {
                                state = State.preGame;
                            }
                            else
                                if (stateDecision == Score.HighScoresCheck.highScore)
                                {
                                    game1.sounds.score.clapping.playSoundEffectLoud(game1.music);
                                    state = State.preGame;
                                }
                            else
                                    if (stateDecision == Score.HighScoresCheck.bestScore)
                                    {
                                        game1.sounds.score.cheer.playSoundEffectLoud(game1.music);
                                        state = State.preGame;
                                    }


                        }
                    }

                    // These run even on the frame the round ends or pauses, so round, number,
                    // experience, score and round text update one last time.
                    game1.decisionMaker.update(game1);

                    game1.numbers.update();

                    game1.score.writeExp.update(game1.score);

                    // Must follow the gameplay updates so the text shows this frame's score and
                    // round.
                    rewriteScores();

                    rewriteDifficulty(game1);

                    break;
                case State.paused:
                    // Pause handling is delegated to the options screen. Returning to play is
                    // expected to happen there, since nothing in this class sets state back to
                    // playing.
                    game1.options.updatePause(game1);
                    break;
                case State.postgame:
                    break;

            }
        }

        /// <summary>
        /// Draws in layers: the planet first in every state, then the current state's content on
        /// top. In the pre-game state this is the menu page.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, Game1 game1)
        {
            game1.planet.draw(spriteBatch);
            switch (state)
            {
                case State.preGame:
                    preGame.draw(spriteBatch, game1);
                    // The high-score table is drawn over the high-scores page background by the
                    // score object, not by HighScoresStruct.
                    if (preGame.preGameState == PreGameState.highScores)
                    {
                        game1.score.drawSingleSurvivalScores(spriteBatch);
                    }
                    break;
                case State.playing:
                    // Gameplay objects are drawn before the text so the score, experience and
                    // round labels stay on top.
                    game1.pod.draw(spriteBatch);
                    game1.blockers.draw(spriteBatch);
                    game1.bigBomb.draw(spriteBatch);
                    game1.healthGrab.draw(spriteBatch);
                    game1.planes.draw(spriteBatch);

                    // Each label draws its black outline first, then the white text at the exact
                    // position, so the white sits centred inside the outline.
                    drawTextBackground(spriteBatch, scoreVector, scoreString);
                    spriteBatch.DrawString(scoreFont, scoreString, scoreVector, Color.White);

                    drawTextBackground(spriteBatch, game1.score.writeExp.expVector, game1.score.writeExp.expString);
                    spriteBatch.DrawString(scoreFont, game1.score.writeExp.expString, game1.score.writeExp.expVector, Color.White);

                    drawTextBackground(spriteBatch, difficultyVector, difficultyString);
                    spriteBatch.DrawString(scoreFont, difficultyString, difficultyVector, Color.White);

                    game1.numbers.draw(spriteBatch);
                    break;
                case State.paused:

                    // Nothing but the planet is drawn here in the paused state; any pause overlay
                    // must come from elsewhere.
                    break;
                case State.postgame:
                    
                    
                    break;


            }

            
        }

        /// <summary>
        /// Draws eight black copies of the text around the given point to fake an outline. Vector2
        /// is a struct passed by value, so the caller's position is not changed. Traced from (x,
        /// y), the copies land at (x-2,y), (x-1,y-1), (x-1,y+1), (x+2,y), (x+1,y-1), (x+1,y+1),
        /// (x,y+2) and (x,y-2).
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
            // From (x, y+2), subtracting 4 gives the copy directly above at (x, y-2).
            back.Y -= 4;
            spriteBatch.DrawString(scoreFont, text, back, Color.Black);
        }

        
        /// <summary>
        /// The four pre-game pages in the order the pad moves down through them: store, equipment,
        /// high scores, play.
        /// </summary>
        public enum PreGameState
        {
            expStore,
            equipment,
            highScores,
            Play,
        }



        /// <summary>
        /// Equipment page. White boxes cover the weapon slots that are not equipped, so at most one
        /// slot shows uncovered.
        /// </summary>
        public struct EquipmentStruct
        {
            public Texture2D back, whiteBox;
            public Rectangle laserCoverRect, purpleCoverRect, greenCoverRect;
            /// <summary>
            /// True means the slot is hidden behind a white box. load starts with all three
            /// covered, which matches equipState none.
            /// </summary>
            public bool laserCover, purpleCover, greenCover;

            /// <summary>
            /// Loads the page art and fixes the three cover rectangles. These are hand-placed pixel
            /// boxes that sit side by side over the weapon icons in the background.
            /// </summary>
            public void load(ContentManager content)
            {
                whiteBox = content.Load<Texture2D>("whitebox");

                back = content.Load<Texture2D>("SingleSurvival\\equipment\\back");

                laserCoverRect = new Rectangle(500, 268, 78, 71);
                purpleCoverRect = new Rectangle(577, 268, 79, 71);
                greenCoverRect = new Rectangle(654, 265, 75, 73);

                laserCover = true;
                purpleCover = true;
                greenCover = true;
            }

            public void set() { }

            /// <summary>
            /// Equips one weapon and uncovers only its slot. If more than one flag is true, green
            /// wins over purple and purple over laser; if none are true, nothing changes and no
            /// sound plays. ExpStoreStruct.purchase also calls it so a new purchase is equipped at
            /// once.
            /// </summary>
            public void equipOne(Game1 game1, bool green, bool purple, bool laser)
            {
                if (green)
                {
                    game1.sounds.menu.reload.play(game1.music);
                    // Writes through game1.singleSurvival rather than a field of this struct,
                    // because the struct cannot reach its containing class directly.
                    game1.singleSurvival.equipState = EquipState.green;

                    laserCover = true;
                    purpleCover = true;
                    greenCover = false;
                }
                else
                    if (purple)
                    {
                        game1.sounds.menu.reload.play(game1.music);
                        game1.singleSurvival.equipState = EquipState.purple;

                        laserCover = true;
                        purpleCover = false;
                        greenCover = true;
                    }
                else
                        if (laser)
                        {
                            game1.sounds.menu.reload.play(game1.music);
                            game1.singleSurvival.equipState = EquipState.laser;

                            laserCover = false;
                            purpleCover = true;
                            greenCover = true;
                        }
            }

            /// <summary>
            /// Button mapping on this page: A equips green, X purple and Y laser. Each works only
            /// once that item's bought flag in the store is set, and the first matching press wins
            /// in that order.
            /// </summary>
            public void update(Game1 game1)
            {
                if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
                {
                    if (game1.singleSurvival.preGame.expstore.greenBought)
                    {
                        equipOne(game1, true, false, false);
                    }
                }
                else
                    if (game1.pad[0].Buttons.X == ButtonState.Pressed && game1.oldPad[0].Buttons.X == ButtonState.Released)
                    {
                        if (game1.singleSurvival.preGame.expstore.purpleBought)
                        {
                            equipOne(game1, false, true, false);
                        }
                    }
                else
                        if (game1.pad[0].Buttons.Y == ButtonState.Pressed && game1.oldPad[0].Buttons.Y == ButtonState.Released)
                        {
                            if (game1.singleSurvival.preGame.expstore.laserBought)
                            {
                                equipOne(game1, false, false, true);
                            }

                        }
            }

            /// <summary>
            /// The back image fills the screen and the covers are drawn over it in a fixed order;
            /// the covers do not overlap.
            /// </summary>
            public void draw(SpriteBatch spriteBatch)
            {
                spriteBatch.Draw(back, fullRect, Color.White);

                if (laserCover)
                {
                    spriteBatch.Draw(whiteBox, laserCoverRect, Color.White);
                }

                if (purpleCover)
                {
                    spriteBatch.Draw(whiteBox, purpleCoverRect, Color.White);
                }

                if (greenCover)
                {
                    spriteBatch.Draw(whiteBox, greenCoverRect, Color.White);
                }
            }
        }

        /// <summary>
        /// Experience store page. A selector moves between three item rows, and the row is
        /// identified only by comparing selectorRect.Y with laserShieldY, purplePulseY and
        /// greenPulseY. The cost text is rebuilt whenever the selector moves, and purchase spends
        /// that cost.
        /// </summary>
        public struct ExpStoreStruct
        {
            public SpriteFont font;
            /// <summary>
            /// costInt is the price of the row under the selector, or 0 when that row is bought.
            /// purchase relies on moveVectors having set it.
            /// </summary>
            public int experienceInt, costInt;
            public string experienceString, costString;
            /// <summary>
            /// Offsets from the selector's top-left corner to the experience and cost text, so both
            /// labels move with the selector.
            /// </summary>
            public Vector2 experienceVectorOffset, costVectorOffset;
            public Vector2 experienceVector, costVector;
            /// <summary>
            /// Prices of the laser, purple and green items, in that order.
            /// </summary>
            public int costOne, costTwo, costThree;

            public Texture2D back, selector, bought;
            public Rectangle laserBoughtRect, purpleBoughtRect, greenBoughtRect, selectorRect;
            /// <summary>
            /// False once every item is bought. draw then hides the selector and both labels.
            /// </summary>
            public bool selectorAlive;
            /// <summary>
            /// The selector's Y for each row. Any other Y value counts as no row.
            /// </summary>
            public int laserShieldY, purplePulseY, greenPulseY;

            public bool laserBought, purpleBought, greenBought;

            /// <summary>
            /// Must run after selectorRect is set, since the text position is derived from it.
            /// Example: with the selector at (436, 85), the experience text sits at (956, 123).
            /// </summary>
            public void loadExperience()
            {
                experienceInt = 0;
                experienceString = "Exp: 0";

                experienceVectorOffset = new Vector2(520, 38);
                experienceVector = new Vector2(selectorRect.X, selectorRect.Y);
                experienceVector += experienceVectorOffset;
            }

            /// <summary>
            /// Like loadExperience, this depends on selectorRect. With the selector at (436, 85),
            /// the cost text sits at (956, 199). The cost starts at 0 until moveVectors picks the
            /// row's price.
            /// </summary>
            public void loadCost()
            {
                costOne = 250;
                costTwo = 350;
                costThree = 400;
                costInt = 0;
                costString = "Cost: " + costInt.ToString();

                costVectorOffset = new Vector2(520, 114);
                costVector = new Vector2(selectorRect.X, selectorRect.Y);
                costVector += costVectorOffset;
            }

            /// <summary>
            /// Loads art and places the selector on the laser row with nothing bought.
            /// loadExperience and loadCost come last because they read selectorRect, which is set
            /// here.
            /// </summary>
            public void load(ContentManager content)
            {
                font = content.Load<SpriteFont>("SurvivalFont");

                laserShieldY = 85;
                purplePulseY = 249;
                greenPulseY = 418;


                back = content.Load<Texture2D>("SingleSurvival\\expStore\\back");
                selector = content.Load<Texture2D>("SingleSurvival\\expStore\\selector");
                // The selector rectangle takes its size from the texture, so it needs the texture
                // loaded on the line before.
                selectorRect = new Rectangle(436, laserShieldY, selector.Width, selector.Height);

                bought = content.Load<Texture2D>("SingleSurvival\\expStore\\bought");
                // The three "bought" stamps share one texture and X, and are stacked to match the
                // three rows.
                laserBoughtRect = new Rectangle(586, 98, bought.Width, bought.Height);
                purpleBoughtRect = new Rectangle(586, 264, bought.Width, bought.Height);
                greenBoughtRect = new Rectangle(586, 433, bought.Width, bought.Height);

                selectorAlive = true;


                laserBought = false;
                purpleBought = false;
                greenBought = false;


                loadExperience();
                loadCost();
            }

           
            /// <summary>
            /// Copies the saved experience total into the store. writeExp sets experienceInt too,
            /// so the first assignment has no extra effect.
            /// </summary>
            public void figureThingsOut(Game1 game1)
            {
                experienceInt = game1.score.sKineticHighScores.experiencePoints;

                writeExp(game1.score.sKineticHighScores.experiencePoints);

            }

            /// <summary>
            /// Restores bought flags from saved data and steps the selector down once per owned
            /// item. Example, starting on the laser row with only laser owned: laserBought is set,
            /// then moveSelectorDown finds purple unbought and moves to Y 249. If all three are
            /// owned, the last step hides the selector.
            /// </summary>
            public void setFromLoading(Game1 game1)
            {
                if (game1.score.singleSurvivalScores.laserBought)
                {
                    laserBought = true;
                    moveSelectorDown();
                }
                if (game1.score.singleSurvivalScores.purpleBought)
                {
                    purpleBought = true;
                    moveSelectorDown();
                }
                if (game1.score.singleSurvivalScores.greenBought)
                {
                    greenBought = true;
                    moveSelectorDown();
                }
            }

            /// <summary>
            /// Stores the given experience total and rebuilds its label. Callers pass the saved
            /// total from the score object so the label matches what purchase compares against.
            /// </summary>
            public void writeExp(int realExp)
            {
                experienceInt = realExp;
                experienceString = "Exp: " + experienceInt.ToString();
            }

            public void writeCost()
            {
                costString = "Cost: " + costInt.ToString();
            }

            /// <summary>
            /// Re-anchors both labels to the selector and sets costInt for the current row: the
            /// row's price if unbought, otherwise 0. A Y matching no row also gives 0.
            /// </summary>
            public void moveVectors()
            {
                experienceVector.X = selectorRect.X;
                experienceVector.Y = selectorRect.Y;
                experienceVector += experienceVectorOffset;

                costVector.X = selectorRect.X;
                costVector.Y = selectorRect.Y;
                costVector += costVectorOffset;

                if (selectorRect.Y == laserShieldY)
                {
                    if (!laserBought)
                    {
                        costInt = costOne;
                        writeCost();
                    }
                    else
                    {
                        costInt = 0;
                        writeCost();
                    }
                }
                else
                    if (selectorRect.Y == purplePulseY)
                    {
                        if (!purpleBought)
                        {
                            costInt = costTwo;
                            writeCost();
                        }
                        else
                        {
                            costInt = 0;
                            writeCost();
                        }
                    }
                else
                        if (selectorRect.Y == greenPulseY)
                        {
                            if (!greenBought)
                            {
                                costInt = costThree;
                                writeCost();
                            }
                            else
                            {
                                costInt = 0;
                                writeCost();
                            }
                        }
                else
                        {
                            costInt = 0;
                            writeCost();
                        }
            }

            /// <summary>
            /// Puts the selector on the first unbought row, in the order laser, purple, green. If
            /// all are bought, Y is left unchanged. It does not change selectorAlive, so a hidden
            /// selector stays hidden.
            /// </summary>
            public void set()
            {
                if (!laserBought)
                {
                    selectorRect.Y = laserShieldY;
                }
                else
                    if (!purpleBought)
                    {
                        selectorRect.Y = purplePulseY;
                    }
                else
                        if (!greenBought)
                        {
                            selectorRect.Y = greenPulseY;
                        }

                moveVectors();
            }

            /// <summary>
            /// Buys the item under the selector when it is unbought and the saved experience total
            /// is at least costInt. Example: with 400 experience on the laser row, the cost is 250,
            /// so 150 remains and the selector moves on. With 300 experience on the purple row, the
            /// cost is 350 and nothing happens.
            /// </summary>
            public void purchase(Game1 game1)
            {
                if (selectorRect.Y == laserShieldY)
                {
                    if (!laserBought)
                    {
                        if (game1.score.sKineticHighScores.experiencePoints >= costInt)
                        {
                            game1.sounds.ralbevik.radio.play(game1.music);

                            // The purchase also equips the item at once, both here and for each of
                            // the four multiplayer survival player slots.
                            game1.singleSurvival.preGame.equipment.equipOne(game1, false, false, true);
                            for (int i = 0; i < 4; i++)
                            {
                                game1.multiSurvival.preGame.equipment.equipOne(game1, false, false, true, i);
                            }

                            laserBought = true;
                            // The bought flag is mirrored into the multiplayer store, so an item
                            // bought in either mode shows as owned in the other.
                            game1.multiSurvival.preGame.expstore.laserBought = true;

                            // Experience is deducted from the saved total, not from experienceInt,
                            // and the label is rebuilt from that total.
                            game1.score.sKineticHighScores.experiencePoints -= costInt;
                            costInt = 0;
                            
                            writeExp(game1.score.sKineticHighScores.experiencePoints);

                            // Moving the selector also calls moveVectors, which shows the next
                            // row's price or hides the selector when all three are owned.
                            moveSelectorDown();

                            game1.score.singleSurvivalScores.laserBought = true;

                            // Both flags ask the storage manager to save, so the purchase and the
                            // new experience total are kept.
                            game1.score.storageManager.waitinToSaveSingleSurvival = true;
                            game1.score.storageManager.waitingToSave = true;
                        }
                    }
                }
                else
                    if (selectorRect.Y == purplePulseY)
                    {
                        if (!purpleBought)
                        {
                            if (game1.score.sKineticHighScores.experiencePoints >= costInt)
                            {
                                game1.sounds.ralbevik.radio.play(game1.music);

                                game1.singleSurvival.preGame.equipment.equipOne(game1, false, true, false);
                                for (int i = 0; i < 4; i++)
                                {
                                    game1.multiSurvival.preGame.equipment.equipOne(game1, false, true, false, i);
                                }

                                purpleBought = true;
                                game1.multiSurvival.preGame.expstore.purpleBought = true;

                                game1.score.sKineticHighScores.experiencePoints -= costInt;
                                costInt = 0;
                                
                                writeExp(game1.score.sKineticHighScores.experiencePoints);

                                moveSelectorDown();

                                
                                
                                game1.score.singleSurvivalScores.purpleBought = true;
                                game1.score.storageManager.waitinToSaveSingleSurvival = true;
                                game1.score.storageManager.waitingToSave = true;
                                
                            }
                        }
                    }
                else
                        if (selectorRect.Y == greenPulseY)
                        {
                            if (!greenBought)
                            {
                                if (game1.score.sKineticHighScores.experiencePoints >= costInt)
                                {
                                    game1.sounds.ralbevik.radio.play(game1.music);

                                    game1.singleSurvival.preGame.equipment.equipOne(game1, true, false, false);
                                    for (int i = 0; i < 4; i++)
                                    {
                                        game1.multiSurvival.preGame.equipment.equipOne(game1, true, false, false, i);
                                    }

                                    greenBought = true;
                                    game1.multiSurvival.preGame.expstore.greenBought = true;

                                    game1.score.sKineticHighScores.experiencePoints -= costInt;
                                    costInt = 0;
                                    
                                    writeExp(game1.score.sKineticHighScores.experiencePoints);

                                    moveSelectorDown();

                                    
                                    game1.score.singleSurvivalScores.greenBought = true;

                                    game1.score.storageManager.waitinToSaveSingleSurvival = true;
                                    game1.score.storageManager.waitingToSave = true;
                                    
                                }
                            }
                        }
            }

            /// <summary>
            /// Steps the selector to the next unbought row, cycling laser, purple, green and back
            /// to laser. If every row is bought, selectorAlive becomes false. Example: on purple
            /// with green bought and laser not, the selector jumps to laser. A Y matching no row is
            /// left alone, and moveVectors still runs.
            /// </summary>
            public void moveSelectorDown()
            {
                if (selectorRect.Y == laserShieldY)
                {
                    if (!purpleBought)
                    {
                        selectorRect.Y = purplePulseY;
                    }
                    else
                        if (!greenBought)
                        {
                            selectorRect.Y = greenPulseY;
                        }
                    else
                            if (!laserBought)
                            {
                                selectorRect.Y = laserShieldY;
                            }
                    else
                            {
                                selectorAlive = false;
                            }
                }
                else
                    if (selectorRect.Y == purplePulseY)
                    {
                        if (!greenBought)
                        {
                            selectorRect.Y = greenPulseY;
                        }
                        else
                            if (!laserBought)
                            {
                                selectorRect.Y = laserShieldY;
                            }
                        else
                                if (!purpleBought)
                                {
                                    selectorRect.Y = purplePulseY;
                                }
                        else
                                {
                                    selectorAlive = false;
                                }
                    }
                else
                        if (selectorRect.Y == greenPulseY)
                        {
                            if (!laserBought)
                            {
                                selectorRect.Y = laserShieldY;
                            }
                            else
                                if (!purpleBought)
                                {
                                    selectorRect.Y = purplePulseY;
                                }
                            else
                                    if (!greenBought)
                                    {
                                        selectorRect.Y = greenPulseY;
                                    }
                            else
                                    {
                                        selectorAlive = false;
                                    }
                        }

                moveVectors();
            }

            /// <summary>
            /// Mirror of moveSelectorDown, cycling laser, green, purple and back to laser, and
            /// skipping bought rows. It hides the selector when all are bought. Example: on laser
            /// with green bought, it goes to purple.
            /// </summary>
            public void moveSelectorUp()
            {
                if (selectorRect.Y == laserShieldY)
                {
                    if (!greenBought)
                    {
                        selectorRect.Y = greenPulseY;
                    }
                    else
                        if (!purpleBought)
                        {
                            selectorRect.Y = purplePulseY;
                        }
                    else
                            if (!laserBought)
                            {
                                selectorRect.Y = laserShieldY;
                            }
                    else
                            {
                                selectorAlive = false;
                            }
                }
                else
                    if (selectorRect.Y == purplePulseY)
                    {
                        if (!laserBought)
                        {
                            selectorRect.Y = laserShieldY;
                        }
                        else
                            if (!greenBought)
                            {
                                selectorRect.Y = greenPulseY;
                            }
                        else
                                if (!purpleBought)
                                {
                                    selectorRect.Y = purplePulseY;
                                }
                        else
                                {
                                    selectorAlive = false;
                                }
                    }
                else
                        if (selectorRect.Y == greenPulseY)
                        {
                            if (!purpleBought)
                            {
                                selectorRect.Y = purplePulseY;
                            }
                            else
                                if (!laserBought)
                                {
                                    selectorRect.Y = laserShieldY;
                                }
                            else
                                    if (!greenBought)
                                    {
                                        selectorRect.Y = greenPulseY;
                                    }
                            else
                                    {
                                        selectorAlive = false;
                                    }
                        }

                moveVectors();
            }

            /// <summary>
            /// Draws the background, a bought stamp over each owned row, then the selector and its
            /// two labels only while selectorAlive is true.
            /// </summary>
            public void draw(SpriteBatch spriteBatch)
            {
                spriteBatch.Draw(back, fullRect, Color.White);

                if (laserBought)
                {
                    spriteBatch.Draw(bought, laserBoughtRect, Color.White);
                }
                if (purpleBought)
                {
                    spriteBatch.Draw(bought, purpleBoughtRect, Color.White);
                }
                if (greenBought)
                {
                    spriteBatch.Draw(bought, greenBoughtRect, Color.White);
                }

                if (selectorAlive)
                {
                    spriteBatch.Draw(selector, selectorRect, Color.White);
                    spriteBatch.DrawString(font, experienceString, experienceVector, Color.Black);
                    spriteBatch.DrawString(font, costString, costVector, Color.Black);
                }
            }


        }

        /// <summary>
        /// High-scores page. The table itself is drawn by SingleSurvival.draw; this struct draws
        /// only the page art and handles the send button.
        /// </summary>
        public struct HighScoresStruct
        {
            public Texture2D back;

            public void load(ContentManager content)
            {
                back = content.Load<Texture2D>("SingleSurvival\\highscores\\back");
            }

            /// <summary>
            /// Y sends the best score through the guide's message composer. See sendHighScore.
            /// </summary>
            public void update(Game1 game1)
            {
                if (game1.pad[0].Buttons.Y == ButtonState.Pressed && game1.oldPad[0].Buttons.Y == ButtonState.Released)
                {
                    game1.singleSurvival.sendHighScore(game1);
                }
            }

            public void draw(SpriteBatch spriteBatch)
            {
                spriteBatch.Draw(back, fullRect, Color.White);
            }
        }

        /// <summary>
        /// Play page. A starts a round, and X opens the survival tutorials.
        /// </summary>
        public struct PlayStruct
        {
            public Texture2D back;

            public void load(ContentManager content)
            {
                back = content.Load<Texture2D>("SingleSurvival\\play\\back");
            }

            /// <summary>
            /// On A, every gameplay object is reset for a single-player round before the state
            /// switches to playing. Then the score and round text are rebuilt from zero, so the
            /// first playing frame shows fresh values.
            /// </summary>
            public void update(Game1 game1)
            {
                if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
                {
                    game1.bigBomb.set();
                    game1.blockers.set();
                    game1.healthGrab.set();
                    game1.decisionMaker.setSingle();
                    game1.pod.setSingle();
                    game1.numbers.set();
                    game1.planes.setSingle();

                    game1.singleSurvival.state = State.playing;

                    game1.music.playAction();
                    game1.kube.set(game1);
                    game1.singleSurvival.currentScore = 0;
                    game1.singleSurvival.rewriteScores();
                    // Resetting oldDifficulty makes the next call rebuild the round text, unless
                    // the round number is itself 0.
                    game1.singleSurvival.oldDifficulty = 0;
                    game1.singleSurvival.rewriteDifficulty(game1);
                }
                else
                    if (game1.pad[0].Buttons.X == ButtonState.Pressed && game1.oldPad[0].Buttons.X == ButtonState.Released)
                    {
                        // X leaves this mode for the tutorial screen, opening its menu on the
                        // survival section. The tutorial player is told whether sound is on.
                        game1.theTheater.setTutorials(game1.music.soundOn);
                        game1.gameState.generalState = GameState.GeneralState.tutorial;
                        game1.tutorials.state = Tutorials.State.Menu;
                        game1.tutorials.majorState = Tutorials.MajorState.Survival;
                    }
            }

            public void draw(SpriteBatch spriteBatch)
            {
                spriteBatch.Draw(back, fullRect, Color.White);
            }
        }

        /// <summary>
        /// The pre-game menu: holds one struct per page and the current page. Being a struct, it is
        /// changed in place only through SingleSurvival's preGame field.
        /// </summary>
        public struct PreGame
        {
            public Texture2D background;
            public PreGameState preGameState;
            public ExpStoreStruct expstore;
            public EquipmentStruct equipment;
            public HighScoresStruct highScores;
            public PlayStruct play;



            

            /// <summary>
            /// Each page struct is created and then loaded in place. The store's load also resets
            /// every bought flag and places the selector on the laser row.
            /// </summary>
            public void load(ContentManager content)
            {
                play = new PlayStruct();
                play.load(content);

                highScores = new HighScoresStruct();
                highScores.load(content);

                expstore = new ExpStoreStruct();
                expstore.load(content);

                equipment = new EquipmentStruct();
                equipment.load(content);

                background = content.Load<Texture2D>("SingleSurvival\\backGround");
            }

            /// <summary>
            /// Opens on the store page and moves the selector to the first unbought item.
            /// </summary>
            public void setFromMenu()
            {
                preGameState = PreGameState.expStore;
                expstore.set();
            }

            /// <summary>
            /// Up and down, by d-pad press or the game1 holding helpers for player 0, move between
            /// pages in the PreGameState order. Any other input goes to the current page. Only one
            /// action happens per frame, because each check is in an else chain.
            /// </summary>
            public void update(Game1 game1)
            {
                switch (preGameState)
                {
                    // The store has no "up" page, and here the holding-right helpers move the
                    // selector between rows instead of changing page.
                    case (PreGameState.expStore):
                        if (game1.holdingLefttoDown(0) || (game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released))
                        {
                            game1.sounds.menu.scroll.play(game1.music);
                            preGameState = PreGameState.equipment;
                        }
                        else
                            if (game1.holdingRightToDown(0))
                            {
                                game1.sounds.menu.scroll.play(game1.music);
                                expstore.moveSelectorDown();
                            }
                            else
                                if (game1.holdingRightToUp(0))
                                {
                                    game1.sounds.menu.scroll.play(game1.music);
                                    expstore.moveSelectorUp();
                                }
                                else
                                    if (game1.pad[0].Buttons.X == ButtonState.Pressed && game1.oldPad[0].Buttons.X == ButtonState.Released)
                                    {
                                        // The reload sound plays on every X press, even when
                                        // purchase then does nothing because the item is owned or
                                        // unaffordable.
                                        game1.sounds.menu.reload.play(game1.music);

                                        expstore.purchase(game1);
                                    }
                        break;
                    case (PreGameState.equipment):
                        if (game1.holdingLefttoDown(0) || (game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released))
                        {
                            game1.sounds.menu.scroll.play(game1.music);
                            preGameState = PreGameState.highScores;
                        }
                        else
                            if (game1.holdingLefttoUp(0) || (game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released))
                            {
                                game1.sounds.menu.scroll.play(game1.music);
                                preGameState = PreGameState.expStore;
                                // Coming back to the store re-runs set, so the selector moves to
                                // the first unbought item and the cost text is refreshed.
                                expstore.set();
                            }
                            else
                            {
                                equipment.update(game1);
                            }
                        break;
                    case (PreGameState.highScores):
                        if (game1.holdingLefttoDown(0) || (game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released))
                        {
                            game1.sounds.menu.scroll.play(game1.music);
                            preGameState = PreGameState.Play;
                        }
                        else
                            if (game1.holdingLefttoUp(0) || (game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released))
                            {
                                game1.sounds.menu.scroll.play(game1.music);
                                preGameState = PreGameState.equipment;
                            }
                            else
                            {
                                highScores.update(game1);
                            }
                        break;
                    // Play is the last page, so only "up" moves away; down input falls through to
                    // play.update.
                    case (PreGameState.Play):
                        if (game1.holdingLefttoUp(0) || (game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released))
                        {
                            game1.sounds.menu.scroll.play(game1.music);
                            preGameState = PreGameState.highScores;
                        }
                        else
                        {
                            play.update(game1);
                        }
                        break;

                }
            }

            /// <summary>
            /// Draws the shared menu background and then the current page's art on top.
            /// SingleSurvival.draw may add the score table after this.
            /// </summary>
            public void draw(SpriteBatch spriteBatch, Game1 game1)
            {
                spriteBatch.Draw(background, fullRect, Color.White);

                switch (preGameState)
                {
                    case (PreGameState.expStore):
                        expstore.draw(spriteBatch);
                        break;
                    case (PreGameState.equipment):
                        equipment.draw(spriteBatch);
                        break;
                    case (PreGameState.highScores):
                        highScores.draw(spriteBatch);
                        break;
                    case (PreGameState.Play):
                        play.draw(spriteBatch);
                        break;

                }
            }
        }


        

        
    }
}
