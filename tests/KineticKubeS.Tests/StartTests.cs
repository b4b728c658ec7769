/*
 * Checks the start-up the fixture recorded while launching the shared game: splash states first,
 * one, two and three in order, Start leading to the main menu, and controller one taken as player
 * one and marked alive.
 */
using System.Linq;
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework;
using Xunit;

namespace KineticKubeS.Tests
{
    // Job 1: the window, the splash screens, the title with its lasers, Start on a controller.
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture fixture;

        public StartTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void SplashPlaysThroughAndStartOpensTheMainMenu()
        {
            Game1 game = fixture.Game;

            Assert.Equal(new[] { Splash.State.first, Splash.State.one, Splash.State.two, Splash.State.three }, fixture.SplashStates.ToArray());
            Assert.Equal(GameState.GeneralState.mainMenu, fixture.AfterStart);
            Assert.Equal(PlayerIndex.One, game.playerIndex[0]);
            Assert.True(game.padAlive[0]);
        }
    }
}
