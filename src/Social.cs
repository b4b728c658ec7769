/*
 * Displays one full-screen image and returns to the main menu on a fresh B press; load must run
 * before draw, and update compares Game1's current and previous pad states.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Kinetic_Kube_S_Xbox
{
    public class Social
    {
        public Texture2D texture;
        public Rectangle fullRect;
        public void load(ContentManager content)
        {
            texture = content.Load<Texture2D>("Social\\social");
            // Stretches the texture over a 1280 by 720 area from the top-left corner.
            fullRect = new Rectangle(0, 0, 1280, 720);
        }
        public void update(Game1 game1)
        {
            // Fires only on the frame B goes from released to pressed, so holding B switches state
            // once.
            if (game1.pad[0].Buttons.B == ButtonState.Pressed
            && game1.oldPad[0].Buttons.B == ButtonState.Released)
            {
                game1.gameState.generalState = GameState.GeneralState.mainMenu;
                game1.mainMenu.set();
            }

        }
        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, fullRect, Color.White);
        }
    }
}
