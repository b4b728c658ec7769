/*
 * Shows a full-screen share page and handles controller one's input on it. A fresh X press opens
 * the Guide's message composer with a fixed recommendation text. A fresh Y press opens it with the
 * best first-place single-player score. A fresh B press returns to the main menu. A press counts
 * only when pad[0] shows Pressed and oldPad[0] showed Released, so Game1 must refresh pad before
 * update and copy it to oldPad after. load must run before draw.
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
    public class Share
    {
        //textures
        public Texture2D texture;
        //rectangles
        public Rectangle fullRect;

        //load all the content
        public void load(ContentManager content)
        {
            //textures
            texture = content.Load<Texture2D>("Share\\shareScreen");
            
            //rectangles
            fullRect = new Rectangle(0, 0, 1280, 720);
        }

        /// <summary>
        /// The buttons are checked as an else-if chain, so at most one action runs per frame, with
        /// X first, then Y, then B.
        /// </summary>
        public void update(Game1 game1)
        {
            //guide simulator
            if(game1.pad[0].Buttons.X == ButtonState.Pressed && game1.oldPad[0].Buttons.X == ButtonState.Released)
            {
                // Guide calls are skipped while the Guide is already showing, and any exception
                // they throw is swallowed, so a failed press simply does nothing.
                try
                {
                    if (!Guide.IsVisible)
                    {
                        // Null when nobody is signed in on controller one's player index. That
                        // case and the not-on-Live case both open the sign-in UI with one pane,
                        // for online profiles only.
                        SignedInGamer me = Gamer.SignedInGamers[game1.playerIndex[0]];

                        if (me != null)
                        {
                            if (me.IsSignedInToLive)
                            {
                                // The composer opens only if the profile's communication privilege
                                // is not Blocked. Otherwise the press is ignored without a
                                // message.
                                if (me.Privileges.AllowCommunication != GamerPrivilegeSetting.Blocked)
                                {
                                    Guide.ShowComposeMessage(game1.playerIndex[0], "Kinetic Kube S is a really cool game on the Xbox 360.\r\n\r\nCheck the 'Indie Games' section of the dashboard to download it.", null);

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
            else if (game1.pad[0].Buttons.Y == ButtonState.Pressed && game1.oldPad[0].Buttons.Y == ButtonState.Released)
            {
                try
                {
                    if (!Guide.IsVisible)
                    {
                        SignedInGamer me = Gamer.SignedInGamers[game1.playerIndex[0]];

                        if (me != null)
                        {
                            if (me.IsSignedInToLive)
                            {
                                if (me.Privileges.AllowCommunication != GamerPrivilegeSetting.Blocked)
                                {
                                    //find which is highscore
                                    //single kinetic
                                    if (game1.score.sKineticHighScores.score[0] >= game1.score.jumpHighScores.score[0] && game1.score.sKineticHighScores.score[0] >= game1.score.singleSurvivalScores.score[0])
                                    {
                                        Guide.ShowComposeMessage(game1.playerIndex[0], "Kinetic Kube S" + "\r\n\r\nHighscore: " + game1.score.sKineticHighScores.score[0].ToString() + "\r\nMode: Single - Kinetic\r\n\r\nDownload Kinetic Kube S from the 'Indie Games' section of the Dashboard and try to beat my score!", null);
                                    }
                                    else if (game1.score.jumpHighScores.score[0] > game1.score.sKineticHighScores.score[0] && game1.score.jumpHighScores.score[0] >= game1.score.singleSurvivalScores.score[0])
                                    {
                                        Guide.ShowComposeMessage(game1.playerIndex[0], "Kinetic Kube S" + "\r\n\r\nHighscore: " + game1.score.jumpHighScores.score[0].ToString() + "\r\nMode: Single - Jump\r\n\r\nDownload Kinetic Kube S from the 'Indie Games' section of the Dashboard and try to beat my score!", null);
                                    }
                                    else if (game1.score.singleSurvivalScores.score[0] > game1.score.sKineticHighScores.score[0] && game1.score.singleSurvivalScores.score[0] > game1.score.jumpHighScores.score[0])
                                    {
                                        Guide.ShowComposeMessage(game1.playerIndex[0], "Kinetic Kube S" + "\r\n\r\nHighscore: " + game1.score.singleSurvivalScores.score[0].ToString() + "\r\nMode: Single - Survival\r\n\r\nDownload Kinetic Kube S from the 'Indie Games' section of the Dashboard and try to beat my score!", null);
                                    }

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
            else if (game1.pad[0].Buttons.B == ButtonState.Pressed && game1.oldPad[0].Buttons.B == ButtonState.Released)
            {
                // Switches the state before calling set, so the main menu is reset and takes over
                // input from the next Update.
                game1.gameState.generalState = GameState.GeneralState.mainMenu;
                game1.mainMenu.set();
            }
        }
        
        //draw the textures
        public void draw(SpriteBatch spriteBatch)
        {
            // Stretches the texture to fullRect whatever its own size.
            spriteBatch.Draw(texture, fullRect, Color.White);
        }

        



    }
}
