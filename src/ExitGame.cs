/*
 * Shows the closing message and decides how leaving the game proceeds, depending on whether the
 * game runs as a trial. setExitGame starts the process: in trial mode it switches the general
 * state to exit and hands off to the theater's trial routine, otherwise it quits at once. load
 * must run before draw, which needs the font, text and position it sets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Kinetic_Kube_S_Xbox
{
    public class ExitGame
    {
        #region fields
        public Texture2D texture;
        public string text;
        public SpriteFont font;
        public Vector2 position;
        public Rectangle fullRect = new Rectangle(0, 0, 1280, 720);
        #endregion

        #region methods
        #region load
        public void load(ContentManager content)
        {
            text = "Thank you for playing!\r\n\r\nSee you next time!";
            font = content.Load<SpriteFont>("VideoFont");
            position = new Vector2(300, 200);
        }
        #endregion
        #region setExitGame
        public void setExitGame(Game1 game1)
        {
            if (game1.trialOn)
            {
                game1.gameState.generalState = GameState.GeneralState.exit;
                game1.theTheater.setKineticTrial(game1.music.soundOn);
            }
            else
                game1.Exit();
        }
        #endregion
        #region update
        /// <summary>
        /// The branches mirror setExitGame's: in trial mode, where setExitGame did not quit, this
        /// quits; otherwise it returns to the main menu and resets that menu with mainMenu.set().
        /// </summary>
        public void update(Game1 game1)
        {
            if (game1.trialOn)
                game1.Exit();
            else
            {
                game1.gameState.generalState = GameState.GeneralState.mainMenu;
                game1.mainMenu.set();
            }
        }
        #endregion
        #region draw
        public void draw(SpriteBatch spriteBatch)
        {
            // The outline is drawn first so the white text lands on top of it.
            drawTextBackground(spriteBatch, position, text);
            spriteBatch.DrawString(font, text, position, Color.White);
        }
        #endregion
        #region drawTextBackground
        /// <summary>
        /// back is a Vector2 passed by value, so shifting it never moves the caller's position. The
        /// eight black copies sit at offsets (-2,0), (-1,-1), (-1,1), (2,0), (1,-1), (1,1), (0,2)
        /// and (0,-2), a diamond two pixels out that outlines the text.
        /// </summary>
        public void drawTextBackground(SpriteBatch spriteBatch, Vector2 back, string text)
        {
            back.X -= 2;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.X += 1;
            back.Y -= 1;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y += 2;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y -= 1;
            back.X += 3;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y -= 1;
            back.X -= 1;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y += 2;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y += 1;
            back.X -= 1;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y -= 4;
            spriteBatch.DrawString(font, text, back, Color.Black);
        }
        #endregion
        #endregion
    }
}
