/*
 * Drives the tutorial screen on the shared game, one step left of the main menu. RightTrigger
 * cycles the major tutorials, A plays the selected page, Start returns to the menu, DPadRight
 * moves to the next page, and B goes back to the main menu. PageOf reads whichever page enum
 * belongs to the current major tutorial, so one loop can follow all three. The last test checks
 * that the menu's video keeps playing past its length.
 */
using System.Threading;
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace KineticKubeS.Tests
{
    // Job 10: How To -> Tutorial: the kinetic, survival and bomb tutorials, and the video panel beside their menu.
    [Collection("Game")]
    public class TutorialTests
    {
        readonly GameFixture fixture;

        public TutorialTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void EachTutorialStepsThroughItsPagesAndBLeaves()
        {
            Game1 game = fixture.Game;
            Tutorials tutorials = game.tutorials;
            fixture.ToMainMenu();
            fixture.EnterFromMenu(Buttons.DPadLeft);
            Assert.Equal(GameState.GeneralState.tutorial, game.gameState.generalState);
            Assert.Equal(Tutorials.State.Menu, tutorials.state);

            // Page counts for each tutorial: kinetic 4, bomb 3, survival 7.
            var pages = new[] { (Tutorials.MajorState.Kinetic, 4), (Tutorials.MajorState.Bomb, 3), (Tutorials.MajorState.Survival, 7) };
            foreach ((Tutorials.MajorState major, int count) in pages)
            {
                // RightTrigger is pressed until the wanted tutorial is selected; this loop runs
                // forever if that tutorial is never reached.
                while (tutorials.majorState != major)
                    fixture.Press(Buttons.RightTrigger);
                int first = PageOf(tutorials);
                for (int page = 0; page < count; page++)
                {
                    fixture.Press(Buttons.A);
                    Assert.Equal(Tutorials.State.Playing, tutorials.state);
                    // Each page plays for 120 frames, and then Start must bring back the menu.
                    fixture.Step(120);
                    game.RunOneFrame();
                    fixture.Press(Buttons.Start);
                    Assert.Equal(Tutorials.State.Menu, tutorials.state);
                    fixture.Press(Buttons.DPadRight);
                    // DPadRight leaves the first page on every press except the last, which wraps
                    // back to it. For kinetic's 4 pages, presses 1 to 3 differ from the first page
                    // and press 4 is back on it.
                    Assert.Equal(page + 1 < count, PageOf(tutorials) != first);
                }
            }
            game.RunOneFrame();

            fixture.Press(Buttons.B);
            Assert.Equal(GameState.GeneralState.mainMenu, game.gameState.generalState);
        }

        [Fact]
        public void TheShipTutorialAnswersThePlayerWhateverPilotIsEquipped()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            fixture.EnterFromMenu(Buttons.DPadLeft);
            while (game.tutorials.majorState != Tutorials.MajorState.Kinetic)
                fixture.Press(Buttons.RightTrigger);
            while (game.tutorials.kineticState != Tutorials.KineticState.ship)
                fixture.Press(Buttons.DPadRight);
            Experience.EquipState equipped = game.experience.equipState;
            // pilotTwo is forced for this check, and the saved value is put back before leaving.
            game.experience.equipState = Experience.EquipState.pilotTwo;
            fixture.Press(Buttons.A);
            // A opens the ship page with the left ship attacking. Holding LeftTrigger for one
            // frame must switch it to fadeIntoShield.
            Assert.Equal(Ships.DecisionState.leftAttacking, game.ships.decisionState);

            fixture.HoldFor(Buttons.LeftTrigger, 1);
            Assert.Equal(Ships.DecisionState.fadeIntoShield, game.ships.decisionState);
            game.experience.equipState = equipped;
            // Start returns to the tutorial menu and B leaves it.
            fixture.Press(Buttons.Start);
            fixture.Press(Buttons.B);
        }

        static int PageOf(Tutorials tutorials)
        {
            switch (tutorials.majorState)
            {
                case Tutorials.MajorState.Kinetic: return (int)tutorials.kineticState;
                case Tutorials.MajorState.Survival: return (int)tutorials.survivalState;
                // Any major state other than Kinetic or Survival reads bombState.
                default: return (int)tutorials.bombState;
            }
        }

        [Fact]
        public void TheVideoPanelLoopsBesideTheTutorialMenu()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            fixture.EnterFromMenu(Buttons.DPadLeft);
            // videoPlayer is static on TheTheater and is playing as soon as the tutorial menu
            // opens.
            Assert.Equal(MediaState.Playing, TheTheater.videoPlayer.State);

            // The test sleeps past the kinetic video's length plus 200 ms and steps once. The
            // video must still be playing, with currentDuration equal to its Duration.Seconds.
            Thread.Sleep(game.theTheater.tutorialStruct.kineticVideo.Duration + System.TimeSpan.FromMilliseconds(200));
            fixture.Step();
            Assert.Equal(MediaState.Playing, TheTheater.videoPlayer.State);
            Assert.Equal(game.theTheater.tutorialStruct.kineticVideo.Duration.Seconds, game.theTheater.tutorialStruct.currentDuration);
            game.RunOneFrame();
            fixture.Press(Buttons.B);
        }
    }
}
