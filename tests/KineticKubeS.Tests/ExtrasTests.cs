/*
 * Checks that each of the three Extras entries, reached from the main menu by three D-pad moves
 * right and then zero, one or two moves down, opens in its own state, and that B takes the game
 * back to the main menu. All steps share the fixture's one game, so each visit starts with
 * ToMainMenu.
 */
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace KineticKubeS.Tests
{
    // Job 11: Extras: Share (needs an Xbox LIVE sign-in, which nobody has here), Social, Credits; B back.
    [Collection("Game")]
    public class ExtrasTests
    {
        readonly GameFixture fixture;

        public ExtrasTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void EachExtrasScreenOpensAndBReturnsToTheMenu()
        {
            Game1 game = fixture.Game;
            Buttons right = Buttons.DPadRight;
            fixture.ToMainMenu();
            fixture.EnterFromMenu(right, right, right);
            Assert.Equal(Extras.State.share, game.extras.state);
            // RunOneFrame also draws, so each screen is drawn once before its buttons are pressed.
            game.RunOneFrame();
            // On Share, X and Y only reach the Guide; GuideSaysOnPress captures its console
            // output, and both presses are expected to ask for a sign-in.
            Assert.Contains("Guide sign in", fixture.GuideSaysOnPress(Buttons.X));
            Assert.Contains("Guide sign in", fixture.GuideSaysOnPress(Buttons.Y));
            fixture.Press(Buttons.B);
            Assert.Equal(GameState.GeneralState.mainMenu, game.gameState.generalState);

            fixture.ToMainMenu();
            fixture.EnterFromMenu(right, right, right, Buttons.DPadDown);
            Assert.Equal(Extras.State.social, game.extras.state);
            game.RunOneFrame();
            fixture.Press(Buttons.B);
            Assert.Equal(GameState.GeneralState.mainMenu, game.gameState.generalState);

            fixture.ToMainMenu();
            fixture.EnterFromMenu(right, right, right, Buttons.DPadDown, Buttons.DPadDown);
            Assert.Equal(Extras.State.credits, game.extras.state);
            game.RunOneFrame();
            fixture.Press(Buttons.B);
            Assert.Equal(GameState.GeneralState.mainMenu, game.gameState.generalState);
        }
    }
}
