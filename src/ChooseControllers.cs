/*
 * Runs the controller sign-up screen where extra gamepads claim player slots 1 to 3 in order,
 * while slot 0 keeps the pad recorded in game1.playerIndex[0]. update polls every pad each frame
 * and moves chooseState through the slots, writing padAlive and playerIndex on game1 and switching
 * the icon frame in ButtonCenter. The draw methods read that shared state to show a "press X"
 * prompt at the slot being filled and each slot's controller icon, using one of three screen
 * layouts.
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
    public class ChooseControllers
    {
        public ButtonCenter controllerCenter;
        /// <summary>
        /// Which slot is being filled next; it only moves forward, until player one's Y resets it
        /// to chooseTwo.
        /// </summary>
        public ChooseState chooseState;
        
        public void load(ContentManager content)
        {
            controllerCenter = new ButtonCenter();
            controllerCenter.load(content);

            chooseState = ChooseState.chooseTwo;
        }

        /// <summary>
        /// Called once per frame with game1.pad and game1.oldPad holding this frame's and last
        /// frame's states for player one.
        /// </summary>
        public void update(Game1 game1)
        {
            // Acts only on the frame Y goes down, because last frame's state must still be
            // released, so holding Y resets once.
            if (game1.pad[0].Buttons.Y == ButtonState.Pressed &&
                game1.oldPad[0].Buttons.Y == ButtonState.Released)
            {
                // Frees slots 1 to 3 and returns their icons to the cpu frame; slot 0 is never
                // touched.
                for (int i = 1; i < 4; i++)
                {
                    chooseState = ChooseState.chooseTwo;
                    game1.padAlive[i] = false;
                    controllerCenter.resetAll(0);
                }
            }
            else
            {
                // Reads all four pads directly, skipping the one that already belongs to player
                // one.
                for (PlayerIndex pi = PlayerIndex.One; pi <= PlayerIndex.Four; pi++)
                {
                    GamePadState pad = GamePad.GetState(pi);
                    if (pi != game1.playerIndex[0])
                    {
                        switch (chooseState)
                        {
                            case ChooseState.chooseTwo:
                                // Once slot 1 is taken, the next pad polled moves the state on,
                                // which may happen in the same frame.
                                if (!game1.padAlive[1])
                                {
                                    if (pad.Buttons.X == ButtonState.Pressed)
                                    {
                                        game1.padAlive[1] = true;
                                        game1.playerIndex[1] = pi;
                                        controllerCenter.changeCenter(1, pi);
                                        game1.setBigVibration(pi, 2.5f);
                                    }
                                }
                                else
                                {
                                    chooseState = ChooseState.chooseThree;
                                }

                                break;
                            case ChooseState.chooseThree:
                                // A pad that already owns slot 1 cannot also claim slot 2.
                                if (pi != game1.playerIndex[1])
                                {
                                    if (!game1.padAlive[2])
                                    {
                                        if (pad.Buttons.X == ButtonState.Pressed)
                                        {
                                            game1.padAlive[2] = true;
                                            game1.playerIndex[2] = pi;
                                            controllerCenter.changeCenter(2, pi);
                                            game1.setBigVibration(pi, 2.5f);
                                        }
                                    }
                                    else
                                    {
                                        chooseState = ChooseState.chooseFour;
                                    }
                                }

                                break;
                            case ChooseState.chooseFour:
                                // Slot 3 is closed to the pads that own slots 1 and 2.
                                if (game1.playerIndex[1] != pi && game1.playerIndex[2] != pi)
                                {
                                    if (!game1.padAlive[3])
                                    {
                                        if (pad.Buttons.X == ButtonState.Pressed)
                                        {
                                            game1.padAlive[3] = true;
                                            game1.playerIndex[3] = pi;
                                            controllerCenter.changeCenter(3, pi);
                                            game1.setBigVibration(pi, 2.5f);
                                        }
                                    }
                                    else
                                    {
                                        chooseState = ChooseState.done;
                                    }
                                }

                                break;
                            case ChooseState.done:

                                break;
                        }
                    }
                }   
            }
        }

        /// <summary>
        /// Lobby layout: the prompt appears only over the slot being filled, then all four
        /// controller icons are drawn.
        /// </summary>
        public void drawControllers(SpriteBatch spriteBatch)
        {
            switch (chooseState)
            {
                case ChooseState.chooseTwo:
                    spriteBatch.Draw(controllerCenter.pressX, controllerCenter.xRect[1], Color.White);
                    break;
                case ChooseState.chooseThree:
                    spriteBatch.Draw(controllerCenter.pressX, controllerCenter.xRect[2], Color.White);
                    break;
                case ChooseState.chooseFour:
                    spriteBatch.Draw(controllerCenter.pressX, controllerCenter.xRect[3], Color.White);
                    break;
                case ChooseState.done:

                    break;
            }

            // Each icon shows the strip frame picked by its sourceRect, which is the cpu frame
            // until a pad claims that slot.
            for (int i = 0; i < 4; i++)
            {
                spriteBatch.Draw(controllerCenter.texture, controllerCenter.controllerRect[i],
                                controllerCenter.sourceRect[i], Color.White);
            }
        }

        /// <summary>
        /// Same icons and frames as drawControllers but at the equipmentRect positions, with no
        /// prompt.
        /// </summary>
        public void drawEquipment(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < 4; i++)
            {
                spriteBatch.Draw(controllerCenter.texture, controllerCenter.equipmentRect[i],
                                controllerCenter.sourceRect[i], Color.White);
            }
        }

        /// <summary>
        /// Layout used by the kinetic screens; its prompt and icon positions come from kineticXRect
        /// and kineticRect.
        /// </summary>
        public void drawControllersKinetic(SpriteBatch spriteBatch)
        {
            switch (chooseState)
            {
                case ChooseState.chooseTwo:
                    spriteBatch.Draw(controllerCenter.pressX, controllerCenter.kineticXRect[1], Color.White);
                    break;
                case ChooseState.chooseThree:
                    spriteBatch.Draw(controllerCenter.pressX, controllerCenter.kineticXRect[2], Color.White);
                    break;
                case ChooseState.chooseFour:
                    spriteBatch.Draw(controllerCenter.pressX, controllerCenter.kineticXRect[3], Color.White);
                    break;
                case ChooseState.done:

                    break;
            }

            for (int i = 0; i < 4; i++)
            {
                spriteBatch.Draw(controllerCenter.texture, controllerCenter.kineticRect[i],
                                controllerCenter.sourceRect[i], Color.White);
            }
        }

        /// <summary>
        /// Holds the icon strip and per-slot draw rectangles; load must run first, because it
        /// creates the arrays and sets their positions.
        /// </summary>
        public struct ButtonCenter
        {
            public Texture2D pressX;
            public Rectangle[] xRect;


            public float scale;
            public Texture2D texture;
            public int numberOf;
            public Rectangle[] controllerRect;
            public Rectangle[] equipmentRect;
            public Rectangle[] sourceRect;
            public Rectangle[] kineticRect;
            public Rectangle[] kineticXRect;

            public int cpu;
            public int one;
            public int two;
            public int three;
            public int four;

            public void load(ContentManager content)
            {
                pressX = content.Load<Texture2D>("multiSurvival\\controllers\\pressX");
                
                // X offsets into the icon strip for each frame; changeCenter and resetAll write
                // these into sourceRect.
                cpu = 0;
                one = 103;
                two = 205;
                three = 307;
                four = 409;

                scale = 1f;
                texture = content.Load<Texture2D>("multiSurvival\\controllers\\controlQuadrant");
                numberOf = 4;
                controllerRect = new Rectangle[4];
                equipmentRect = new Rectangle[4];
                sourceRect = new Rectangle[4];
                xRect = new Rectangle[4];

                kineticRect = new Rectangle[4];
                kineticXRect = new Rectangle[4];

                for (int i = 0; i < 4; i++)
                {
                    xRect[i] = new Rectangle(0, 0, pressX.Width, pressX.Height);
                    // The strip holds five equal frames side by side, so one frame is a fifth of
                    // the texture's width.
                    controllerRect[i] = new Rectangle(0, 0, (int)(scale * texture.Width / 5),
                                                      (int)(scale * texture.Height));
                    equipmentRect[i] = controllerRect[i];
                    sourceRect[i] = new Rectangle(0, 0, texture.Width / 5, texture.Height);

                    kineticRect[i] = controllerRect[i];
                    kineticXRect[i] = xRect[i];
                }

                kineticRect[0].X = 622;
                kineticRect[0].Y = 73;
                kineticRect[1].X = 932;
                kineticRect[1].Y = 142;
                kineticRect[2].X = 677;
                kineticRect[2].Y = 418;
                kineticRect[3].X = 932;
                kineticRect[3].Y = 418;

                // Moves slots 1 to 3 of the kinetic layout 55 pixels left after their base
                // positions are set; slot 0 stays put.
                for (int i = 1; i < 4; i++)
                {
                    kineticRect[i].X -= 55;
                }

                // Right and bottom edges land at 0, so slot 0's prompt lies fully off-screen.
                kineticXRect[0].X = -kineticXRect[0].Width;
                kineticXRect[0].Y = -kineticXRect[0].Height;
                kineticXRect[1].X = 896;
                kineticXRect[1].Y = 252;
                kineticXRect[2].X = 622;
                kineticXRect[2].Y = 529;
                kineticXRect[3].X = 896;
                kineticXRect[3].Y = 529;

                xRect[1].X = 465;
                xRect[1].Y = 282;
                xRect[2].X = 698;
                xRect[2].Y = 282;
                xRect[3].X = 935;
                xRect[3].Y = 282;
                controllerRect[0].X = 990;
                controllerRect[0].Y = 474;
                controllerRect[1].X = 517;
                controllerRect[1].Y = 174;
                controllerRect[2].X = 746;
                controllerRect[2].Y = 174;
                controllerRect[3].X = 984;
                controllerRect[3].Y = 174;
                equipmentRect[0].X = 565;
                equipmentRect[0].Y = 163;
                equipmentRect[1].X = 941;
                equipmentRect[1].Y = 163;
                equipmentRect[2].X = 565;
                equipmentRect[2].Y = 480;
                equipmentRect[3].X = 941;
                equipmentRect[3].Y = 480;
            }

            /// <summary>
            /// Sets every slot except the one given back to the cpu frame.
            /// </summary>
            public void resetAll(int exception)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (i != exception)
                        sourceRect[i].X = cpu;
                }
            }

            /// <summary>
            /// Shows which physical pad owns the in-game slot by choosing that pad's frame in the
            /// strip.
            /// </summary>
            public void changeCenter(int inGamePlayer, PlayerIndex index)
            {
                if (index == PlayerIndex.One)
                {
                    sourceRect[inGamePlayer].X = one;
                }
                else if (index == PlayerIndex.Two)
                {
                    sourceRect[inGamePlayer].X = two;
                }
                else if (index == PlayerIndex.Three)
                {
                    sourceRect[inGamePlayer].X = three;
                }
                else if (index == PlayerIndex.Four)
                {
                    sourceRect[inGamePlayer].X = four;
                }
            }
        }

        /// <summary>
        /// Order matters: update moves only forward through these states, and done stops further
        /// sign-ups until reset.
        /// </summary>
        public enum ChooseState
        {
            chooseTwo,
            chooseThree,
            chooseFour,
            done
        };
    }
}
