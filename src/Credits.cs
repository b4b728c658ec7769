/*
 * Shows a full-screen credits image and returns to the main menu when player one presses B. load
 * must run before draw, because draw uses the texture and rectangle it sets, and update reads the
 * current and previous gamepad states that Game1 holds.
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
    public class Credits
    {
        public Texture2D texture;
        public Rectangle fullRect;

        public void load(ContentManager content)
        {
            this.texture = content.Load<Texture2D>
                ("Credits\\credits");

            this.fullRect = new Rectangle(0, 0, 1280, 720);

        }

        public void update(Game1 game1)
        {
            // The previous frame's pad must not show B pressed, so one press switches menus once
            // and holding B does not fire again.
            if (game1.pad[(int)PlayerIndex.One].Buttons.B == ButtonState.Pressed &&
                game1.oldPad[(int)PlayerIndex.One].Buttons.B != ButtonState.Pressed)
            {
                game1.mainMenu.set();
                game1.gameState.generalState = GameState.GeneralState.mainMenu;
            }
        }

        public void draw(SpriteBatch spriteBatch) 
        { 
            spriteBatch.Draw(this.texture, this.fullRect, Color.White);
        }
    }
}
