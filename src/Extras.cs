/*
 * Holds three extras sub-screens (share, social, credits) and passes each frame's update and draw
 * to the one the state field picks. load must run before update or draw, because it is where all
 * three objects are created. The other two sub-screens are left untouched meanwhile, so they keep
 * their values until shown again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;


namespace Kinetic_Kube_S_Xbox
{
    public class Extras
    {
        // data
        public Extras.State state;                                      // current extras state

        // states
        public enum State { share, social, credits };
        public Credits credits;                                         // define credits object    
        public Social social;
        public Share share;
 
        /// <summary>
        /// All three share one ContentManager; calling load again replaces them with new instances.
        /// </summary>
        public void load(ContentManager content)
        {
            // share
            share = new Share();
            share.load(content);

            // credits
            credits = new Credits();
            credits.load(content);

            // social
            social = new Social();
            social.load(content);   
        }

        public void update(Game1 game1)
        {
            // An inactive sub-screen is not updated, so it is paused rather than reset.
            switch (state)
            {
                // update share
                case State.share:
                    share.update(game1);            // update share
                    break;

                // update social
                case State.social:
                    social.update(game1);           // update social media
                    break;
              
                // update credits
                case State.credits:
                    credits.update(game1);          // update credits
                    break;
            }
        }

        public void draw(SpriteBatch spriteBatch)
        {
            // This uses the same state as update, so the drawn sub-screen matches the updated one.
            switch (state)
            {
                // draw share
                case State.share:
                    share.draw(spriteBatch);    // draw share
                    break;

                // draw social
                case State.social:
                    social.draw(spriteBatch);       // draw social media
                    break;

                // draw credits
                case State.credits:
                    credits.draw(spriteBatch);      // draw credits
                    break;
            }
        }
        
    }
}
