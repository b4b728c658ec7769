/*
 * Shows floating score popups for four point values, 500, 250, 5 and 120. Each value has a fixed
 * pool of text slots that drift left and fade out. Numbers forwards set, update and draw to all
 * four pools. load must run first, because it loads the one font every pool draws with and sizes
 * each pool's arrays. A popup appears when a pool's spawnOne is called, and it reuses the first
 * free slot.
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
    public class Numbers
    {
        //SPRITE VAR
        static SpriteFont font;

        //POINTS VAR
        public Point p_500, p_250, p_5, p_120;

        //RANDOM 
        static Random random = new Random();

        public void load(ContentManager content)
        {
            font = content.Load<SpriteFont>("NumberFont");
            p_500 = new Point(); p_500.load(content, 500);
            p_250 = new Point(); p_250.load(content, 250);
            p_5 = new Point(); p_5.load(content, 5);
            p_120 = new Point(); p_120.load(content, 120);
        }

        public void set()
        {
            p_500.set();
            p_250.set();
            p_5.set();
            p_120.set();
        }

        public void update()
        {
            p_500.update();
            p_250.update();
            p_5.update();
            p_120.update();
        }

        //DRAW
        public void draw(SpriteBatch spriteBatch)
        {
            p_500.draw(spriteBatch);
            p_250.draw(spriteBatch);
            p_5.draw(spriteBatch);
            p_120.draw(spriteBatch);
        }

        /// <summary>
        /// A value type holding array references. Its methods are called on the Numbers fields
        /// directly, so changes to numOf, intString and fader persist; a copied Point would share
        /// the arrays but not later changes to those fields.
        /// </summary>
        public struct Point
        {
            public int numOf; //HOW MANY ARE ON SCREEN AT ONE TIME
            public string intString;
            public Vector2[] position; //WHERE THE NUMBER IS ON SCREEN
            public Vector2[] speed; //HOW FAST THE NUMBERS IN TEH ARRAY ARE MOVING
            public Color[] color; //COLOR
            public bool[] alive; //IS THIS NUMBER ALIVE OR NOT
            public float[] alpha; //ALPHA DETERMINES THE TRANSPERENCE
            public int fader;

            //INITS EVRYTNING
            public void load(ContentManager content, int point)
            {
                //ESTABLISHES HOW MANY OF EACH NUMBER
                if (point == 500)
                {
                    // Pool sizes: 500 gets 5 slots, 250 gets 10, and any other value, including 5
                    // and 120, gets 30. A spawn while every slot is alive is dropped.
                    numOf = 5;
                }
                //SEE 500
                else if (point == 250)
                {
                    numOf = 10;
                }
                //SEE 500
                else
                {
                    numOf = 30;
                }

                // Alpha drops by 7 per update from 255. After 36 updates it is 3, which is not
                // above 7, so the popup dies on the 37th update unless it left the screen first.
                fader = 7;

                //ASSIGN THE STRING
                intString = point.ToString();

                //SETS ARRAYS
                position = new Vector2[numOf];
                speed = new Vector2[numOf];
                color = new Color[numOf];
                alive = new bool[numOf];
                alpha = new float[numOf];

                // Speed and color are rolled once per slot at load, not per spawn, so a reused
                // slot repeats its drift and color. Next's upper bound is exclusive, so vertical
                // speed is -5 to 4 and each color channel is 0 to 254.
                for (int i = 0; i < numOf; i++)
                {
                    position[i] = Vector2.Zero; //POSITION
                    //SPEED
                    speed[i].X = -8;
                    speed[i].Y = random.Next(-5, 5);
                    //COLORS
                    color[i].A = 255;
                    color[i].R = (byte)random.Next(0, 255);
                    color[i].B = (byte)random.Next(0, 255);
                    color[i].G = (byte)random.Next(0, 255);
                }
            }

            public void set()
            {
                // Marks every slot free without touching position or alpha, which spawnOne resets
                // on reuse.
                for (int i = 0; i < numOf; i++)
                {
                    alive[i] = false;
                }
            }

            //SPAWN ONE OF THESE NUMBERS
            public void spawnOne(int x, int y)
            {
                // Takes the lowest-index free slot. If all slots are alive, the call returns with
                // nothing spawned. The text is placed 25 pixels left of the given x.
                for (int i = 0; i < numOf; i++)
                {
                    if (alive[i] == false)
                    {
                        alive[i] = true;
                        position[i].X = x - 25;
                        position[i].Y = y;
                        alpha[i] = 255;
                        return;
                    }
                }
            }

            //updates THE NUMBERS
            public void update()
            {
                // Each live slot moves first and is then tested, and leaving the screen takes
                // priority over fading. For example, spawned at x = 100, the text starts at 75 and
                // passes -20 on the 12th update (75 − 96 = −21), long before alpha runs out.
                for (int i = 0; i < numOf; i++)
                {
                    //IF THE NUMBER IS ALIVE
                    if (alive[i])
                    {
                        //MOVE THE NUMBER BY SPEED
                        position[i] += speed[i];

                        //IF GOES OFF THE SCREEN, KILL
                        if (position[i].X < -20)
                        {
                            alive[i] = false;
                        }
                        else if (alpha[i] > fader)
                        {
                            alpha[i] -= fader;
                        }
                        else
                        {
                            alive[i] = false;
                        }
                    }
                }
            }

            //DRAWS EVRYTHING
            public void draw(SpriteBatch spriteBatch)
            {
                for (int i = 0; i < numOf; i++)
                {
                    //IF ITS ALIVE, draw IT
                    if (alive[i])
                    {
                        // Multiplying the color by alpha/255 scales all four channels, so the text
                        // fades as alpha falls; at 255 it draws in full color.
                        spriteBatch.DrawString(font, intString, position[i], color[i] * (alpha[i] / 255f));
                    }
                }
            }

        }
    }
}
