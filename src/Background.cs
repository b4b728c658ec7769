/*
 * Draws a scrolling, color-shifting backdrop for a 1280x720 screen: a fixed full-screen texture,
 * two parallax layers of paired panels that wrap around, a tinted full-screen fill under a row of
 * bobbing black buildings that scroll left and respawn on the right, and a white overlay that
 * fades in and out. `load` must run first; it loads the overlay, then the buildings via
 * `loadBuildings`, then the textures and panels. Each frame the caller is expected to drive
 * `changeColor`, `moveBuildings` and `updateBuilding` and then draw. `changeColor` eases the layer
 * tints toward a randomly chosen pair of target colors, and those tints are then used by both
 * `draw` and `drawBuildings`.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace Kinetic_Kube_S_Xbox
{
    public class Background
    {
        /// <summary>
        /// White full-screen overlay; being a struct field, calls such as grayScreen.load change
        /// this stored copy directly.
        /// </summary>
        public GrayScreen grayScreen;
        public Rectangle fullRect;
        Color greenColor; // 49,255,8
        Color pinkColor;// 255,22,252
        /// <summary>
        /// backColor eases toward targetColor2, while midColor and frontColor both ease toward
        /// targetColor in changeColor.
        /// </summary>
        public Color backColor;
        public Color midColor;
        public Color frontColor;

        public Texture2D funkyBack;
        public Texture2D backTextureOne;
        public Texture2D frontTextureOne;
        public Texture2D backTextureTwo;
        public Texture2D frontTextureTwo;
        public Texture2D whiteTexture;
        /// <summary>
        /// backRect holds the fixed backdrop; each mid and front pair is laid side by side 1280
        /// apart so one panel always fills the gap left by the other.
        /// </summary>
        public Rectangle backRect;
        public Rectangle midRect;
        public Rectangle frontRect;
        public Rectangle midRect2;
        public Rectangle frontRect2;
        public Color targetColor;
        public Color targetColor2;

        /// <summary>
        /// Opacities on a 0-255 scale, divided by 255 at draw time: 153 gives 0.6 and 216 gives
        /// about 0.85.
        /// </summary>
        public float midAlpha;
        public float frontAlpha;

        //random time for color changing mechanism
        public int timer;
        /// <summary>
        /// timer counts up to timerCap between target picks; randomHolder holds the last roll, 1 to
        /// 8.
        /// </summary>
        public int timerCap;
        public int randomHolder;
        /// <summary>
        /// Maximum change per color channel per changeColor call.
        /// </summary>
        public int colorSpeed;
        


        public Texture2D blackBuilding;
        public int numBuildings;
        public BlackBuildings[] buildings;
        public BuildingController buildingController;

        /// <summary>
        /// One generator shared by all instances, so sequences don't repeat between objects created
        /// close together.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// Sets the random ranges and builds the building array; must run before setBuildings or
        /// updateBuilding, which index into it. Every building starts dead and rising, with a step
        /// of 4 pixels per call.
        /// </summary>
        public void loadBuildings(ContentManager content)
        {
            greenColor = new Color(49, 255, 8, 255);
            pinkColor = new Color(255, 22, 252, 255);

            blackBuilding = content.Load<Texture2D>("Background\\black");
            numBuildings = 8;
            buildingController = new BuildingController();
            buildingController.minHeight = 65;
            buildingController.maxHeight = 320;
            buildingController.maxWidth = 120;
            buildingController.minWidth = 50;
            buildingController.minSpeed = 2;
            buildingController.maxSpeed = 8;
            buildingController.maxShrink = 90;
            buildingController.minShrink = 45;

            //create and start all the buildings
            buildings = new BlackBuildings[numBuildings];
            for (int i = 0; i < numBuildings; i++)
            {
                buildings[i] = new BlackBuildings();
                // Drawn size is 70% of the texture, truncated to int: a 200x400 texture gives
                // 140x280.
                buildings[i].rect = new Rectangle(0, 0, (int)(blackBuilding.Width*.7f), (int)(blackBuilding.Height *.7f));
                buildings[i].alive = false;
                buildings[i].shrinkBool = true;
                buildings[i].shrinkInt = 0;
                buildings[i].shrinkRate = 4;
            }
            

        }


        /// <summary>
        /// Lays out all buildings alive in a row: the first at X between 50 and 119, each later one
        /// at the previous one's right edge plus another gap in that range. Random.Next excludes
        /// its upper bound, so speeds run 2 to 7 and shrink caps 45 to 89.
        /// </summary>
        public void setBuildings()
        {

            //set the first building
            buildings[0].rect.X = solveBuildingX();
            buildings[0].rect.Y = solveBuildingY();
            buildings[0].speed = random.Next(buildingController.minSpeed, buildingController.maxSpeed);
            buildings[0].alive = true;
            buildings[0].shrinkCap = random.Next(buildingController.minShrink, buildingController.maxShrink);


            for (int i = 1; i < numBuildings; i++)
            {
                // Reads the previous element's Right, so the loop order from index 1 upward
                // matters.
                buildings[i].rect.X = buildings[i - 1].rect.Right + solveBuildingX();
                buildings[i].rect.Y = solveBuildingY();
                buildings[i].speed = random.Next(buildingController.minSpeed, buildingController.maxSpeed);
                buildings[i].alive = true;
                buildings[i].shrinkCap = random.Next(buildingController.minShrink, buildingController.maxShrink);
            }
        }

        public int solveBuildingX()
        {
            return random.Next(buildingController.minWidth, buildingController.maxWidth);
        }

        public int solveBuildingY()
        {
            return random.Next(buildingController.minHeight, buildingController.maxHeight);
        }

        /// <summary>
        /// Bobs building i vertically by up to shrinkRate pixels per call. shrinkInt counts pixels
        /// moved in the current direction; once it reaches shrinkCap, that call resets it and flips
        /// shrinkBool, moving nothing. With a cap of 60 and a rate of 4, a building rises 60 pixels
        /// over 15 calls, pauses for one call, then sinks the same way.
        /// </summary>
        public void buildingShrink(int i)
        {
            if (buildings[i].shrinkBool) // if it is going up
            {

                for( int k = 0; k < buildings[i].shrinkRate; k++)
                {
                    if (buildings[i].shrinkInt < buildings[i].shrinkCap)
                    {
                        buildings[i].shrinkInt++;
                        buildings[i].rect.Y--;

                        // Reaching Y of -20 or above the screen top ends the rise early and starts
                        // the descent.
                        if (buildings[i].rect.Y <= -20)
                        {
                            // great its offscreen
                            buildings[i].shrinkInt = 0;
                            buildings[i].shrinkBool = false;
                            break;
                        }
                    }
                    else
                    {
                        buildings[i].shrinkInt = 0;
                        buildings[i].shrinkBool = false;
                        break;
                    }
                }
                


            }
            else // if it goes down
            {

                for (int k = 0; k < buildings[i].shrinkRate; k++)
                {
                    if (buildings[i].shrinkInt < buildings[i].shrinkCap)
                    {
                        buildings[i].shrinkInt++;
                        buildings[i].rect.Y++;

                        // Same test as the rising branch; while sinking Y only grows, and a hit
                        // here keeps shrinkBool false.
                        if (buildings[i].rect.Y <= -20)
                        {
                            // great its offscreen
                            buildings[i].shrinkInt = 0;
                            buildings[i].shrinkBool = false;
                            break;
                        }
                    }
                    else
                    {
                        buildings[i].shrinkInt = 0;
                        buildings[i].shrinkBool = true;
                        break;
                    }
                }


            } // it ifs down
        } // building shirnk

        /// <summary>
        /// Moves each live building left by its speed and bobs it. Once its right edge passes X 0
        /// it is marked dead, and on the next call it respawns off the right edge at 1280 + 0..49 +
        /// 50..119 with a new height and speed. shrinkCap and the bob state are kept from before.
        /// </summary>
        public void updateBuilding()
        {
            for (int i = 0; i < numBuildings; i++)
            {
                // Index 0 takes the same respawn and move steps as every other index.
                if (i == 0) // this one is special
                {
                    if (!buildings[i].alive)
                    {
                        buildings[i].rect.X = 1280 + random.Next(0, 50) + solveBuildingX();
                        buildings[i].rect.Y = solveBuildingY();
                        buildings[i].speed = random.Next(buildingController.minSpeed, buildingController.maxSpeed);
                        buildings[i].alive = true;
                    }
                    else
                    {
                        // Array elements are structs, so buildings[i].rect.X -= ... changes the
                        // stored element in place.
                        buildings[i].rect.X -= buildings[i].speed;
                        buildingShrink(i);

                        if (buildings[i].rect.Right <= 0)
                        {
                            buildings[i].alive = false;
                        }
                    }
                }
                else
                {
                    if (!buildings[i].alive)
                    {
                        buildings[i].rect.X = 1280 + random.Next(0, 50) + solveBuildingX();
                        buildings[i].rect.Y = solveBuildingY();
                        buildings[i].speed = random.Next(buildingController.minSpeed, buildingController.maxSpeed);
                        buildings[i].alive = true;
                    }
                    else
                    {
                        buildings[i].rect.X -= buildings[i].speed;
                        buildingShrink(i);

                        if (buildings[i].rect.Right <= 0)
                        {
                            buildings[i].alive = false;
                        }
                    }
                }


            }



        }

        /// <summary>
        /// The full-screen fill uses frontColor, so it follows the same eased tint as the front
        /// layer; the buildings are drawn untinted on top. whiteTexture is assigned in load, so
        /// load must have run.
        /// </summary>
        public void drawBuildings(SpriteBatch spriteBatch)
        {
             spriteBatch.Draw(whiteTexture, fullRect, frontColor);
            for (int i = 0; i < numBuildings; i++)
            {
                    spriteBatch.Draw(blackBuilding, buildings[i].rect, Color.White);

            }



        }
        /// <summary>
        /// Per-building state; shrinkRate, shrinkCap and shrinkInt drive the vertical bobbing in
        /// buildingShrink.
        /// </summary>
        public struct BlackBuildings
        {
            public Rectangle rect;
            public bool alive;
            public int speed;

            public int shrinkRate;

            public bool shrinkBool; // true - going up, false - going down
            public int shrinkCap;
            public int shrinkInt;
        }

        /// <summary>
        /// Random ranges for building placement; each max is an exclusive upper bound for
        /// Random.Next.
        /// </summary>
        public struct BuildingController
        {
            public int minWidth;
            public int maxWidth;
            public int minHeight;
            public int maxHeight;
            public int minSpeed;
            public int maxSpeed;
            public int minShrink;
            public int maxShrink;
        }

        public struct GrayScreen
        {
            public Texture2D whiteTexture;
            public Rectangle rect;
            public Color color;
            public float alpha;
            public int fadeInt;

            /// <summary>
            /// Starts fully transparent, with a fade step of 5 alpha units per call.
            /// </summary>
            public void load(ContentManager content)
            {
                rect = new Rectangle(0, 0, 1280, 720);
                color = Color.White;
                fadeInt = 5; // the speed of opacity change
                alpha = 0;
                whiteTexture = content.Load<Texture2D>("whitebox");
            }

            public void set()
            {
                alpha = 0;
            }

            /// <summary>
            /// Raises alpha by 1 up to fadeInt times and returns true only when a step finds alpha
            /// already at 255. From 0 with a step of 5, the 51st call reaches 255 and returns
            /// false, and the 52nd returns true.
            /// </summary>
            public bool fadeIn()
            {
                for (int k = 0; k < fadeInt; k++)
                {
                    if (alpha < 255)
                    {
                        alpha += 1;
                    }
                    else
                    {
                        return true;
                    }
                }

                return false;

            }

            /// <summary>
            /// Mirror of fadeIn: returns true only on a call that finds alpha already at 0 during
            /// its steps.
            /// </summary>
            public bool fadeOut()
            {
                for (int k = 0; k < fadeInt; k++)
                {
                    if (alpha > 0)
                    {
                        alpha -= 1;
                    }
                    else
                    {
                        //all good
                        return true;

                    }
                }

                return false;
            }

            /// <summary>
            /// With turnOn the overlay is always drawn, even at alpha 0; otherwise it is drawn only
            /// while some alpha remains, so a fade-out can finish after it is switched off.
            /// </summary>
            public void draw(SpriteBatch spriteBatch, bool turnOn)
            {

                if (turnOn)
                {
                    // Multiplying the color by alpha/255 scales all four channels, the
                    // premultiplied form SpriteBatch blends by default.
                    spriteBatch.Draw(whiteTexture, rect, color * (alpha / 255.0f));

                }
                else
                {
                    if (alpha > 0)
                    {
                        spriteBatch.Draw(whiteTexture, rect, color * (alpha / 255.0f));
                    }
                }


            } // draw


        }
        /// <summary>
        /// Order matters here: the buildings load before whiteTexture is assigned, so drawBuildings
        /// is safe only after this whole method returns.
        /// </summary>
        public void load(ContentManager content)
        {
            grayScreen = new GrayScreen();
            grayScreen.load(content);
            // buildings
            loadBuildings(content);

            fullRect = new Rectangle(0, 0, 1280, 720);
            backColor = Color.Red;
            midColor = Color.White;
            frontColor = Color.White;

            whiteTexture = content.Load<Texture2D>("whitebox");
            funkyBack = content.Load<Texture2D>("Background\\funkyScroller");
            backTextureOne = content.Load<Texture2D>("Background\\backBackOne");
            frontTextureOne = content.Load<Texture2D>("Background\\frontBackOne");
            backTextureTwo = content.Load<Texture2D>("Background\\backBackTwo");
            frontTextureTwo = content.Load<Texture2D>("Background\\frontBackTwo");

            backRect = new Rectangle(0, 0, 1280, 720);
            midRect = new Rectangle(0, 0, 1280, 720);
            frontRect = new Rectangle(0, 0, 1280, 720);
            midRect2 = midRect;
            // The second panel of each pair starts one screen width to the right of the first.
            midRect2.X += 1280;
            frontRect2 = frontRect;
            frontRect2.X += 1280;

            midAlpha = 153.0f;
            frontAlpha = 216.0f;

            // timer starts equal to timerCap, so the first changeColor call picks a target
            // immediately.
            timer = 180;
            timerCap = 180;

            targetColor = Color.Pink;
            targetColor2 = Color.Tomato;
            randomHolder = 0;
            colorSpeed = 2;

        }

        /// <summary>
        /// Counts timer up once per call and picks a new random target pair when it reaches
        /// timerCap; with a cap of 180 that happens every 181 calls. Each call also steps every
        /// channel of the three tints by up to colorSpeed toward its target.
        /// </summary>
        public void changeColor()
        {

            // set the target
            if (timer >= timerCap)
            {
                timer = 0;
                //random target
                randomHolder = random.Next(1, 9);
                if (randomHolder <= 1)
                {
                    targetColor2 = Color.Purple;
                    targetColor = Color.Orange;
                }
                else if (randomHolder <= 2)
                {
                    targetColor = Color.White;
                    targetColor2 = Color.Orange;
                }
                else if (randomHolder <= 3)
                {

                    targetColor = Color.PaleVioletRed;
                    targetColor2 = Color.YellowGreen;
                }
                else if (randomHolder <= 4)
                {
                    targetColor = greenColor;
                    targetColor2 = Color.Red;
                }
                else if (randomHolder <= 5)
                {
                    targetColor = Color.CornflowerBlue;
                    targetColor2 = Color.Red;
                }
                else if (randomHolder <= 6)
                {
                    targetColor = Color.Aqua;
                    targetColor2 = Color.Blue;

                }
                else if (randomHolder <= 7)
                {
                    targetColor = Color.Silver;
                    targetColor2 = Color.White;
                }
                else
                {
                    targetColor = Color.Beige;
                    targetColor2 = Color.Green;
                }
            }
            else
            {
                timer++;
            }

            //fade it in
            for (int k = 0; k < colorSpeed; k++)
            {
                // Channels are bytes, so each step moves by exactly 1 and stops on equality, which
                // keeps a channel from wrapping past 0 or 255. A channel at 100 with target 103
                // and speed 2 reaches 102 this call and 103 the next.
                if (frontColor.R < targetColor.R)
                {
                    frontColor.R += 1;
                }
                else if (frontColor.R > targetColor.R)
                {
                    frontColor.R -= 1;
                }


                if (frontColor.B < targetColor.B)
                {
                    frontColor.B += 1;
                }
                else if (frontColor.B > targetColor.B)
                {
                    frontColor.B -= 1;
                }

                if (frontColor.G < targetColor.G)
                {
                    frontColor.G += 1;
                }
                else if (frontColor.G > targetColor.G)
                {
                    frontColor.G -= 1;
                }

                //mid color
                if (midColor.R < targetColor.R)
                {
                    midColor.R += 1;
                }
                else if (midColor.R > targetColor.R)
                {
                    midColor.R -= 1;
                }


                if (midColor.B < targetColor.B)
                {
                    midColor.B += 1;
                }
                else if (midColor.B > targetColor.B)
                {
                    midColor.B -= 1;
                }

                if (midColor.G < targetColor.G)
                {
                    midColor.G += 1;
                }
                else if (midColor.G > targetColor.G)
                {
                    midColor.G -= 1;
                }

                //back color
                if (backColor.G < targetColor2.G)
                {
                    backColor.G += 1;
                }
                else if (backColor.G > targetColor2.G)
                {
                    backColor.G -= 1;
                }

                if (backColor.R < targetColor2.R)
                {
                    backColor.R += 1;
                }
                else if (backColor.R > targetColor2.R)
                {
                    backColor.R -= 1;
                }


                if (backColor.B < targetColor2.B)
                {
                    backColor.B += 1;
                }
                else if (backColor.B > targetColor2.B)
                {
                    backColor.B -= 1;
                }
            }


        }// chagnecolor

        /// <summary>
        /// Scrolls the mid pair 1 pixel and the front pair 2 pixels left per call for a parallax
        /// effect. A panel whose right edge reaches 0 jumps to X 1280, right after its partner,
        /// which is then at X 0. The pair stays 1280 apart, so the two panels never wrap in the
        /// same call and else-if is enough.
        /// </summary>
        public void moveBuildings()
        {
            //back
            midRect.X -= 1;
            midRect2.X -= 1;

            if (midRect.Right <= 0)
            {
                midRect.X = 1280;
            }
            else if (midRect2.Right <= 0)
            {
                midRect2.X = 1280;
            }

            //front
            frontRect.X -= 2;
            frontRect2.X -= 2;

            if (frontRect.Right <= 0)
            {
                frontRect.X = 1280;
            }
            else if (frontRect2.Right <= 0)
            {
                frontRect2.X = 1280;
            }




        }
        /// <summary>
        /// Draw order sets the layering: the opaque backdrop first, then the translucent mid
        /// panels, then the front panels.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(funkyBack, backRect, Color.White);
            spriteBatch.Draw(backTextureOne, midRect, midColor * ((midAlpha / 255.0f)));
            spriteBatch.Draw(backTextureTwo, midRect2, midColor * (midAlpha / 255.0f));
            spriteBatch.Draw(frontTextureOne, frontRect, frontColor * (frontAlpha / 255.0f));
            spriteBatch.Draw(frontTextureTwo, frontRect2, frontColor * (frontAlpha / 255.0f));

        }
    } // class


} // namespace
