/*
 * Runs the how-to-play screen: a full-screen picture with a selector graphic that the first
 * gamepad moves up and down through eight topics, while B returns to the main menu. load fetches
 * both textures and must come first. set puts the selector back on the first topic. update
 * compares the current and previous gamepad states each frame, and draw paints the picture and
 * then the selector.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Kinetic_Kube_S_Xbox
{
    public class HowTo
    {
        #region fields
        /// <summary>
        /// The selector's state and its rect.Y must stay in agreement; every transition in update
        /// sets both together.
        /// </summary>
        public struct Selector
        {
            public Texture2D texture;
            public Rectangle rect;
            public SelectorState selectorState;
        }
        public Texture2D texture;
        public Rectangle fullRect;
        #endregion

        #region structs
        public Selector selector;
        #endregion

        #region enums
        /// <summary>
        /// The order matches the topics from top to bottom; the Y rows used are walk 97, jump 163,
        /// health 217, special 275, blasts 343, enemy 402, bullets 465 and ship 528.
        /// </summary>
        public enum SelectorState { walk, jump, health, special, blasts, enemy, bullets, ship };
        #endregion

        #region methods
        #region load
        public void load(ContentManager content)
        {
            texture = content.Load<Texture2D>("HowTo\\howToScreen");
            fullRect = new Rectangle(0, 0, 1280, 720);
            selector = new Selector();
            selector.texture = content.Load<Texture2D>("HowTo\\selector");
            // The rect takes the texture's own size, so only its Y changes afterwards; 97 is the
            // walk row, the same value set() restores.
            selector.rect = new Rectangle(125, 97, selector.texture.Width, selector.texture.Height);
        }
        #endregion
        #region set
        public void set()
        {
            selector.rect.Y = 97;
            selector.selectorState = SelectorState.walk;
        }
        #endregion


        #region update
        public void update(Game1 game1)
        {
            // Comparing against oldPad makes each press act once: the button must be down now and
            // up in the previous frame. B is checked first, so it wins over a D-pad press in the
            // same frame, and Down wins over Up.
            if (game1.pad[0].Buttons.B == ButtonState.Pressed && game1.oldPad[0].Buttons.B == ButtonState.Released)
            {
                game1.gameState.generalState = GameState.GeneralState.mainMenu;
                game1.mainMenu.set();
            }
            else if ((game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released) || game1.holdingLefttoDown(0))
            {
                // Moves one topic down; holdingLefttoDown(0) triggers it as well as the D-pad edge
                // check. On ship, the last topic, nothing happens rather than wrapping to the top.
                switch (selector.selectorState)
                {
                    case SelectorState.walk:
                        selector.selectorState = SelectorState.jump;
                        selector.rect.Y = 163;
                        break;
                    case SelectorState.jump:
                        selector.selectorState = SelectorState.health;
                        selector.rect.Y = 217;
                        break;
                    case SelectorState.health:
                        selector.selectorState = SelectorState.special;
                        selector.rect.Y = 275;
                        break;
                    case SelectorState.special:
                        selector.selectorState = SelectorState.blasts;
                        selector.rect.Y = 343;
                        break;
                    case SelectorState.blasts:
                        selector.selectorState = SelectorState.enemy;
                        selector.rect.Y = 402;
                        break;
                    case SelectorState.enemy:
                        selector.selectorState = SelectorState.bullets;
                        selector.rect.Y = 465;
                        break;
                    case SelectorState.bullets:
                        selector.selectorState = SelectorState.ship;
                        selector.rect.Y = 528;
                        break;
                    case SelectorState.ship:
                        break;
                }
            }
            else if ((game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released) || game1.holdingLefttoUp(0))
            {
                // Mirror of the downward switch: each case moves one topic up using the same Y
                // values, and walk, the first topic, stays put.
                switch (selector.selectorState)
                {
                    case SelectorState.walk:
                        break;
                    case SelectorState.jump:
                        selector.selectorState = SelectorState.walk;
                        selector.rect.Y = 97;
                        break;
                    case SelectorState.health:
                        selector.selectorState = SelectorState.jump;
                        selector.rect.Y = 163;
                        break;
                    case SelectorState.special:
                        selector.selectorState = SelectorState.health;
                        selector.rect.Y = 217;
                        break;
                    case SelectorState.blasts:
                        selector.selectorState = SelectorState.special;
                        selector.rect.Y = 275;
                        break;
                    case SelectorState.enemy:
                        selector.selectorState = SelectorState.blasts;
                        selector.rect.Y = 343;
                        break;
                    case SelectorState.bullets:
                        selector.selectorState = SelectorState.enemy;
                        selector.rect.Y = 402;
                        break;
                    case SelectorState.ship:
                        selector.selectorState = SelectorState.bullets;
                        selector.rect.Y = 465;
                        break;
                }
            }
        }
        #endregion
        #region draw
        public void draw(SpriteBatch spriteBatch)
        {
            // Background first, then the selector, so the selector is drawn over the picture.
            spriteBatch.Draw(texture, fullRect, Color.White);
            spriteBatch.Draw(selector.texture, selector.rect, Color.White);
        }
        #endregion
        #endregion
    }
}
