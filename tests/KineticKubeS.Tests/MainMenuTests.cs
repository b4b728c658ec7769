/*
 * Drives the main menu through the shared GameFixture. Each case returns to the menu, buys the
 * game if asked, presses the D-pad moves and then A, and reads the game's general state. Modes
 * that the unpaid game locks are entered with unlocked set to true. The second test enters one of
 * those modes without buying it and expects the menu to stay, with the game paused behind a
 * playing video.
 */
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace KineticKubeS.Tests
{
    // Job 2: the main menu's five platforms and their entries, B back to the title.
    [Collection("Game")]
    public class MainMenuTests
    {
        readonly GameFixture fixture;

        public MainMenuTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// ToMainMenu turns trial mode back on each time, so Unlock has to come after it; in the
        /// other order, the purchase would be undone before the moves are pressed.
        /// </summary>
        GameState.GeneralState Enter(bool unlocked, params Buttons[] moves)
        {
            fixture.ToMainMenu();
            if (unlocked)
                fixture.Unlock();
            fixture.EnterFromMenu(moves);
            return fixture.Game.gameState.generalState;
        }

        [Fact]
        public void EachPlatformAndEntryOpensItsScreen()
        {
            Game1 game = fixture.Game;

            // With no moves, A takes the entry the menu starts on, and the unpaid game is expected
            // to open single player Kinetic.
            Assert.Equal(GameState.GeneralState.singlePlayerKinetic, Enter(false));
            Assert.Equal(GameState.GeneralState.singlePlayerSurvival, Enter(true, Buttons.DPadDown));
            Assert.Equal(GameState.GeneralState.singlePlayerJump, Enter(true, Buttons.DPadDown, Buttons.DPadDown));
            Assert.Equal(GameState.GeneralState.tutorial, Enter(false, Buttons.DPadLeft));
            Assert.Equal(GameState.GeneralState.multiKinetic, Enter(true, Buttons.DPadRight));
            Assert.Equal(GameState.GeneralState.multiSurvival, Enter(true, Buttons.DPadRight, Buttons.DPadDown));
            Assert.Equal(GameState.GeneralState.options, Enter(false, Buttons.DPadRight, Buttons.DPadRight));

            Buttons right = Buttons.DPadRight;
            Assert.Equal(GameState.GeneralState.extra, Enter(false, right, right, right));
            Assert.Equal(Extras.State.share, game.extras.state);
            Assert.Equal(GameState.GeneralState.extra, Enter(false, right, right, right, Buttons.DPadDown));
            Assert.Equal(Extras.State.social, game.extras.state);
            Assert.Equal(GameState.GeneralState.extra, Enter(false, right, right, right, Buttons.DPadDown, Buttons.DPadDown));
            Assert.Equal(Extras.State.credits, game.extras.state);

            fixture.ToMainMenu();
            // B on the menu goes back to the title splash. The extra Step and ToMainMenu leave the
            // shared game on the menu for whichever test runs next.
            fixture.MenuPresses(Buttons.B);
            Assert.Equal(GameState.GeneralState.splash, game.gameState.generalState);
            fixture.Step();
            fixture.ToMainMenu();
        }

        [Fact]
        public void LockedModesPlayTheirUpsellInTheUnpaidGame()
        {
            Game1 game = fixture.Game;

            Assert.Equal(GameState.GeneralState.mainMenu, Enter(false, Buttons.DPadDown));
            Assert.True(game.theTheater.pauseGame);
            Assert.Equal(TheTheater.State.VideoPlaying, game.theTheater.state);
            fixture.ToMainMenu();
        }
    }
}
