/*
 * Drives the pre-game screens: it loads their textures, draws them, and keeps the awards grid that
 * can be unlocked. The awards grid is an array of four Column structs, each holding Box structs
 * with a title, a description, an unlocked flag and a screen position. Call load first. It builds
 * the grid from awardRect, so anything that draws or reads the grid depends on it. The check
 * methods compare live counters on game1.singleKinetic with the grid and unlock at most one box
 * per call, returning a reward value. set replays the saved high scores into the grid.
 * updateSelector moves the highlight over the grid from directional input, and the draw methods
 * paint the grid and its message text on top of the screen art.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Kinetic_Kube_S_Xbox
{
    /// <summary>
    /// Holds all pre-game art and award state in public fields. Game1 and the draw calls reach into
    /// these fields directly, so their names and types are shared with the rest of the program.
    /// </summary>
    public class PreGame
    {
        /// <summary>
        /// Holds the two full-screen images for the single jump pre-game screen: the base image and
        /// the overlay drawn in trial mode.
        /// </summary>
        public struct SingleJump
        {
            public Texture2D back;
            public Texture2D trial;

            /// <summary>
            /// Loads both images from the SingleJump content folder. It must run before
            /// drawSingleJump or drawSingleJumpTrialCover, or they would draw null textures.
            /// </summary>
            public void load(ContentManager content)
            {
                back = content.Load<Texture2D>(@"SingleJump\jumpPreGame");
                trial = content.Load<Texture2D>(@"SingleJump\trialJump");
            }
        }// end of SingleJump struct

        /// <summary>
        /// Holds the multiplayer pre-game background and the overlay drawn while the controllers
        /// state is active.
        /// </summary>
        public struct MultiKineticStruct
        {
            public Texture2D background;
            public Texture2D controllers;

            public void load(ContentManager content)
            {
                background = content.Load<Texture2D>(@"MultiplayerKinetic\back");
                controllers = content.Load<Texture2D>(@"MultiplayerKinetic\controllerCover");
            }
        }

        /// <summary>
        /// Holds fixed start coordinates for the award selector; Selector.set reads startX and
        /// startY from it.
        /// </summary>
        public struct SingleKineticAwardStruct
        {
            public int devScore;
            public int startX;
            public int startY;
            

            /// <summary>
            /// Takes a ContentManager to match the other load methods but reads no content; it only
            /// assigns constants.
            /// </summary>
            public void load(ContentManager content)
            {
                devScore = 10000;
                startX = 777;
                startY = 186;

            }
        }//end of SingleKineticAwardStruct struct

        /// <summary>
        /// Holds the highlight sprite drawn over the chosen award box, plus the offset between a
        /// box's anchor point and the sprite's top-left corner.
        /// </summary>
        public struct Selector
        {
            public Texture2D texture;
            public Rectangle rect;
            /// <summary>
            /// boxX and boxY are subtracted from an anchor point, so the sprite sits 97 pixels left
            /// of and 13 pixels above the anchor it is given.
            /// </summary>
            public int boxX;
            public int boxY;

            public void load(ContentManager content)
            {
                texture = content.Load<Texture2D>(@"SingleKinetic\selector");
                // The rectangle takes the texture's own width and height, so the sprite draws at
                // its natural size; only X and Y change afterwards.
                rect = new Rectangle(0, 0, texture.Width, texture.Height);
                boxX = 97;
                boxY = 13;
            }

            /// <summary>
            /// Places the sprite from the fixed start point. With startX 777 and startY 186, rect
            /// becomes (680, 173). The struct is passed by value, so changing ska here would not
            /// touch the caller's copy.
            /// </summary>
            public void set(SingleKineticAwardStruct ska)
            {
                rect.X = ska.startX - boxX;
                rect.Y = ska.startY - boxY;
            }

            /// <summary>
            /// Moves the sprite so that (x, y) is its anchor. For column 0 box 0, whose anchor
            /// after load is (778, 189), this gives rect (681, 176).
            /// </summary>
            public void position(int x, int y)
            {
                rect.X = x - boxX;
                rect.Y = y - boxY;
            }
        }//end of Selector struct

        /// <summary>
        /// Holds the single-player pre-game background and the overlay for each menu state.
        /// drawMultiPlayerKinetic also draws play, highScore, expStore, award, awardBox and
        /// yToShare from this struct.
        /// </summary>
        public struct SingleKineticStruct
        {
            public Texture2D yToShare;
            public Texture2D background;
            public Texture2D play;
            public Texture2D highScore;
            public Texture2D expStore;
            public Texture2D award;
            public Texture2D awardBox;

            /// <summary>
            /// Loads the seven textures from the SingleKinetic content folder. This must run before
            /// either kinetic draw method is used.
            /// </summary>
            public void load(ContentManager content)
            {
                yToShare = content.Load<Texture2D>(@"SingleKinetic\yToShare");
                awardBox = content.Load<Texture2D>(@"SingleKinetic\awardBox");
                background = content.Load<Texture2D>(@"SingleKinetic\singleKineticPreGame");
                play = content.Load<Texture2D>(@"SingleKinetic\playGame");
                highScore = content.Load<Texture2D>(@"SingleKinetic\highScore");
                expStore = content.Load<Texture2D>(@"SingleKinetic\expStore");
                award = content.Load<Texture2D>(@"SingleKinetic\award");
            }
        }// end of singleKineticStruct struct

        /// <summary>
        /// Holds the rectangle where the question-mark image covers a locked award.
        /// </summary>
        public struct QuestionMark
        {
            public Rectangle rect;

            /// <summary>
            /// The content argument is not read. The rectangle is always 82 by 70 pixels, with its
            /// top-left corner at (x, y).
            /// </summary>
            public void load(ContentManager content, int x, int y)
            {
                rect = new Rectangle(x, y, 82, 70);
            }
        }//end of QuestionMark struct

        
        /// <summary>
        /// Holds one column of the awards grid and the row currently selected in it. It is a
        /// struct, so it must be changed through column[i] in the array; changes made to a copy in
        /// a local variable would be lost.
        /// </summary>
        public struct Column
        {
            /// <summary>
            /// Box is also a struct, so writes such as column[1].box[5].unlocked = true change the
            /// stored element in place.
            /// </summary>
            public Box[] box;
            public RowState rowState;
            /// <summary>
            /// Counts the boxes in this column and bounds the draw loops. It is 6, 6, 4 and 1 for
            /// columns 0 to 3.
            /// </summary>
            public int numBoxes;

            /// <summary>
            /// Builds the boxes for the column chosen by whichColumn (0 to 3). It sets their text,
            /// locks every box and turns their local offsets into screen positions by adding
            /// aRect's X and Y. Any other whichColumn leaves box null and numBoxes at 0.
            /// </summary>
            public void load(ContentManager content, int whichColumn, Rectangle aRect)
            {
                // Starts each column on its first row. updateSelector reads this value to decide
                // how a direction press moves.
                rowState = RowState.one;

                //check if it is the scores tab
                if (whichColumn == 0)
                {
                    // The first column has six boxes, with score thresholds that match the ones
                    // used in checkHighScores.
                    numBoxes = 6;
                    box = new Box[numBoxes];

                    // Each element is set to a default Box before its fields are filled.
                    for (int i = 0; i < numBoxes; i++)
                        box[i] = new Box();

                    box[0].title = "Score Rank 1";
                    box[0].description = "Scored 10000";
                    box[0].unlocked = false;
                    box[0].selectorX = 43;
                    box[0].selectorY = 80;


                    box[1].title = "Score Rank 2";
                    box[1].description = "Scored 50000";
                    box[1].unlocked = false;
                    box[1].selectorX = 43;
                    box[1].selectorY = 148;

                    box[2].title = "Score Rank 3";
                    box[2].description = "Scored 80000";
                    box[2].unlocked = false;
                    box[2].selectorX = 43;
                    box[2].selectorY = 215;


                    box[3].title = "Score Rank 4";
                    box[3].description = "Scored 150000";
                    box[3].unlocked = false;
                    box[3].selectorX = 43;
                    box[3].selectorY = 283;


                    box[4].title = "Score Rank 5";
                    box[4].description = "Scored 500000";
                    box[4].unlocked = false;
                    box[4].selectorX = 43;
                    box[4].selectorY = 350;

                    box[5].title = "Score Rank 6 - Ralbevik Ethics";
                    box[5].description = "Scored 1000000";
                    box[5].unlocked = false;
                    box[5].selectorX = 43;
                    box[5].selectorY = 419;

                    // Turns the offsets into screen positions. With awardRect at (735, 109), box 0
                    // moves from (43, 80) to (778, 189), and its question mark is placed 5 pixels
                    // higher, at (778, 184).
                    for (int i = 0; i < numBoxes; i++)
                    {
                        box[i].selectorX = box[i].selectorX + aRect.X;
                        box[i].selectorY = box[i].selectorY + aRect.Y;
                        box[i].questionMark.load(content, box[i].selectorX, box[i].selectorY - 5);
                    }
                }//end of if whichColumn==0
                else if (whichColumn == 1)
                {
                    // The second column mirrors the first, with six enemy-count boxes in the
                    // column at x offset 124.
                    numBoxes = 6;
                    box = new Box[numBoxes];

                    for (int i = 0; i < numBoxes; i++)
                        box[i] = new Box();

                    box[0].title = "Enemy Rank 1";
                    box[0].description = "10 Ships Beat";
                    box[0].unlocked = false;
                    box[0].selectorX = 124;
                    box[0].selectorY = 80;


                    box[1].title = "Enemy Rank 2";
                    box[1].description = "20 Ships Beat";
                    box[1].unlocked = false;
                    box[1].selectorX = 124;
                    box[1].selectorY = 148;

                    box[2].title = "Enemy Rank 3";
                    box[2].description = "40 Ships Beat";
                    box[2].unlocked = false;
                    box[2].selectorX = 124;
                    box[2].selectorY = 215;


                    box[3].title = "Enemy Rank 4";
                    box[3].description = "60 Ships Beat";
                    box[3].unlocked = false;
                    box[3].selectorX = 124;
                    box[3].selectorY = 283;


                    box[4].title = "Enemy Rank 5";
                    box[4].description = "100 Ships Beat";
                    box[4].unlocked = false;
                    box[4].selectorX = 124;
                    box[4].selectorY = 350;

                    box[5].title = "Enemy Rank 6 - Ralbevik Ethics";
                    box[5].description = "200 Ships Beat";
                    box[5].unlocked = false;
                    box[5].selectorX = 124;
                    box[5].selectorY = 419;

                    for (int i = 0; i < numBoxes; i++)
                    {
                        box[i].selectorX = box[i].selectorX + aRect.X;
                        box[i].selectorY = box[i].selectorY + aRect.Y;
                        box[i].questionMark.load(content, box[i].selectorX, box[i].selectorY - 5);
                    }
                }//end of if whichColumn==1
                else if (whichColumn == 2)
                {
                    // The third column has four revival boxes. updateSelector treats row four as
                    // the bottom of this column.
                    numBoxes = 4;
                    box = new Box[numBoxes];

                    for (int i = 0; i < numBoxes; i++)
                        box[i] = new Box();

                    box[0].title = "Revive 1 Ship";
                    box[0].description = "Revive 1 Ship";
                    box[0].unlocked = false;
                    box[0].selectorX = 204;
                    box[0].selectorY = 80;


                    box[1].title = "Revive 2 Ships";
                    box[1].description = "Revive 2 Ships";
                    box[1].unlocked = false;
                    box[1].selectorX = 204;
                    box[1].selectorY = 148;

                    box[2].title = "Revive 3 Ships";
                    box[2].description = "Revive 3 Ships";
                    box[2].unlocked = false;
                    box[2].selectorX = 204;
                    box[2].selectorY = 215;


                    box[3].title = "Revive 4 Ships";
                    box[3].description = "Revive 4 Ships";
                    box[3].unlocked = false;
                    box[3].selectorX = 204;
                    box[3].selectorY = 283;

                    for (int i = 0; i < numBoxes; i++)
                    {
                        box[i].selectorX = box[i].selectorX + aRect.X;
                        box[i].selectorY = box[i].selectorY + aRect.Y;
                        box[i].questionMark.load(content, box[i].selectorX, box[i].selectorY - 5);
                    }
                }//end of if whichColumn==2
                else if (whichColumn == 3)
                {
                    // The fourth column has a single box. updateSelector only moves to row one in
                    // this column.
                    numBoxes = 1;
                    box = new Box[numBoxes];

                    for (int i = 0; i < numBoxes; i++)
                        box[i] = new Box();

                    box[0].title = "Beat Developer Score";
                    box[0].description = "Beat Creator Score";
                    box[0].unlocked = false;
                    box[0].selectorX = 283;
                    box[0].selectorY = 80;


                    // This loop runs once, so the single box is at (283 + aRect.X, 80 + aRect.Y),
                    // which is (1018, 189) with the awardRect set in load.
                    for (int i = 0; i < numBoxes; i++)
                    {
                        box[i].selectorX = box[i].selectorX + aRect.X;
                        box[i].selectorY = box[i].selectorY + aRect.Y;
                        box[i].questionMark.load(content, box[i].selectorX, box[i].selectorY - 5);
                    }
                }//end of if whichColumn==3

            }//end of load

        }// end  of column struct

        /// <summary>
        /// One award cell. title is set in Column.load but no shown code reads it; description is
        /// what the message text shows when the selector lands on the cell.
        /// </summary>
        public struct Box
        {
            public String title;
            public String description;
            /// <summary>
            /// Starts false in Column.load. The check methods and set only ever turn it to true.
            /// </summary>
            public bool unlocked;
            /// <summary>
            /// After Column.load, selectorX and selectorY are absolute screen coordinates.
            /// updateSelector passes them to Selector.position as the anchor.
            /// </summary>
            public int selectorX;
            public int selectorY;
            /// <summary>
            /// Holds the cover rectangle drawn over this cell while unlocked is false.
            /// </summary>
            public QuestionMark questionMark;
        }



        /// <summary>
        /// The single question-mark texture drawn over every locked box, at that box's own
        /// questionMark.rect.
        /// </summary>
        public Texture2D questionMark;
        /// <summary>
        /// Text position, set in load to 10 pixels inside the top-left of awardRect.
        /// </summary>
        public Vector2 messageVector;
        /// <summary>
        /// The text shown in the award panel. It starts as "Locked" and is replaced with the
        /// selected box's description by setAward and updateSelector.
        /// </summary>
        public String messageString;
        public SpriteFont font;

        /// <summary>
        /// Full-screen destination used for every background and overlay draw: 1280 by 720 from the
        /// origin.
        /// </summary>
        public Rectangle fullRect;
        /// <summary>
        /// The award panel area. Column.load offsets every box by this rectangle's X and Y, so it
        /// must be set before the columns are built.
        /// </summary>
        public Rectangle awardRect;

        public SingleJump singleJump;
        public SingleKineticStruct singleKinetic;
        public MultiKineticStruct multiKinetic;

        /// <summary>
        /// A struct field, so calls such as selector.position change this stored instance directly.
        /// </summary>
        public Selector selector;
        /// <summary>
        /// Supplies the start coordinates that setAward passes to the selector.
        /// </summary>
        public SingleKineticAwardStruct skaStruct;
        /// <summary>
        /// The score threshold that checkDevScore and set compare against to unlock the single box
        /// in column 3.
        /// </summary>
        public int devScore=540000;

        /// <summary>
        /// The four award columns, indexed by the int value of ColumnState.
        /// </summary>
        public Column[] column;
        /// <summary>
        /// The value of each member is the index into column, so (int)columnState would select the
        /// matching column.
        /// </summary>
        public enum ColumnState
        {
            one=0,
            two=1,
            three=2,
            four=3
        };
        /// <summary>
        /// The column the selector is in. setAward and load reset it to one, and updateSelector
        /// changes it.
        /// </summary>
        public ColumnState columnState;
        /// <summary>
        /// Set to 4 in load. It sizes the column array and bounds the draw loops.
        /// </summary>
        public int numColumns;

        /// <summary>
        /// The selected row within a column. Its value matches a box index, but only the first
        /// numBoxes rows are valid for a given column.
        /// </summary>
        public enum RowState
        {
            one=0,
            two=1,
            three=2,
            four=3,
            five=4,
            six=5,       
        };


        /// <summary>
        /// Unlocks an enemy-count award. It runs only when enemiesBeaten differs from the value
        /// seen on the previous call, and it returns the reward for the one box unlocked, or 0.
        /// Thresholds are checked from highest to lowest, and the method returns after the first
        /// unlock. For example, if enemiesBeaten jumps from 9 to 25, box 1 is unlocked and 40 is
        /// returned, while box 0 stays locked until the count changes again.
        /// </summary>
        public int checkEnemiesInGame(Game1 game1)
        {
            if (game1.singleKinetic.enemiesBeaten != game1.singleKinetic.oldEnemiesBeaten)
            {
                // The old value is saved before any unlock, so a call with an unchanged count does
                // nothing, even if a lower box is still locked.
                game1.singleKinetic.oldEnemiesBeaten = game1.singleKinetic.enemiesBeaten;
                // Each test also requires the box to be locked, so a box that is already earned is
                // skipped and the next lower threshold is tried.
                if (game1.singleKinetic.enemiesBeaten >= 200 && column[1].box[5].unlocked == false)
                {
                    column[1].box[5].unlocked = true;
                    return 1000;
                }

                if (game1.singleKinetic.enemiesBeaten >= 100 && column[1].box[4].unlocked == false)
                {
                    column[1].box[4].unlocked = true;
                    return 450;
                }

                if (game1.singleKinetic.enemiesBeaten >= 60 && column[1].box[3].unlocked == false)
                {
                    column[1].box[3].unlocked = true;
                    return 160;
                }

                if (game1.singleKinetic.enemiesBeaten >= 40 && column[1].box[2].unlocked == false)
                {
                    column[1].box[2].unlocked = true;
                    return 100;
                }

                if (game1.singleKinetic.enemiesBeaten >= 20 && column[1].box[1].unlocked == false)
                {
                    column[1].box[1].unlocked = true;
                    return 40;
                }

                if (game1.singleKinetic.enemiesBeaten >= 10 && column[1].box[0].unlocked == false)
                {
                    column[1].box[0].unlocked = true;
                    return 10;
                }
            }
            // Returned when the count is unchanged or when every met threshold is already
            // unlocked.
            return 0;
        }//end of checkEnemiesInGame


        /// <summary>
        /// Unlocks one score-rank award per call and returns the threshold it crossed, or 0.
        /// Nothing here checks for a change, so repeated calls step down through the ranks. For
        /// example, with a score of 60000, the first call unlocks box 1 and returns 50000, the
        /// second unlocks box 0 and returns 10000, and the third returns 0.
        /// </summary>
        public int checkHighScores(Game1 game1)
        {
            // The else-if chain tests from the top rank down, so the highest locked rank that the
            // score reaches wins.
            if (game1.singleKinetic.currentScore >= 1000000 && column[0].box[5].unlocked == false)
            {
                column[0].box[5].unlocked = true;
                return 1000000;
            }
            else if (game1.singleKinetic.currentScore >= 500000 && column[0].box[4].unlocked == false)
            {

                column[0].box[4].unlocked = true;
                return 500000;
            }
            else if (game1.singleKinetic.currentScore >= 150000 && column[0].box[3].unlocked == false)
            {
                column[0].box[3].unlocked = true;
                return 150000;
            }
            else if (game1.singleKinetic.currentScore >= 80000 && column[0].box[2].unlocked == false)
            {
                column[0].box[2].unlocked = true;
                return 80000;
            }
            else if (game1.singleKinetic.currentScore >= 50000 && column[0].box[1].unlocked == false)
            {
                column[0].box[1].unlocked = true;
                return 50000;
            }
            else if (game1.singleKinetic.currentScore >= 10000 && column[0].box[0].unlocked == false)
            {
                column[0].box[0].unlocked = true;
                return 10000;
            }
            // Reached when the score is below 10000 or every rank it meets is already unlocked.
            return 0;
        }// end of checkHighScores


        /// <summary>
        /// Unlocks the single column 3 award once currentScore reaches devScore, and returns
        /// devScore on that call only. Later calls return 0 because the box is no longer locked.
        /// </summary>
        public int checkDevScore(Game1 game1)
        {
            // Uses greater-or-equal here, while set uses strictly greater on the saved score.
            if (game1.singleKinetic.currentScore >= devScore && column[3].box[0].unlocked == false)
            {
                column[3].box[0].unlocked = true;
                return devScore;
            }
            return 0;

        }//end of checkDevScore

        /// <summary>
        /// Unlocks a revival award when shipsRevived has changed since the last call. It also
        /// raises the saved best value, then returns the number of the box unlocked (1 to 4), or 0.
        /// </summary>
        public int checkRevivals(Game1 game1)
        {
            if (game1.singleKinetic.shipsRevived != game1.singleKinetic.oldShipsRevived)
            {
                // Keeps the saved record as the largest count seen, so set can restore revival
                // awards from it later.
                if (game1.singleKinetic.shipsRevived > game1.score.sKineticHighScores.shipsRevived)
                {
                    game1.score.sKineticHighScores.shipsRevived = game1.singleKinetic.shipsRevived;
                }
                // Updating the old value means the unlock tests below run only once for each new
                // count.
                game1.singleKinetic.oldShipsRevived = game1.singleKinetic.shipsRevived;

                // Counts 1, 2 and 3 must match exactly. If the count skips from 0 to 2 between
                // calls, only box 1 is unlocked here; box 0 is left for set, which uses the saved
                // record.
                if (game1.singleKinetic.shipsRevived == 1 && column[2].box[0].unlocked == false)
                {
                    column[2].box[0].unlocked = true;
                    return 1;
                }

                if (game1.singleKinetic.shipsRevived == 2 && column[2].box[1].unlocked == false)
                {
                    column[2].box[1].unlocked = true;
                    return 2;
                }

                if (game1.singleKinetic.shipsRevived == 3 && column[2].box[2].unlocked == false)
                {
                    column[2].box[2].unlocked = true;
                    return 3;
                }

                // Any count of four or more unlocks the last box.
                if (game1.singleKinetic.shipsRevived >= 4 && column[2].box[3].unlocked == false)
                {
                    column[2].box[3].unlocked = true;
                    return 4;
                }
            }
            return 0;

        }//end of checkRevivals

        /// <summary>
        /// Restores the unlocked flags from the saved high scores, usually before the awards grid
        /// is shown. After each unlock it calls itself again. Each recursive call requires one more
        /// locked box to become unlocked, and no shown code locks a box again, so the recursion is
        /// bounded by the 17 boxes in the grid.
        /// </summary>
        public void set(Game1 game1) 
        {
            // These chains test from the lowest threshold up, so each recursion unlocks the next
            // rank. For example, 45 saved enemies unlock boxes 0, 1 and 2 over three nested calls.
            if (game1.score.sKineticHighScores.enemiesBeaten >= 10 && column[1].box[0].unlocked == false)
            {
                column[1].box[0].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.enemiesBeaten >= 20 && column[1].box[1].unlocked == false)
            {
                column[1].box[1].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.enemiesBeaten >= 40 && column[1].box[2].unlocked == false)
            {
                column[1].box[2].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.enemiesBeaten >= 60 && column[1].box[3].unlocked == false)
            {
                column[1].box[3].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.enemiesBeaten >= 100 && column[1].box[4].unlocked == false)
            {
                column[1].box[4].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.enemiesBeaten >= 200 && column[1].box[5].unlocked == false)
            {
                column[1].box[5].unlocked = true;
                set(game1);
            }

            /////////
            if (game1.score.sKineticHighScores.score[0] >= 10000 && column[0].box[0].unlocked == false)
            {
                // The score ranks use score[0] of the saved scores, with thresholds of 10000,
                // 50000, 90000, 150000, 500000 and 1000000.
                column[0].box[0].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.score[0] >= 50000 && column[0].box[1].unlocked == false)
            {
                column[0].box[1].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.score[0] >= 90000 && column[0].box[2].unlocked == false)
            {
                column[0].box[2].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.score[0] >= 150000 && column[0].box[3].unlocked == false)
            {
                column[0].box[3].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.score[0] >= 500000 && column[0].box[4].unlocked == false)
            {
                column[0].box[4].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.score[0] >= 1000000 && column[0].box[5].unlocked == false)
            {
                column[0].box[5].unlocked = true;
                set(game1);
            }

            /////////
            if (game1.score.sKineticHighScores.score[0] > devScore && column[3].box[0].unlocked == false)
            {
                // Requires the saved score to be strictly above devScore.
                column[3].box[0].unlocked = true;
                set(game1);
            }

            /////////
            if (game1.score.sKineticHighScores.shipsRevived >= 1 && column[2].box[0].unlocked == false)
            {
                // The revival ranks use the saved best count with greater-or-equal tests, so a
                // record of 3 unlocks boxes 0, 1 and 2.
                column[2].box[0].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.shipsRevived >= 2 && column[2].box[1].unlocked == false)
            {
                column[2].box[1].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.shipsRevived >= 3 && column[2].box[2].unlocked == false)
            {
                column[2].box[2].unlocked = true;
                set(game1);
            }
            else if (game1.score.sKineticHighScores.shipsRevived >= 4 && column[2].box[3].unlocked == false)
            {
                column[2].box[3].unlocked = true;
                set(game1);
            }

        }

        /// <summary>
        /// Moves the award selector with one directional input per call. The four
        /// game1.holdingRightTo... checks take the argument 0 and are tested in the order up, down,
        /// right, left, so only the first one that is true acts. Each move updates the column's
        /// rowState, repositions the selector and copies the new box's description into
        /// messageString. Up and down stay within a column and stop at its ends. Right and left
        /// change column and always land on row one.
        /// </summary>
        public void updateSelector(Game1 game1)
        {

            // The outer switch picks the current column; the inner switch picks that column's row.
            switch (columnState)
            {

                case ColumnState.one:
                    switch (column[0].rowState)
                    {
                        case RowState.one:
                            // Up on the top row does not move; it only re-places the selector and
                            // text on box 0.
                            if (game1.holdingRightToUp(0))
                            {
                                column[0].rowState = RowState.one;
                                selector.position(column[0].box[0].selectorX, column[0].box[0].selectorY);
                                messageString = column[0].box[0].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                // Down moves one row, so from row one the selector anchors on box
                                // 1 of the same column.
                                column[0].rowState = RowState.two;
                                selector.position(column[0].box[1].selectorX, column[0].box[1].selectorY);
                                messageString = column[0].box[1].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                // Moving right resets the new column to row one. From row four of
                                // column 0, for example, the selector goes to box 0 of column 1,
                                // not box 3.
                                columnState = ColumnState.two;
                                column[1].rowState = RowState.one;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                                messageString = column[1].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                // Left in the first column only reassigns the current column, so
                                // the selector does not move.
                                columnState = ColumnState.one;
                            }
                        break;
                        case RowState.two:
                            if (game1.holdingRightToUp(0))
                            {
                                column[0].rowState = RowState.one;
                                selector.position(column[0].box[0].selectorX, column[0].box[0].selectorY);
                                messageString = column[0].box[0].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[0].rowState = RowState.three;
                                selector.position(column[0].box[2].selectorX, column[0].box[2].selectorY);
                                messageString = column[0].box[2].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.two;
                                column[1].rowState = RowState.one;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                                messageString = column[1].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.one;
                            }
                        break;
                        case RowState.three:
                            if (game1.holdingRightToUp(0))
                            {
                                column[0].rowState = RowState.two;
                                selector.position(column[0].box[1].selectorX, column[0].box[1].selectorY);
                                messageString = column[0].box[1].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[0].rowState = RowState.four;
                                selector.position(column[0].box[3].selectorX, column[0].box[3].selectorY);
                                messageString = column[0].box[3].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.two;
                                column[1].rowState = RowState.one;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                                messageString = column[1].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.one;
                            }
                        break;
                        case RowState.four:
                            if (game1.holdingRightToUp(0))
                            {
                                column[0].rowState = RowState.three;
                                selector.position(column[0].box[2].selectorX, column[0].box[2].selectorY);
                                messageString = column[0].box[2].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[0].rowState = RowState.five;
                                selector.position(column[0].box[4].selectorX, column[0].box[4].selectorY);
                                messageString = column[0].box[4].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.two;
                                column[1].rowState = RowState.one;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                                messageString = column[1].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.one;
                            }
                        break;
                        case RowState.five:
                            if (game1.holdingRightToUp(0))
                            {
                                column[0].rowState = RowState.four;
                                selector.position(column[0].box[3].selectorX, column[0].box[3].selectorY);
                                messageString = column[0].box[3].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[0].rowState = RowState.six;
                                selector.position(column[0].box[5].selectorX, column[0].box[5].selectorY);
                                messageString = column[0].box[5].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.two;
                                column[1].rowState = RowState.one;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                                messageString = column[1].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.one;
                            }
                        break;
                        case RowState.six:
                            if (game1.holdingRightToUp(0))
                            {
                                column[0].rowState = RowState.five;
                                selector.position(column[0].box[4].selectorX, column[0].box[4].selectorY);
                                messageString = column[0].box[4].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                // Down on the last row of column 0 keeps the selector on box 5.
                                column[0].rowState = RowState.six;
                                selector.position(column[0].box[5].selectorX, column[0].box[5].selectorY);
                                messageString = column[0].box[5].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.two;
                                column[1].rowState = RowState.one;
                                messageString = column[1].box[0].description;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.one;
                            }
                        break;
                    }
                break;
                // The second column behaves like the first, and left here goes back to column 0
                // row one.
                case ColumnState.two:
                    switch (column[1].rowState)
                    {
                        case RowState.one:
                            if (game1.holdingRightToUp(0))
                            {
                                column[1].rowState = RowState.one;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                                messageString = column[1].box[0].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[1].rowState = RowState.two;
                                selector.position(column[1].box[1].selectorX, column[1].box[1].selectorY);
                                messageString = column[1].box[1].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.three;
                                column[2].rowState = RowState.one;
                                selector.position(column[2].box[0].selectorX, column[2].box[0].selectorY);
                                messageString = column[2].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                // Left always goes to row one of the previous column, whichever
                                // row was selected.
                                columnState = ColumnState.one;
                                column[0].rowState = RowState.one;
                                selector.position(column[0].box[0].selectorX, column[0].box[0].selectorY);
                                messageString = column[0].box[0].description;
                            }
                        break;
                        case RowState.two:
                            if (game1.holdingRightToUp(0))
                            {
                                column[1].rowState = RowState.one;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                                messageString = column[1].box[0].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[1].rowState = RowState.three;
                                selector.position(column[1].box[2].selectorX, column[1].box[2].selectorY);
                                messageString = column[1].box[2].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.three;
                                column[2].rowState = RowState.one;
                                selector.position(column[2].box[0].selectorX, column[2].box[0].selectorY);
                                messageString = column[2].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.one;
                                column[0].rowState = RowState.one;
                                selector.position(column[0].box[0].selectorX, column[0].box[0].selectorY);
                                messageString = column[0].box[0].description;
                            }
                        break;
                        case RowState.three:
                            if (game1.holdingRightToUp(0))
                            {
                                column[1].rowState = RowState.two;
                                selector.position(column[1].box[1].selectorX, column[1].box[1].selectorY);
                                messageString = column[1].box[1].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[1].rowState = RowState.four;
                                selector.position(column[1].box[3].selectorX, column[1].box[3].selectorY);
                                messageString = column[1].box[3].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.three;
                                column[2].rowState = RowState.one;
                                selector.position(column[2].box[0].selectorX, column[2].box[0].selectorY);
                                messageString = column[2].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.one;
                                column[0].rowState = RowState.one;
                                selector.position(column[0].box[0].selectorX, column[0].box[0].selectorY);
                                messageString = column[0].box[0].description;
                            }
                        break;
                        case RowState.four:
                            if (game1.holdingRightToUp(0))
                            {
                                column[1].rowState = RowState.three;
                                selector.position(column[1].box[2].selectorX, column[1].box[2].selectorY);
                                messageString = column[1].box[2].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[1].rowState = RowState.five;
                                selector.position(column[1].box[4].selectorX, column[1].box[4].selectorY);
                                messageString = column[1].box[4].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.three;
                                column[2].rowState = RowState.one;
                                selector.position(column[2].box[0].selectorX, column[2].box[0].selectorY);
                                messageString = column[2].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.one;
                                column[0].rowState = RowState.one;
                                selector.position(column[0].box[0].selectorX, column[0].box[0].selectorY);
                                messageString = column[0].box[0].description;
                            }
                        break;
                        case RowState.five:
                            if (game1.holdingRightToUp(0))
                            {
                                column[1].rowState = RowState.four;
                                selector.position(column[1].box[3].selectorX, column[1].box[3].selectorY);
                                messageString = column[1].box[3].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[1].rowState = RowState.six;
                                selector.position(column[1].box[5].selectorX, column[1].box[5].selectorY);
                                messageString = column[1].box[5].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.three;
                                column[2].rowState = RowState.one;
                                selector.position(column[2].box[0].selectorX, column[2].box[0].selectorY);
                                messageString = column[2].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.one;
                                column[0].rowState = RowState.one;
                                selector.position(column[0].box[0].selectorX, column[0].box[0].selectorY);
                                messageString = column[0].box[0].description;
                            }
                        break;
                        case RowState.six:
                            if (game1.holdingRightToUp(0))
                            {
                                column[1].rowState = RowState.five;
                                selector.position(column[1].box[4].selectorX, column[1].box[4].selectorY);
                                messageString = column[1].box[4].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[1].rowState = RowState.six;
                                selector.position(column[1].box[5].selectorX, column[1].box[5].selectorY);
                                messageString = column[1].box[5].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.three;
                                column[2].rowState = RowState.one;
                                selector.position(column[2].box[0].selectorX, column[2].box[0].selectorY);
                                messageString = column[2].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.one;
                                column[0].rowState = RowState.one;
                                selector.position(column[0].box[0].selectorX, column[0].box[0].selectorY);
                                messageString = column[0].box[0].description;
                            }
                        break;
                    }//end of inner switch
                break;
                // The third column has four boxes, so rows one to four are handled and the rows
                // five and six cases do nothing.
                case ColumnState.three:
                    switch (column[2].rowState)
                    {
                        case RowState.one:
                            if (game1.holdingRightToUp(0))
                            {
                                column[2].rowState = RowState.one;
                                selector.position(column[2].box[0].selectorX, column[2].box[0].selectorY);
                                messageString = column[2].box[0].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[2].rowState = RowState.two;
                                selector.position(column[2].box[1].selectorX, column[2].box[1].selectorY);
                                messageString = column[2].box[1].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.four;
                                column[3].rowState = RowState.one;
                                selector.position(column[3].box[0].selectorX, column[3].box[0].selectorY);
                                messageString = column[3].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.two;
                                column[1].rowState = RowState.one;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                                messageString = column[1].box[0].description;
                            }
                        break;
                        case RowState.two:
                            if (game1.holdingRightToUp(0))
                            {
                                column[2].rowState = RowState.one;
                                selector.position(column[2].box[0].selectorX, column[2].box[0].selectorY);
                                messageString = column[2].box[0].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[2].rowState = RowState.three;
                                selector.position(column[2].box[2].selectorX, column[2].box[2].selectorY);
                                messageString = column[2].box[2].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.four;
                                column[3].rowState = RowState.one;
                                selector.position(column[3].box[0].selectorX, column[3].box[0].selectorY);
                                messageString = column[3].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.two;
                                column[1].rowState = RowState.one;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                                messageString = column[1].box[0].description;
                            }
                        break;
                        case RowState.three:
                            if (game1.holdingRightToUp(0))
                            {
                                column[2].rowState = RowState.two;
                                selector.position(column[2].box[1].selectorX, column[2].box[1].selectorY);
                                messageString = column[2].box[1].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                column[2].rowState = RowState.four;
                                selector.position(column[2].box[3].selectorX, column[2].box[3].selectorY);
                                messageString = column[2].box[3].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.four;
                                column[3].rowState = RowState.one;
                                selector.position(column[3].box[0].selectorX, column[3].box[0].selectorY);
                                messageString = column[3].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.two;
                                column[1].rowState = RowState.one;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                                messageString = column[1].box[0].description;
                            }
                        break;
                        case RowState.four:
                            if (game1.holdingRightToUp(0))
                            {
                                column[2].rowState = RowState.three;
                                selector.position(column[2].box[2].selectorX, column[2].box[2].selectorY);
                                messageString = column[2].box[2].description;
                            }
                            else if (game1.holdingRightToDown(0))
                            {
                                // Down on row four keeps the selector on box 3, the last box in
                                // this column.
                                column[2].rowState = RowState.four;
                                selector.position(column[2].box[3].selectorX, column[2].box[3].selectorY);
                                messageString = column[2].box[3].description;
                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                columnState = ColumnState.four;
                                column[3].rowState = RowState.one;
                                selector.position(column[3].box[0].selectorX, column[3].box[0].selectorY);
                                messageString = column[3].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                columnState = ColumnState.two;
                                column[1].rowState = RowState.one;
                                selector.position(column[1].box[0].selectorX, column[1].box[0].selectorY);
                                messageString = column[1].box[0].description;
                            }
                        break;
                        case RowState.five:
                            
                        break;
                        case RowState.six:
                            
                        break;
                    }
                break;

                // The fourth column has one box. Only row one responds to input, and only to right
                // and left.
                case ColumnState.four:
                    switch (column[3].rowState)
                    {
                        case RowState.one:
                            // Up and down do nothing here, because there is no other row to move
                            // to.
                            if (game1.holdingRightToUp(0))
                            {
                                
                            }
                            else if (game1.holdingRightToDown(0))
                            {

                            }
                            else if (game1.holdingRightToRight(0))
                            {
                                // Right in the last column re-selects its only box, since there is
                                // no column beyond it.
                                columnState = ColumnState.four;
                                column[3].rowState = RowState.one;
                                selector.position(column[3].box[0].selectorX, column[3].box[0].selectorY);
                                messageString = column[3].box[0].description;
                            }
                            else if (game1.holdingRightToLeft(0))
                            {
                                // Left returns to row one of column 2.
                                columnState = ColumnState.three;
                                column[2].rowState = RowState.one;
                                selector.position(column[2].box[0].selectorX, column[2].box[0].selectorY);
                                messageString = column[2].box[0].description;
                            }
                        break;
                        case RowState.two:
                            
                        break;
                        case RowState.three:
                            
                        break;
                        case RowState.four:

                        break;
                        case RowState.five:

                        break;
                        case RowState.six:

                        break;
                    }
                break;
            }//end of outer switch
        }

        /// <summary>
        /// Loads every texture and font and builds the award grid. It must be called once before
        /// any draw, check or selector method, because those methods index column and draw the
        /// loaded textures. awardRect is set before the columns are built because Column.load
        /// offsets every box by it.
        /// </summary>
        public void load(ContentManager content)
        {

            // Each struct is assigned a fresh default value first, and its load then fills the
            // field in place.
            singleJump = new SingleJump();
            singleJump.load(content);
            multiKinetic = new MultiKineticStruct();
            multiKinetic.load(content);

            questionMark = content.Load<Texture2D>(@"SingleKinetic\questionMark");
            // This panel rectangle places the awardBox image and also sets the screen origin for
            // every award box and question mark.
            awardRect= new Rectangle(735,109,394,531);
            
            
            font = content.Load<SpriteFont>("AwardFont");
            messageString = "Locked";
            // Places the text 10 pixels inside the panel, at (745, 119).
            messageVector = new Vector2(awardRect.X + 10, awardRect.Y + 10);
 
            
            // The grid starts with the first column selected.
            columnState = ColumnState.one;
            numColumns = 4;
            column = new Column[numColumns];         
            for (int i = 0; i < numColumns; i++)
            {
                column[i] = new Column();

                // Passing i as whichColumn gives each column its own box set: 0 is score, 1 is
                // enemies, 2 is revivals and 3 is the single devScore award.
                column[i].load(content, i, awardRect);
                
            }  //end of column initialization


            ////initiates fullRect for background drawing
            fullRect = new Rectangle(0, 0, 1280, 720);

            ////loads other assets
            singleKinetic = new SingleKineticStruct();
            // The multiplayer draw also uses this struct's textures, so it is loaded even if only
            // multiplayer is shown.
            singleKinetic.load(content);

            skaStruct = new SingleKineticAwardStruct();
            // Must be loaded before setAward, because Selector.set reads its start coordinates.
            skaStruct.load(content);

            selector = new Selector();
            // The selector texture is loaded here. Its rectangle stays at (0, 0) until setAward or
            // updateSelector positions it.
            selector.load(content);

        }//end of load

        /// <summary>
        /// Resets the award view to the first box. The selector goes to the fixed start point,
        /// which is (680, 173) and sits 1 pixel left of and 3 pixels above where Selector.position
        /// would put it for box 0. Column 0 goes to row one and the text shows box 0's description.
        /// The other columns keep their previous rowState.
        /// </summary>
        public void setAward()
        {
            // Uses the fixed start point in skaStruct rather than box 0's anchor.
            selector.set(skaStruct);
            columnState = ColumnState.one;
            column[0].rowState = RowState.one;
            messageString = column[0].box[0].description;
            
            
        }

        /// <summary>
        /// Draws the single jump background across the whole screen, then the trial overlay on top
        /// of it when trial mode is on.
        /// </summary>
        public void drawSingleJump(SpriteBatch spriteBatch, bool trialModeOn)
        {
            spriteBatch.Draw(singleJump.back, fullRect, Color.White);

            // Drawn after the background, so the trial image covers it.
            if (trialModeOn == true)
            {
                spriteBatch.Draw(singleJump.trial, fullRect, Color.White);
            }
        }

        /// <summary>
        /// Draws only the trial overlay, on top of whatever has already been drawn in this batch.
        /// </summary>
        public void drawSingleJumpTrialCover(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(singleJump.trial, fullRect, Color.White);
        }

        /// <summary>
        /// Draws the single-player background, then the overlay for the current menu state. In the
        /// awards state it also draws the panel, the question-mark covers, the selector and the
        /// message text. Draw order sets layering, so the selector and the text are drawn last to
        /// sit on top.
        /// </summary>
        public void drawSingleKinetic(SpriteBatch spriteBatch,SingleKinetic.PreGameState preState)
        {
            // Always drawn first, so every state's overlay appears over it.
            spriteBatch.Draw(singleKinetic.background, fullRect, Color.White);

            switch (preState)
            {

                case SingleKinetic.PreGameState.play:
                    spriteBatch.Draw(singleKinetic.play, fullRect, Color.White);
                    break;


                case SingleKinetic.PreGameState.highScore:
                    spriteBatch.Draw(singleKinetic.highScore, fullRect, Color.White);
                    break;


                case SingleKinetic.PreGameState.expStore:
                    spriteBatch.Draw(singleKinetic.expStore, fullRect, Color.White);
                    break;
                    

                // The awards panel image goes into awardRect; the two full-screen images cover the
                // whole screen.
                case SingleKinetic.PreGameState.awards:
                    spriteBatch.Draw(singleKinetic.award, fullRect, Color.White);
                    spriteBatch.Draw(singleKinetic.awardBox, awardRect, Color.White);
                    spriteBatch.Draw(singleKinetic.yToShare, fullRect, Color.White);

                //draws the awards
                    for (int x = 0; x < numColumns; x++)
                    {
                        // numBoxes limits each column to the boxes it built, so column 3 draws at
                        // most one cover.
                        for (int j = 0; j < column[x].numBoxes; j++)
                        {
                            // Unlocked boxes get no cover, so the panel art under them shows
                            // through.
                            if (column[x].box[j].unlocked == false)
                            {
                                spriteBatch.Draw(questionMark,column[x].box[j].questionMark.rect,Color.White);
                            }

                        }                        
                    }
                    // Uses the selector's stored position, which stays at (0, 0) until setAward or
                    // updateSelector has run.
                    spriteBatch.Draw(selector.texture, selector.rect, Color.White);
                    spriteBatch.DrawString(font, messageString, messageVector, Color.Black);
                    break;
                
            }
        }//end of draw

        /// <summary>
        /// Draws the multiplayer background and the overlay for its menu state. Apart from the
        /// controllers overlay, it uses the single-player textures and the same shared award grid,
        /// selector and message. An award unlock or selector move shows the same way on both
        /// screens.
        /// </summary>
        public void drawMultiPlayerKinetic(SpriteBatch spriteBatch, MultiPlayerKinetic.PreGameState preState)
        {
            spriteBatch.Draw(multiKinetic.background, fullRect, Color.White);

            switch (preState)
            {
                // Only this state uses the multiplayer-specific overlay.
                case MultiPlayerKinetic.PreGameState.controllers:
                    spriteBatch.Draw(multiKinetic.controllers, fullRect, Color.White);
                break;
                // Reuses the single-player play overlay; the high score, store and awards states
                // below do the same.
                case MultiPlayerKinetic.PreGameState.play:
                    spriteBatch.Draw(singleKinetic.play, fullRect, Color.White);
                break;


                case MultiPlayerKinetic.PreGameState.highScore:
                    spriteBatch.Draw(singleKinetic.highScore, fullRect, Color.White);
                break;


                case MultiPlayerKinetic.PreGameState.expStore:
                    spriteBatch.Draw(singleKinetic.expStore, fullRect, Color.White);
                break;
                    

                case MultiPlayerKinetic.PreGameState.awards:
                    spriteBatch.Draw(singleKinetic.award, fullRect, Color.White);
                    spriteBatch.Draw(singleKinetic.awardBox, awardRect, Color.White);
                    spriteBatch.Draw(singleKinetic.yToShare, fullRect, Color.White);

                //draws the awards
                    for (int x = 0; x < numColumns; x++)
                    {
                        for (int j = 0; j < column[x].numBoxes; j++)
                        {
                            if (column[x].box[j].unlocked == false)
                            {
                                spriteBatch.Draw(questionMark, column[x].box[j].questionMark.rect, Color.White);
                            }
                        }
                    }
                    spriteBatch.Draw(selector.texture, selector.rect, Color.White);
                    spriteBatch.DrawString(font, messageString, messageVector, Color.Black);
                break;
            }
        }//end of draw
        
    }
}
