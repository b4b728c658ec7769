/*
 * Holds which top-level screen or mode the game is in; loadGeneralState starts it at the splash
 * screen, and other classes switch screens by writing generalState directly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Kinetic_Kube_S_Xbox
{
    public class GameState
    {
        #region enums
        public enum GeneralState { splash, mainMenu, singlePlayerKinetic, singlePlayerSurvival, singlePlayerJump, multiSurvival, multiKinetic, howToPlay, tutorial, extra, options, exit };
        #endregion

        #region fields
        public GeneralState generalState;
        #endregion

        #region methods
        public void loadGeneralState()
        {
            generalState = GeneralState.splash;
        }
        #endregion
    }
}
