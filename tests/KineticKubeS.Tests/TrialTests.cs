/*
 * Tests the unpaid game's upsell and exit on the shared game. A locked mode, a Single Kinetic
 * round that runs past the trial score, and Back on the main menu each lead into WatchTheUpsell.
 * That helper asserts the game is paused on the video, waits in real time for the decision screen,
 * and lets it fade in. On that screen X must be refused through the Guide and Y resumes.
 * Game1.Exiting is hooked to count exit attempts and cancel them, so the shared game keeps
 * running.
 */
using System;
using System.Diagnostics;
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace KineticKubeS.Tests
{
    // Jobs 12 and 13: the unpaid game's upsell (video, then X buy or Y later) and the exit.
    [Collection("Game")]
    public class TrialTests
    {
        readonly GameFixture fixture;

        public TrialTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // The upsell video runs its length, then the decision screen fades in.
        void WatchTheUpsell()
        {
            Game1 game = fixture.Game;
            Assert.True(game.theTheater.pauseGame);
            Assert.Equal(TheTheater.State.VideoPlaying, game.theTheater.state);
            Stopwatch clock = Stopwatch.StartNew();
            // The wait uses real time because the video plays by the clock. It has a 15 limit and
            // must take at least the survival video's Duration.Seconds minus half a second.
            Assert.True(fixture.StepInRealTime(g => g.theTheater.state == TheTheater.State.MakeADecision, 15));
            Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(game.theTheater.kineticStruct.survival.Duration.Seconds - 0.5));
            game.RunOneFrame();
            // Sixty frames let the decision screen fade in before any button is pressed.
            fixture.Step(60);
        }

        [Fact]
        public void ALockedModePlaysItsVideoThenXCannotBuyAndYReturnsToTheMenu()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            // Without Unlock, one step down from the main menu plays the locked mode's video
            // instead of opening the mode.
            fixture.EnterFromMenu(Buttons.DPadDown);
            WatchTheUpsell();

            // X must show the purchase refusal, keep the decision screen up and leave the game in
            // trial.
            Assert.Contains("Can't purchase with this account.", fixture.GuideSaysOnPress(Buttons.X));
            Assert.Equal(TheTheater.State.MakeADecision, game.theTheater.state);
            Assert.True(game.trialOn);

            fixture.Press(Buttons.Y);
            Assert.False(game.theTheater.pauseGame);
            Assert.Equal(GameState.GeneralState.mainMenu, game.gameState.generalState);
            // Moving right on the main menu afterwards shows it takes input again.
            fixture.MenuPresses(Buttons.DPadRight);
            Assert.Equal(MainMenu.PlatformState.multi, game.mainMenu.platformState);
        }

        [Fact]
        public void UnpaidSingleKineticShowsTheTrialEndingThenTheUpsell()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            fixture.EnterFromMenu();
            fixture.Press(Buttons.A);
            fixture.Press(Buttons.A);
            // At 85001, within ten frames the trial-ending banner has started to fade in (alpha
            // above 0) while the game is not yet paused.
            game.singleKinetic.currentScore = 85001;
            fixture.Step(10);
            Assert.True(game.singleKinetic.trialEnding.alpha > 0);
            Assert.False(game.theTheater.pauseGame);

            // At 100001, one frame is enough for the upsell to take over.
            game.singleKinetic.currentScore = 100001;
            fixture.Step();
            WatchTheUpsell();
            fixture.Press(Buttons.Y);
            Assert.False(game.theTheater.pauseGame);
            // After Y, the round is back at preGame and its score is already in the table.
            Assert.Equal(SingleKinetic.State.preGame, game.singleKinetic.state);
            Assert.Contains(game.singleKinetic.currentScore, game.score.sKineticHighScores.score);
            fixture.ToMainMenu();
        }

        [Fact]
        public void BackOnTheMainMenuShowsTheExitScreenInTheUnpaidGameAndQuitsThePaidOne()
        {
            Game1 game = fixture.Game;
            int exits = 0;
            // Each exit attempt is counted and then cancelled, so the game keeps running for the
            // rest of the test.
            EventHandler<ExitingEventArgs> quit = (sender, args) => { exits++; args.Cancel = true; };
            game.Exiting += quit;
            try
            {
                fixture.ToMainMenu();
                // In the unpaid game, Back moves to the exit state and plays the upsell. After Y,
                // one frame brings the exit.
                fixture.MenuPresses(Buttons.Back);
                Assert.Equal(GameState.GeneralState.exit, game.gameState.generalState);
                WatchTheUpsell();
                fixture.Press(Buttons.Y);
                Assert.False(game.theTheater.pauseGame);
                game.RunOneFrame();
                Assert.Equal(1, exits);

                fixture.ToMainMenu();
                // Once unlocked, Back plays no video. The exit fires on the next frame, not during
                // the press.
                fixture.Unlock();
                fixture.MenuPresses(Buttons.Back);
                Assert.Equal(1, exits);
                game.RunOneFrame();
                Assert.Equal(2, exits);
            }
            finally
            {
                // Removing the handler in finally keeps it from staying attached if an assertion
                // fails.
                game.Exiting -= quit;
            }
            fixture.ToMainMenu();
        }
    }
}
