/*
 * Shows a revive prompt above the kube: an X, Y or B button icon with a count of presses still
 * needed, which the player on pad slot 0 must tap down to zero. spawn starts a prompt and doubles
 * the count for the next one, and decideButton rerolls the required button on a timer. update
 * accepts only fresh presses of the shown button; at zero it awards experience, raises the revive
 * counters, resets the ships and plays the respawn sound. load must run first because the font
 * measures the count string, and set resets the escalating count.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Kinetic_Kube_S_Xbox
{
    public class Revive
    {
        public bool alive;
        public PressButtonState buttonState;
        public ButtonStruct buttonStruct;
        public Controller controller;

        private static Random random = new Random();

        public void load(ContentManager content)
        {
            buttonStruct = new ButtonStruct();
            buttonStruct.load(content);

            controller = new Controller();
            controller.load(content);
        }

        /// <summary>
        /// Hides the prompt and sets the base count to 15, so after set the round's prompts need
        /// 15, 30, 60 and so on presses.
        /// </summary>
        public void set()
        {
            alive = false;
            controller.set();
        }

        /// <summary>
        /// The count needed now is the current base, and the base doubles for the next spawn. The
        /// first button uses the same roll as decideButton: Next(0, 100) yields 0..99, with 0-33
        /// choosing X, 34-67 Y and 68-99 B. That makes B slightly less likely (32 in 100 against
        /// 34). changeTimer is not reset here.
        /// </summary>
        public void spawn()
        {
            alive = true;
            controller.randomHolder = random.Next(0, 100);
            controller.numberToPress = controller.baseNumberToPress;
            controller.baseNumberToPress *= 2;
            updateStrings();

            if (controller.randomHolder <= 33)
            {
                buttonState = PressButtonState.x;
                // sourceRect.X selects the 80-pixel cell of the button sheet: 0 for X, 80 for Y,
                // 160 for B.
                buttonStruct.sourceRect.X = buttonStruct.sourceX;
            }
            else if (controller.randomHolder <= 67)
            {
                buttonState = PressButtonState.y;
                buttonStruct.sourceRect.X = buttonStruct.sourceY;
            }
            else
            {
                buttonState = PressButtonState.b;
                buttonStruct.sourceRect.X = buttonStruct.sourceB;
            }
        }

        /// <summary>
        /// The timer counts up to changeCap (60) and rerolls on the following call, so the button
        /// can change every 61 updates; a reroll may pick the same button again.
        /// </summary>
        public void decideButton()
        {
            if (controller.changeTimer < controller.changeCap)
            {
                controller.changeTimer++;
            }
            else
            {
                controller.randomHolder = random.Next(0, 100);
                controller.changeTimer = 0;

                if (controller.randomHolder <= 33)
                {
                    buttonState = PressButtonState.x;
                    buttonStruct.sourceRect.X = buttonStruct.sourceX;
                }
                else if (controller.randomHolder <= 67)
                {
                    buttonState = PressButtonState.y;
                    buttonStruct.sourceRect.X = buttonStruct.sourceY;
                }
                else
                {
                    buttonState = PressButtonState.b;
                    buttonStruct.sourceRect.X = buttonStruct.sourceB;
                }
            }
        }

        /// <summary>
        /// Keeps the icon centered over the kube, its top 150 pixels above the kube's top. It
        /// centers the count text under the icon using the cached stringSize, with the text's top
        /// 15 pixels above the icon's bottom.
        /// </summary>
        public void updateRectangle(Rectangle kubeRect)
        {
            buttonStruct.rect.Y = kubeRect.Y - 150;
            buttonStruct.rect.X = kubeRect.X + kubeRect.Width / 2 - buttonStruct.rect.Width / 2;

            controller.pressNumberVector.X = buttonStruct.rect.X + buttonStruct.rect.Width / 2 - controller.stringSize.X / 2.0f;
            controller.pressNumberVector.Y = buttonStruct.rect.Bottom - 15;
        }

        /// <summary>
        /// Must follow every change to numberToPress, because both the drawn text and its centering
        /// rely on the cached string and size.
        /// </summary>
        public void updateStrings()
        {
            controller.pressNumberString = controller.numberToPress.ToString();
            controller.stringSize = controller.font.MeasureString(controller.pressNumberString);
        }

        /// <summary>
        /// Each frame while alive, the prompt may reroll its button, is repositioned, fades back
        /// in, and then handles input. Only the shown button on pad 0 counts, edge-detected against
        /// the previous frame; other buttons are ignored with no penalty. Each valid press dims the
        /// icon and lowers the count, and the press that reaches zero ends the prompt.
        /// </summary>
        public void update(Game1 game1)
        {
            if (alive)
            {
                decideButton();
                updateRectangle(game1.kube.rect);
                buttonStruct.lighten();

                // The three cases differ only in which button they read and compare.
                switch (buttonState)
                {
                    case (PressButtonState.x):
                        if (game1.pad[0].Buttons.X == ButtonState.Pressed &&
                            game1.oldPad[0].Buttons.X == ButtonState.Released)
                        {
                            buttonStruct.darken();
							if (controller.numberToPress > 0)
							{
								controller.numberToPress--;
                                updateStrings();
								if (controller.numberToPress <= 0)
								{
                                    game1.experience.addExp10(game1);
									game1.singleKinetic.shipsRevived += 1;
									game1.multiPlayerKinetic.shipsRevived += 1;
									alive = false;
                                    // The prompt is hidden before the ships reset and the sound
                                    // plays, so it stops drawing that same frame.
                                    game1.ships.set();
                                    game1.sounds.ships.respawn.play(game1.music);
								}
							}
                        }
                        break;
                    case (PressButtonState.y):
                        if (game1.pad[0].Buttons.Y == ButtonState.Pressed &&
                            game1.oldPad[0].Buttons.Y == ButtonState.Released)
                        {
                            buttonStruct.darken();
							if (controller.numberToPress > 0)
							{
								controller.numberToPress -= 1;
                                updateStrings();
								if (controller.numberToPress <= 0)
								{
                                    game1.experience.addExp10(game1);
									game1.singleKinetic.shipsRevived += 1;
									game1.multiPlayerKinetic.shipsRevived += 1;
                                    alive = false;
                                    game1.ships.set();
                                    game1.sounds.ships.respawn.play(game1.music);

								}
							}
                        }
                        break;
                    case (PressButtonState.b):
                        if (game1.pad[0].Buttons.B == ButtonState.Pressed &&
                            game1.oldPad[0].Buttons.B == ButtonState.Released)
                        {
                            buttonStruct.darken();
							if (controller.numberToPress > 0)
							{
								controller.numberToPress -= 1;
                                updateStrings();
								if (controller.numberToPress <= 0)
								{
                                    game1.experience.addExp10(game1);
									game1.singleKinetic.shipsRevived += 1;
									game1.multiPlayerKinetic.shipsRevived += 1;
									alive = false;
                                    game1.ships.set();
                                    game1.sounds.ships.respawn.play(game1.music);
								}
							}
                        }
                        break;
                }
            }
        }

        public void draw(SpriteBatch spriteBatch)
        {
            if (alive)
            {
                spriteBatch.DrawString(controller.font, controller.pressNumberString, controller.pressNumberVector, Color.Black);
                // Text is drawn first and the icon over it. The color is scaled by alpha/255, so
                // right after a press (alpha 0) the icon is fully transparent.
                spriteBatch.Draw(buttonStruct.texture, buttonStruct.rect, buttonStruct.sourceRect, buttonStruct.color * (buttonStruct.alpha / 255.0f));
            }
        }

        public enum PressButtonState
        {
            x,
            y,
            b,
        }

        public struct ButtonStruct
        {
            public Texture2D texture;
            public Rectangle rect;
            public Rectangle sourceRect;
            public Color color;
            public float alpha;
            public float alphaDent;
            public float fader;
            public int sourceX;
            public int sourceY;
            public int sourceB;

            public void load(ContentManager content)
            {
                alpha = 255;
                alphaDent = 255;
                fader = 17;
                color = Color.White;
                texture = content.Load<Texture2D>(@"Buttons\240x80");
                rect = new Rectangle(0, 0, 80, 80);
                sourceRect = new Rectangle(0, 0, 80, 80);
                sourceX = 0;
                sourceY = 80;
                sourceB = 160;
            }

            /// <summary>
            /// Drops alpha from 255 to 0 only when the icon is fully opaque, so presses during the
            /// fade-in do not dim it again.
            /// </summary>
            public void darken()
            {
                if (alpha == 255)
                {
                    alpha -= alphaDent;
                }
            }

            /// <summary>
            /// Adds 17 per frame, so 15 frames bring 0 back to exactly 255 (17 × 15 = 255); that
            /// exact value is what lets darken's equality test pass again.
            /// </summary>
            public void lighten()
            {
                if (alpha < 255)
                {
                    alpha += fader;
                }
            }
        }

        /// <summary>
        /// Timing and count state for the prompt; randomHolder is scratch space for the button
        /// roll.
        /// </summary>
        public struct Controller
        {
            public int changeTimer;
            public int changeCap;
            public int numberToPress;
            public int baseNumberToPress;
            public string pressNumberString;
            public Vector2 pressNumberVector;
            public SpriteFont font;
            public Vector2 stringSize;
            public int randomHolder;

            /// <summary>
            /// numberToPress 50 and base 25 hold only until set and spawn run: set changes the base
            /// to 15, and spawn overwrites numberToPress from the base.
            /// </summary>
            public void load(ContentManager content)
            {
                font = content.Load<SpriteFont>("reviveFont");

                changeTimer = 0;
                changeCap = 60;
                numberToPress = 50;
                baseNumberToPress = 25;
                pressNumberString = numberToPress.ToString();

                stringSize = font.MeasureString(pressNumberString);
            }

            /// <summary>
            /// Only the base count is reset; changeTimer keeps its value across rounds.
            /// </summary>
            public void set()
            {
                baseNumberToPress = 15;
            }
        }
    }
}
