/*
 * Draws a large planet texture that turns slowly around its own center. Its pivot sits at (640,
 * 1200), below the bottom of a 720-high screen. `load` must run before `update` or `draw`.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;

namespace Kinetic_Kube_S_Xbox
{
    public class Planet
    {
        public Texture2D texture;
        public Vector2 position;
        public Vector2 center;
        public float rotation;
        public float rate;

        public void load(ContentManager content)
        {
            texture = content.Load<Texture2D>("Planet\\planet");
            // Origin in texture pixels; rotation and placement both use this point, so it should
            // match the texture's middle.
            center = new Vector2(790.0f, 790.0f);
            position = new Vector2(640, 1200);
            // One degree divided by 25 gives 0.04 degrees per update, a full turn every 9000
            // calls, and the negative sign turns it counterclockwise on screen.
            rate = -MathHelper.ToRadians(1.0f);
            rate /= 25.0f;
            rotation = 0.0f;
        }

        public void update()
        {
            rotation += rate;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, null, Color.White, rotation, center, 1.0f, SpriteEffects.None, 0);
        }


    }
}
