/*
 * Keeps three ranked high-score tables (kinetic, jump and single survival), along with the
 * player's name and the text drawn for each table. load runs once: it loads the font, lays out one
 * row of rank, name and score positions per entry, and fills each table with placeholder entries.
 * After a round, a check method inserts the score into its descending table and refreshes the
 * display strings through its rewrite method. It then raises save flags on the shared
 * storageManager and may open the system keyboard; the matching callback writes the typed name
 * into slot nameToChange. The draw methods render the display strings.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace Kinetic_Kube_S_Xbox
{
    /// <summary>
    /// All score state is held in public fields, so other code reads and edits the tables directly;
    /// the struct-typed fields must be changed through these fields, not through copies.
    /// </summary>
    public class Score
    {
        //Number of high scores
        public int numHighScores = 8;

        //What the high score checks return
        public static class HighScoresCheck
        {
            /// <summary>
            /// Return codes of the three check methods: 0 when the score made no entry, 1 when it
            /// entered below the top slot, 2 when it took slot 0.
            /// </summary>
            public const int noHighScores = 0;
            public const int highScore = 1;
            public const int bestScore = 2;
        }

        //For writing experience
        public WriteExp writeExp;

        //Player's name
        public string playersName = "Nova";

        /// <summary>
        /// Created in load and shared by every table; the code here only raises its waiting flags
        /// and never saves directly.
        /// </summary>
        public StorageManager storageManager;
        /// <summary>
        /// Loaded in load and needed by all three layouts to measure widths, so it must exist
        /// before loadJumpHighScores or loadSingleSurvivalHighScores runs.
        /// </summary>
        public SpriteFont font;
        /// <summary>
        /// Measured size of a single "A" in the font; its Y is the row height that each layout
        /// multiplies by 1.2.
        /// </summary>
        public Vector2 fontVector;

        //For check if have changed name
        public bool playerHasChangedTheirName = false;

        //For writing high scores
        public WriteScores sKineticWriteScores;

        //For background
        public PreGameBackground preGameBackground;

        //Stores high scores
        public HighScores sKineticHighScores;

        //For single survival scores
        public int numSurvivalHighScores;
        /// <summary>
        /// Single-survival table data; its display copy below is refreshed only through
        /// rewriteSingleSurvival.
        /// </summary>
        public SingleSurvivalScore singleSurvivalScores;
        public WriteScores singleSurvivalWriteScores;

        //For jump mode scores
        public int numJumpHighScores;
        /// <summary>
        /// Jump table data; its display copy below is refreshed only through rewriteJump.
        /// </summary>
        public JumpHighScore jumpHighScores;
        public WriteScores jumpWriteScores;

        /// <summary>
        /// Results of the latest check. bestBeaten means the score took slot 0 and scoreBeaten
        /// means it took a lower slot. Each check resets both first, so at most one is true
        /// afterwards.
        /// </summary>
        bool bestBeaten;
        bool scoreBeaten;
        /// <summary>
        /// Slot of the latest insertion, shared by all three tables. The keyboard callbacks and
        /// catch paths write the entered name at this index, so it must still point at that slot
        /// when a callback runs.
        /// </summary>
        public int nameToChange;

        /// <summary>
        /// Builds the eight-entry single-survival table with zero scores, a placeholder name,
        /// cleared flags and its display layout. It reads font and fontVector, so load calls it
        /// only after the font is loaded; on a null font the MeasureString calls throw.
        /// </summary>
        public void loadSingleSurvivalHighScores(ContentManager content)
        {
            numSurvivalHighScores = 8;

            // A fresh struct replaces the earlier one, so calling this again discards recorded
            // scores and flags.
            singleSurvivalScores = new SingleSurvivalScore();
            singleSurvivalScores.laserBought = false;
            singleSurvivalScores.greenBought = false;
            singleSurvivalScores.purpleBought = false;
            // score and name are parallel arrays of equal length, as are oldScore and oldName; the
            // check method copies each entry into the old arrays before it may shift it.
            singleSurvivalScores.score = new int[numSurvivalHighScores];
            singleSurvivalScores.oldScore = new int[numSurvivalHighScores];
            singleSurvivalScores.name = new string[numSurvivalHighScores];
            singleSurvivalScores.oldName = new string[numSurvivalHighScores];

            for (int i = 0; i < numSurvivalHighScores; i++)
            {
                singleSurvivalScores.score[i] = 0;
                singleSurvivalScores.oldScore[i] = 0;
                singleSurvivalScores.name[i] = "Nova Games";
                singleSurvivalScores.oldName[i] = "Nova Games";
            }

            // The display arrays share the table's length, so rewriteSingleSurvival and
            // drawSingleSurvivalScores can index both with one counter.
            singleSurvivalWriteScores.numScores = numSurvivalHighScores;
            singleSurvivalWriteScores.numberPosition = new Vector2[singleSurvivalWriteScores.numScores];
            singleSurvivalWriteScores.namePosition = new Vector2[singleSurvivalWriteScores.numScores];
            singleSurvivalWriteScores.scorePosition = new Vector2[singleSurvivalWriteScores.numScores];
            singleSurvivalWriteScores.number = new string[singleSurvivalWriteScores.numScores];
            singleSurvivalWriteScores.name = new string[singleSurvivalWriteScores.numScores];
            singleSurvivalWriteScores.score = new string[singleSurvivalWriteScores.numScores];

            for (int i = 0; i < singleSurvivalWriteScores.numScores; i++)
            {
                // Rows start at y 189 and step by 1.2 times the height of "A"; with an "A" 30
                // pixels tall, row 2 lands at 189 + 2 * 36 = 261.
                singleSurvivalWriteScores.numberPosition[i] = new Vector2(540, 189 + i * (1.2f * fontVector.Y));
                // The name column starts after the width of a rank prefix like "3. ". The score
                // column starts after the width of a fixed sample text with trailing spaces, so
                // the columns line up across rows.
                singleSurvivalWriteScores.namePosition[i] = new Vector2(singleSurvivalWriteScores.numberPosition[i].X + font.MeasureString("3. ").X, 189 + (i * 1.2f) * fontVector.Y);
                singleSurvivalWriteScores.scorePosition[i] = new Vector2(singleSurvivalWriteScores.namePosition[i].X + font.MeasureString("Longest Name   ").X, 189 + (i * 1.2f) * fontVector.Y);

                // Placeholder text shown until rewriteSingleSurvival copies the table in; the rank
                // text is 1-based, so slot 0 reads "1. ".
                singleSurvivalWriteScores.name[i] = "Loading";
                singleSurvivalWriteScores.number[i] = (i + 1).ToString() + ". ";
                singleSurvivalWriteScores.score[i] = "0000000";
            }
        }

        /// <summary>
        /// Builds the jump table the same way as the survival table but with five entries and eight
        /// cleared flags. Its layout sits at x 671, y 229, and a shorter sample text (one trailing
        /// space) places the score column closer to the names. It also needs the font loaded first.
        /// </summary>
        public void loadJumpHighScores(ContentManager content)
        {
            numJumpHighScores = 5;

            jumpHighScores = new JumpHighScore();
            jumpHighScores.achievementOne = false;
            jumpHighScores.achievementTwo = false;
            jumpHighScores.achievementThree = false;
            jumpHighScores.achievementFour = false;
            jumpHighScores.achievementFive = false;
            jumpHighScores.slowOne = false;
            jumpHighScores.slowTwo = false;
            jumpHighScores.slowThree = false;
            jumpHighScores.score = new int[numJumpHighScores];
            jumpHighScores.oldScore = new int[numJumpHighScores];
            jumpHighScores.name = new string[numJumpHighScores];
            jumpHighScores.oldName = new string[numJumpHighScores];

            for (int i = 0; i < numJumpHighScores; i++)
            {
                jumpHighScores.score[i] = 0;
                jumpHighScores.oldScore[i] = 0;
                jumpHighScores.name[i] = "Nova Games";
                jumpHighScores.oldName[i] = "Nova Games";
            }

            jumpWriteScores.numScores = numJumpHighScores;
            jumpWriteScores.numberPosition = new Vector2[jumpWriteScores.numScores];
            jumpWriteScores.namePosition = new Vector2[jumpWriteScores.numScores];
            jumpWriteScores.scorePosition = new Vector2[jumpWriteScores.numScores];
            jumpWriteScores.number = new string[jumpWriteScores.numScores];
            jumpWriteScores.name = new string[jumpWriteScores.numScores];
            jumpWriteScores.score = new string[jumpWriteScores.numScores];

            for (int i = 0; i < jumpWriteScores.numScores; i++)
            {
                // Row i sits at y 229 + i * 1.2 * height of "A"; with a 30-pixel "A", row 4 is at
                // 229 + 144 = 373.
                jumpWriteScores.numberPosition[i] = new Vector2(671, 229 + i * (1.2f * fontVector.Y));
                jumpWriteScores.namePosition[i] = new Vector2(jumpWriteScores.numberPosition[i].X + font.MeasureString("3. ").X, 229 + (i * 1.2f) * fontVector.Y);
                jumpWriteScores.scorePosition[i] = new Vector2(jumpWriteScores.namePosition[i].X + font.MeasureString("Longest Name ").X, 229 + (i * 1.2f) * fontVector.Y);

                jumpWriteScores.name[i] = "Loading";
                jumpWriteScores.number[i] = (i + 1).ToString() + ". ";
                jumpWriteScores.score[i] = "0000000";
            }
        }

        /// <summary>
        /// Setup entry point: loads the background, storage manager and font, lays out and fills
        /// the kinetic table, then builds the jump and survival tables, whose layouts need the font
        /// measured here.
        /// </summary>
        public void load(ContentManager content)
        {
            preGameBackground = new PreGameBackground();
            preGameBackground.load(content);

            storageManager = new StorageManager();
            storageManager.loadContent(content);

            font = content.Load<SpriteFont>("writeFont");
            // This line height feeds all three layouts, so it must be measured before any layout
            // loop.
            fontVector = font.MeasureString("A");

            //Initializes your aswell as each new score
            sKineticWriteScores.numScores = numHighScores;
            sKineticWriteScores.numberPosition = new Vector2[sKineticWriteScores.numScores];
            sKineticWriteScores.namePosition = new Vector2[sKineticWriteScores.numScores];
            sKineticWriteScores.scorePosition = new Vector2[sKineticWriteScores.numScores];
            sKineticWriteScores.number = new string[sKineticWriteScores.numScores];
            sKineticWriteScores.name = new string[sKineticWriteScores.numScores];
            sKineticWriteScores.score = new string[sKineticWriteScores.numScores];

            sKineticHighScores.skExperience = new SingleKineticExperience();
            sKineticHighScores.skExperience.load(content);
            sKineticHighScores.enemiesBeaten = 0;
            sKineticHighScores.experiencePoints = 0;
            sKineticHighScores.shipsRevived = 0;

            for (int i = 0; i < sKineticWriteScores.numScores; i++)
            {
                // Kinetic rows start at x 578, y 125 with the same 1.2-line step; with a 30-pixel
                // "A", the last row (i = 7) sits at 125 + 252 = 377.
                sKineticWriteScores.numberPosition[i] = new Vector2(578, 125 + i * (1.2f * fontVector.Y));
                sKineticWriteScores.namePosition[i] = new Vector2(sKineticWriteScores.numberPosition[i].X + font.MeasureString("3. ").X, 125 + (i * 1.2f) * fontVector.Y);
                sKineticWriteScores.scorePosition[i] = new Vector2(sKineticWriteScores.namePosition[i].X + font.MeasureString("Longest Name   ").X, 125 + (i * 1.2f) * fontVector.Y);

                sKineticWriteScores.name[i] = "Loading";
                sKineticWriteScores.number[i] = (i + 1).ToString() + ". ";
                sKineticWriteScores.score[i] = "0000000";
            }

            // A new struct leaves every counter at zero and every flag false; the four arrays are
            // then sized by numHighScores.
            sKineticHighScores = new HighScores();
            sKineticHighScores.name = new string[numHighScores];
            sKineticHighScores.score = new int[numHighScores];
            sKineticHighScores.oldScore = new int[numHighScores];
            sKineticHighScores.oldName = new string[numHighScores];

            for (int i = 0; i < numHighScores; i++)
            {
                // The first four slots get one placeholder name and the rest another. Every score
                // starts at 0, so the first positive score takes slot 0.
                if (i < 4)
                {
                    sKineticHighScores.name[i] = "Nova Games";
                    sKineticHighScores.score[i] = 0;
                }
                else
                {
                    sKineticHighScores.name[i] = "The Virtuoso";
                    sKineticHighScores.score[i] = 0;
                }

                // The old arrays start equal to the live ones, so they hold no nulls before the
                // first check.
                sKineticHighScores.oldName[i] = sKineticHighScores.name[i];
                sKineticHighScores.oldScore[i] = sKineticHighScores.score[i];
            }

            // Both calls measure text with font and use fontVector, which is why they come after
            // the font is loaded above.
            loadJumpHighScores(content);

            loadSingleSurvivalHighScores(content);

            // WriteExp is a struct, so load runs on this field itself; the text starts as zero
            // experience.
            writeExp = new WriteExp();
            writeExp.load(content);
        }

        /// <summary>
        /// Despite reading like a query, this changes state. The first call sets
        /// playerHasChangedTheirName and returns false, and every later call returns true. The
        /// checks use it so the first qualifying score of this instance always opens the keyboard;
        /// later ones open it only when playersName is null.
        /// </summary>
        public bool hasPlayerChangedTheirName()
        {
            if (playerHasChangedTheirName == true)
            {
                return true;
            }
            else
            {
                playerHasChangedTheirName = true;
                return false;
            }
        }

        /// <summary>
        /// Inserts currentScore into the descending kinetic table, shifts the lower entries down
        /// one place, drops the last one and returns a HighScoresCheck code. Example with [50, 40,
        /// 30, ...] and 45: slot 0 is not beaten; slot 1 takes 45 with playersName and sets
        /// scoreBeaten; slot 2 takes the saved 40, and so on down the table. A tie does not enter,
        /// because the test is strictly greater.
        /// </summary>
        public int sKineticCheckHighScores(int currentScore, Game1 game1)
        {
            bestBeaten = false;
            scoreBeaten = false;

            //Checks if scores are higher than scores
            for (int i = 0; i < numHighScores; i++)
            {
                // Each entry is saved before it may be overwritten, so the next slot can copy its
                // predecessor's pre-insertion value from oldScore[i - 1].
                sKineticHighScores.oldScore[i] = sKineticHighScores.score[i];
                sKineticHighScores.oldName[i] = sKineticHighScores.name[i];
                if (currentScore > sKineticHighScores.score[i])
                {
                    if (bestBeaten == false)
                    {
                        if (scoreBeaten == false)
                        {
                            // Only the first beaten slot receives the new score, and its index is
                            // kept so a later name entry lands here.
                            nameToChange = i;
                            sKineticHighScores.score[i] = currentScore;
                            sKineticHighScores.name[i] = playersName;

                            // Taking slot 0 is the only case that calls the experience award; a
                            // lower slot sets scoreBeaten instead.
                            if (i == 0)
                            {
                                bestBeaten = true;
                                game1.experience.addExp5(game1);
                            }
                            else
                            {
                                scoreBeaten = true;
                            }
                        }
                        else
                        {
                            // Shift step: each later beaten slot takes the previous slot's saved
                            // entry. i is at least 1 here, because a flag was already set at an
                            // earlier slot.
                            sKineticHighScores.score[i] = sKineticHighScores.oldScore[i - 1];
                            sKineticHighScores.name[i] = sKineticHighScores.oldName[i - 1];
                        }
                    }
                    else
                    {
                        sKineticHighScores.score[i] = sKineticHighScores.oldScore[i - 1];
                        sKineticHighScores.name[i] = sKineticHighScores.oldName[i - 1];
                    }
                }
            }

            // Display strings are refreshed before any prompt, so the table shows the new entry
            // under the current playersName right away.
            rewrite();

            //the round's experience, records and awards are saved, ranked or not
            storageManager.waitingToSave = true;

            // Top-score prompt: the keyboard opens on this instance's first qualifying score, or
            // later only when playersName is null. It is prefilled with the current name, and
            // kineticNameEntered completes the entry.
            if (bestBeaten == true)
            {
                if (hasPlayerChangedTheirName() == false)
                {
                    try
                    {
                        // The call returns without waiting; the typed text reaches
                        // kineticNameEntered later, so until then the slot keeps the current
                        // playersName.
                        Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New Best Score!", "Please enter your name.", playersName, kineticNameEntered, null);
                    }
                    catch
                    {
                        // If opening the keyboard throws, the entry is completed here with the
                        // current name or the fallback, using the same steps as the callback.
                        if (playersName == null)
                        {
                            playersName = "The Virtuoso";
                        }
                        sKineticHighScores.name[nameToChange] = playersName;
                        rewrite();
                        storageManager.waitingToSave = true;
                    }
                }
                else
                {
                    if (playersName == null)
                    {
                        try
                        {
                            Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New Best Score!", "Please enter your name.", playersName, kineticNameEntered, null);
                        }
                        catch
                        {
                            if (playersName == null)
                            {
                                playersName = "The Virtuoso";
                            }
                            sKineticHighScores.name[nameToChange] = playersName;
                            rewrite();
                            storageManager.waitingToSave = true;
                        }
                    }
                }

                // Returned at once, before any typed name has arrived.
                return HighScoresCheck.bestScore;
            }
            else if (scoreBeaten == true)
            {
                // Same prompt logic for an entry below the top slot; only the title text differs.
                if (hasPlayerChangedTheirName() == false)
                {
                    try
                    {
                        Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New High Score!", "Please enter your name.", playersName, kineticNameEntered, null);
                    }
                    catch
                    {
                        if (playersName == null)
                        {
                            playersName = "The Virtuoso";
                        }
                        sKineticHighScores.name[nameToChange] = playersName;
                        rewrite();
                        storageManager.waitingToSave = true;
                    }
                }
                else
                {
                    if (playersName == null)
                    {
                        try
                        {
                            Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New High Score!", "Please enter your name.", playersName, kineticNameEntered, null);
                        }
                        catch
                        {
                            if (playersName == null)
                            {
                                playersName = "The Virtuoso";
                            }
                            sKineticHighScores.name[nameToChange] = playersName;
                            rewrite();
                            storageManager.waitingToSave = true;
                        }
                    }
                }
                return HighScoresCheck.highScore;
            }

            return HighScoresCheck.noHighScores;
        }

        /// <summary>
        /// Runs the same insertion and prompts as sKineticCheckHighScores over the five-entry jump
        /// table. Saving differs: a top score also raises the general waitingToSave, and
        /// waitingToSaveJump is raised only when an entry was made.
        /// </summary>
        public int checkJumpHighScores(int currentScore, Game1 game1)
        {
            bestBeaten = false;
            scoreBeaten = false;

            //Checks if scores are higher than scores
            for (int i = 0; i < numJumpHighScores; i++)
            {
                jumpHighScores.oldScore[i] = jumpHighScores.score[i];
                jumpHighScores.oldName[i] = jumpHighScores.name[i];
                if (currentScore > jumpHighScores.score[i])
                {
                    if (bestBeaten == false)
                    {
                        if (scoreBeaten == false)
                        {
                            nameToChange = i;
                            jumpHighScores.score[i] = currentScore;
                            jumpHighScores.name[i] = playersName;

                            if (i == 0)
                            {
                                bestBeaten = true;
                                game1.experience.addExp5(game1);
                                storageManager.waitingToSave = true;
                            }
                            else
                            {
                                scoreBeaten = true;
                            }
                        }
                        else
                        {
                            // Shift example: with [9, 7, 5, 3, 1] and 8, slot 1 takes 8, slots 2
                            // to 4 take 7, 5 and 3, and the 1 drops out.
                            jumpHighScores.score[i] = jumpHighScores.oldScore[i - 1];
                            jumpHighScores.name[i] = jumpHighScores.oldName[i - 1];
                        }
                    }
                    else
                    {
                        jumpHighScores.score[i] = jumpHighScores.oldScore[i - 1];
                        jumpHighScores.name[i] = jumpHighScores.oldName[i - 1];
                    }
                }
            }

            // As in the kinetic check, the display is refreshed before the save flag and the
            // prompt.
            rewriteJump();

            //a new high score is saved, with or without the name prompt
            if (bestBeaten || scoreBeaten)
                storageManager.waitingToSaveJump = true;

            // The prompt paths mirror the kinetic check, but the callback and catch paths write
            // into jumpHighScores and raise waitingToSaveJump.
            if (bestBeaten == true)
            {
                if (hasPlayerChangedTheirName() == false)
                {
                    try
                    {
                        Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New Best Score!", "Please enter your name.", playersName, jumpNameEntered, null);
                    }
                    catch
                    {
                        if (playersName == null)
                        {
                            playersName = "The Virtuoso";
                        }
                        jumpHighScores.name[nameToChange] = playersName;
                        rewriteJump();
                        storageManager.waitingToSaveJump = true;
                    }
                }
                else
                {
                    if (playersName == null)
                    {
                        try
                        {
                            Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New Best Score!", "Please enter your name.", playersName, jumpNameEntered, null);
                        }
                        catch
                        {
                            if (playersName == null)
                            {
                                playersName = "The Virtuoso";
                            }
                            jumpHighScores.name[nameToChange] = playersName;
                            rewriteJump();
                            storageManager.waitingToSaveJump = true;
                        }
                    }
                }

                return HighScoresCheck.bestScore;
            }
            else if (scoreBeaten == true)
            {
                if (hasPlayerChangedTheirName() == false)
                {
                    try
                    {
                        Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New High Score!", "Please enter your name.", playersName, jumpNameEntered, null);
                    }
                    catch
                    {
                        if (playersName == null)
                        {
                            playersName = "The Virtuoso";
                        }
                        jumpHighScores.name[nameToChange] = playersName;
                        rewriteJump();
                        storageManager.waitingToSaveJump = true;
                    }
                }
                else
                {
                    if (playersName == null)
                    {
                        try
                        {
                            Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New High Score!", "Please enter your name.", playersName, jumpNameEntered, null);
                        }
                        catch
                        {
                            if (playersName == null)
                            {
                                playersName = "The Virtuoso";
                            }
                            jumpHighScores.name[nameToChange] = playersName;
                            rewriteJump();
                            storageManager.waitingToSaveJump = true;
                        }
                    }
                }
                return HighScoresCheck.highScore;
            }

            return HighScoresCheck.noHighScores;
        }

        /// <summary>
        /// Ignores its argument and always returns the same replacement name; the draw methods use
        /// it for a name that failed to draw.
        /// </summary>
        public string changePlayersNameToDefault(string nameString)
        {
            nameString = "Nice Try";
            return nameString;
        }

        /// <summary>
        /// Runs the same insertion over the eight-entry survival table. As in the jump check, a top
        /// score raises waitingToSave, and any entry raises waitinToSaveSingleSurvival.
        /// </summary>
        public int checkSingleSurvivalHighScores(int currentScore, Game1 game1)
        {
            bestBeaten = false;
            scoreBeaten = false;

            //Checks if scores are higher than scores
            for (int i = 0; i < numSurvivalHighScores; i++)
            {
                singleSurvivalScores.oldScore[i] = singleSurvivalScores.score[i];
                singleSurvivalScores.oldName[i] = singleSurvivalScores.name[i];
                // With all zeros after load, the first positive score enters slot 0 as a best
                // score, and each zero moves down one place.
                if (currentScore > singleSurvivalScores.score[i])
                {
                    if (bestBeaten == false)
                    {
                        if (scoreBeaten == false)
                        {
                            nameToChange = i;
                            singleSurvivalScores.score[i] = currentScore;
                            singleSurvivalScores.name[i] = playersName;

                            if (i == 0)
                            {
                                bestBeaten = true;
                                game1.experience.addExp5(game1);
                                storageManager.waitingToSave = true;
                            }
                            else
                            {
                                scoreBeaten = true;
                            }
                        }
                        else
                        {
                            singleSurvivalScores.score[i] = singleSurvivalScores.oldScore[i - 1];
                            singleSurvivalScores.name[i] = singleSurvivalScores.oldName[i - 1];
                        }
                    }
                    else
                    {
                        singleSurvivalScores.score[i] = singleSurvivalScores.oldScore[i - 1];
                        singleSurvivalScores.name[i] = singleSurvivalScores.oldName[i - 1];
                    }
                }
            }

            rewriteSingleSurvival();

            //a new high score is saved, with or without the name prompt
            if (bestBeaten || scoreBeaten)
                storageManager.waitinToSaveSingleSurvival = true;

            // The same prompt paths as the other checks, here routed to singleSurvivalNameEntered.
            if (bestBeaten == true)
            {
                if (hasPlayerChangedTheirName() == false)
                {
                    try
                    {
                        Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New Best Score!", "Please enter your name.", playersName, singleSurvivalNameEntered, null);
                    }
                    catch
                    {
                        if (playersName == null)
                        {
                            playersName = "The Virtuoso";
                        }
                        singleSurvivalScores.name[nameToChange] = playersName;
                        rewriteSingleSurvival();
                        storageManager.waitinToSaveSingleSurvival = true;
                    }
                }
                else
                {
                    if (playersName == null)
                    {
                        try
                        {
                            Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New Best Score!", "Please enter your name.", playersName, singleSurvivalNameEntered, null);
                        }
                        catch
                        {
                            if (playersName == null)
                            {
                                playersName = "The Virtuoso";
                            }
                            singleSurvivalScores.name[nameToChange] = playersName;
                            rewriteSingleSurvival();
                            storageManager.waitinToSaveSingleSurvival = true;
                        }
                    }
                }

                return HighScoresCheck.bestScore;
            }
            else if (scoreBeaten == true)
            {
                if (hasPlayerChangedTheirName() == false)
                {
                    try
                    {
                        Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New High Score!", "Please enter your name.", playersName, singleSurvivalNameEntered, null);
                    }
                    catch
                    {
                        if (playersName == null)
                        {
                            playersName = "The Virtuoso";
                        }
                        singleSurvivalScores.name[nameToChange] = playersName;
                        rewriteSingleSurvival();
                        storageManager.waitinToSaveSingleSurvival = true;
                    }
                }
                else
                {
                    if (playersName == null)
                    {
                        try
                        {
                            Guide.BeginShowKeyboardInput(game1.playerIndex[0], "New High Score!", "Please enter your name.", playersName, singleSurvivalNameEntered, null);
                        }
                        catch
                        {
                            if (playersName == null)
                            {
                                playersName = "The Virtuoso";
                            }
                            singleSurvivalScores.name[nameToChange] = playersName;
                            rewriteSingleSurvival();
                            storageManager.waitinToSaveSingleSurvival = true;
                        }
                    }
                }
                return HighScoresCheck.highScore;
            }

            return HighScoresCheck.noHighScores;
        }
        /// <summary>
        /// Keyboard callback for the kinetic table. The typed text becomes playersName, so it also
        /// prefills later prompts and names later entries. If ending the input throws, playersName
        /// keeps its value. Only null falls back to the default name, while an empty string is
        /// kept. The name then goes into slot nameToChange, the display is refreshed and a save is
        /// flagged.
        /// </summary>
        protected void kineticNameEntered(IAsyncResult r)
        {
            try
            {
                playersName = Guide.EndShowKeyboardInput(r);
            }
            catch
            {
            }

            if (playersName == null)
            {
                playersName = "The Virtuoso";
            }
            sKineticHighScores.name[nameToChange] = playersName;
            rewrite();
            storageManager.waitingToSave = true;
        }

        /// <summary>
        /// Same completion as kineticNameEntered, writing into the jump table and raising
        /// waitingToSaveJump.
        /// </summary>
        protected void jumpNameEntered(IAsyncResult r)
        {
            try
            {
                playersName = Guide.EndShowKeyboardInput(r);
            }
            catch
            {
            }

            if (playersName == null)
            {
                playersName = "The Virtuoso";
            }
            jumpHighScores.name[nameToChange] = playersName;
            rewriteJump();
            storageManager.waitingToSaveJump = true;
        }

        /// <summary>
        /// Same completion as kineticNameEntered, writing into the survival table and raising
        /// waitinToSaveSingleSurvival.
        /// </summary>
        protected void singleSurvivalNameEntered(IAsyncResult r)
        {
            try
            {
                playersName = Guide.EndShowKeyboardInput(r);
            }
            catch
            {
            }

            if (playersName == null)
            {
                playersName = "The Virtuoso";
            }
            singleSurvivalScores.name[nameToChange] = playersName;
            rewriteSingleSurvival();
            storageManager.waitinToSaveSingleSurvival = true;
        }

        /// <summary>
        /// Copies every kinetic name and score into the display strings. Scores go through
        /// ToString, so 1200 shows as "1200" without the zero padding of the placeholder.
        /// </summary>
        public void rewrite()
        {
            for (int i = 0; i < numHighScores; i++)
            {
                sKineticWriteScores.name[i] = sKineticHighScores.name[i];
                sKineticWriteScores.score[i] = sKineticHighScores.score[i].ToString();
            }
        }

        /// <summary>
        /// Same copy for the jump table; it must follow each change to jumpHighScores, or the drawn
        /// rows show stale entries.
        /// </summary>
        public void rewriteJump()
        {
            for (int i = 0; i < numJumpHighScores; i++)
            {
                jumpWriteScores.name[i] = jumpHighScores.name[i];
                jumpWriteScores.score[i] = jumpHighScores.score[i].ToString();
            }
        }

        /// <summary>
        /// Same copy for the survival table, bounded by numSurvivalHighScores.
        /// </summary>
        public void rewriteSingleSurvival()
        {
            for (int i = 0; i < numSurvivalHighScores; i++)
            {
                singleSurvivalWriteScores.name[i] = singleSurvivalScores.name[i];
                singleSurvivalWriteScores.score[i] = singleSurvivalScores.score[i].ToString();
            }
        }

        /// <summary>
        /// Draws the framed background, then one row per entry: rank, name and score, all in black.
        /// Only this view draws the background; the jump and survival draws do not.
        /// </summary>
        public void drawKineticScores(SpriteBatch spriteBatch)
        {
            preGameBackground.draw(spriteBatch);

            for (int i = 0; i < sKineticWriteScores.numScores; i++)
            {
                spriteBatch.DrawString(font, sKineticWriteScores.number[i], sKineticWriteScores.numberPosition[i], Color.Black);
                // DrawString throws when the text is null or holds a character the font cannot
                // render. The catch replaces the name in both the display and the table, flags a
                // save so the replacement persists, and draws the replacement.
                try
                {
                    spriteBatch.DrawString(font, sKineticWriteScores.name[i], sKineticWriteScores.namePosition[i], Color.Black);
                }
                catch
                {
                    sKineticWriteScores.name[i] = changePlayersNameToDefault(sKineticWriteScores.name[i]);
                    sKineticHighScores.name[i] = sKineticWriteScores.name[i];
                    storageManager.waitingToSave = true;
                    spriteBatch.DrawString(font, sKineticWriteScores.name[i], sKineticWriteScores.namePosition[i], Color.Black);
                }
                spriteBatch.DrawString(font, sKineticWriteScores.score[i], sKineticWriteScores.scorePosition[i], Color.Black);
            }
        }

        /// <summary>
        /// Draws the jump rows without a background; a name that fails to draw is replaced and
        /// saved under waitingToSaveJump.
        /// </summary>
        public void drawJumpScores(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < jumpWriteScores.numScores; i++)
            {
                spriteBatch.DrawString(font, jumpWriteScores.number[i], jumpWriteScores.numberPosition[i], Color.Black);
                try
                {
                    spriteBatch.DrawString(font, jumpWriteScores.name[i], jumpWriteScores.namePosition[i], Color.Black);
                }
                catch
                {
                    jumpWriteScores.name[i] = changePlayersNameToDefault(jumpWriteScores.name[i]);
                    jumpHighScores.name[i] = jumpWriteScores.name[i];
                    storageManager.waitingToSaveJump = true;
                    spriteBatch.DrawString(font, jumpWriteScores.name[i], jumpWriteScores.namePosition[i], Color.Black);
                }
                spriteBatch.DrawString(font, jumpWriteScores.score[i], jumpWriteScores.scorePosition[i], Color.Black);
            }
        }

        /// <summary>
        /// Draws the survival rows without a background; a name that fails to draw is replaced and
        /// saved under waitinToSaveSingleSurvival.
        /// </summary>
        public void drawSingleSurvivalScores(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < singleSurvivalWriteScores.numScores; i++)
            {
                spriteBatch.DrawString(font, singleSurvivalWriteScores.number[i], singleSurvivalWriteScores.numberPosition[i], Color.Black);
                try
                {
                    spriteBatch.DrawString(font, singleSurvivalWriteScores.name[i], singleSurvivalWriteScores.namePosition[i], Color.Black);
                }
                catch
                {
                    singleSurvivalWriteScores.name[i] = changePlayersNameToDefault(singleSurvivalWriteScores.name[i]);
                    singleSurvivalScores.name[i] = singleSurvivalWriteScores.name[i];
                    storageManager.waitinToSaveSingleSurvival = true;
                    spriteBatch.DrawString(font, singleSurvivalWriteScores.name[i], singleSurvivalWriteScores.namePosition[i], Color.Black);
                }
                spriteBatch.DrawString(font, singleSurvivalWriteScores.score[i], singleSurvivalWriteScores.scorePosition[i], Color.Black);
            }
        }

        //Struct for writing experience
        public struct WriteExp
        {
            /// <summary>
            /// The last experience value turned into expString, so update rebuilds the string only
            /// when the value changes.
            /// </summary>
            public int oldExp;
            public string expString;
            public Vector2 expVector;

            /// <summary>
            /// Places the text at (140, 110) and starts it at zero experience.
            /// </summary>
            public void load(ContentManager content)
            {
                expVector = new Vector2(140, 110);
                oldExp = 0;
                expString = "Exp: 0";
            }

            /// <summary>
            /// Reads experiencePoints from the given Score on each call. When it goes from 0 to 35,
            /// expString becomes "Exp: 35" and stays that way until the value changes again. As a
            /// struct method it changes only the instance it is called on, so it must be called
            /// through the field, not a copy.
            /// </summary>
            public void update(Score score)
            {
                //Update experience string
                if (score.sKineticHighScores.experiencePoints != oldExp)
                {
                    oldExp = score.sKineticHighScores.experiencePoints;
                    expString = "Exp: " + oldExp.ToString();
                }
            }
        }

        /// <summary>
        /// Draws a framed panel from one texture: a black-tinted rectangle with a smaller
        /// white-tinted one laid over it.
        /// </summary>
        public struct PreGameBackground
        {
            public Texture2D whiteTexture;
            public Rectangle blackRect;
            public Rectangle whiteRect;

            public void load(ContentManager content)
            {
                whiteTexture = content.Load<Texture2D>("whitebox");
                // Black spans x 550 to 1150 and y 115 to 575, and white spans x 555 to 1147 and y
                // 119 to 571. That leaves a 5-pixel border on the left, 3 on the right and 4 at
                // the top and bottom.
                blackRect = new Rectangle(550, 115, 600, 460);
                whiteRect = new Rectangle(555, 119, 592, 452);
            }

            /// <summary>
            /// The black rectangle must be drawn first so the white one covers all of it except the
            /// border.
            /// </summary>
            public void draw(SpriteBatch spriteBatch)
            {
                spriteBatch.Draw(whiteTexture, blackRect, Color.Black);
                spriteBatch.Draw(whiteTexture, whiteRect, Color.White);
            }
        }

        /// <summary>
        /// Twelve flags in four groups of three, all cleared by load.
        /// </summary>
        public struct SingleKineticExperience
        {
            public bool skDoubleOne;
            public bool skDoubleTwo;
            public bool skDoubleThree;

            public bool skPilotOne;
            public bool skPilotTwo;
            public bool skPilotThree;

            public bool skRegenOne;
            public bool skRegenTwo;
            public bool skRegenThree;

            public bool skBlockOne;
            public bool skBlockTwo;
            public bool skBlockThree;

            public void load(ContentManager content)
            {
                skDoubleOne = false;
                skDoubleTwo = false;
                skDoubleThree = false;

                skPilotOne = false;
                skPilotTwo = false;
                skPilotThree = false;

                skRegenOne = false;
                skRegenTwo = false;
                skRegenThree = false;

                skBlockOne = false;
                skBlockTwo = false;
                skBlockThree = false;
            }
        }

        /// <summary>
        /// Kinetic table data with its counters and flags. score and name are the live ranked
        /// arrays, kept descending by the insertion, while oldScore and oldName are the per-check
        /// snapshots used for shifting.
        /// </summary>
        public struct HighScores
        {
            public SingleKineticExperience skExperience;
            public int shipsRevived;
            public int enemiesBeaten;
            public int experiencePoints;
            public int[] score;
            public int[] oldScore;
            public string[] name;
            public string[] oldName;
        }

        /// <summary>
        /// Jump table data with eight flags and the same live and snapshot array pairs as
        /// HighScores.
        /// </summary>
        public struct JumpHighScore
        {
            public int[] score;
            public int[] oldScore;
            public string[] name;
            public string[] oldName;
            public bool achievementOne;
            public bool achievementTwo;
            public bool achievementThree;
            public bool achievementFour;
            public bool achievementFive;
            public bool slowOne;
            public bool slowTwo;
            public bool slowThree;
        }

        /// <summary>
        /// Survival table data with three flags and the same live and snapshot array pairs as
        /// HighScores.
        /// </summary>
        public struct SingleSurvivalScore
        {
            public int[] score;
            public int[] oldScore;
            public string[] name;
            public string[] oldName;
            public bool laserBought;
            public bool greenBought;
            public bool purpleBought;
        }

        /// <summary>
        /// Display form of one table: each row has a rank string, a name and score text, and a draw
        /// position for each. numScores bounds the draw loops and is set to the table's length in
        /// the matching load method.
        /// </summary>
        public struct WriteScores
        {
            public Vector2[] numberPosition;
            public Vector2[] namePosition;
            public Vector2[] scorePosition;
            public string[] number;
            public string[] name;
            public string[] score;
            public int numScores;
        }
    }
}
