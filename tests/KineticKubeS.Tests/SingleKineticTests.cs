/*
 * Exercises Single Kinetic on the shared game. One test walks preGame, difficulty and playing to a
 * finished round whose score lands in sKineticHighScores. Another feeds a known table straight
 * into sKineticCheckHighScores to pin down its return values and how entries shift. The last
 * checks that the experience store charges only when the balance covers the cost. Tests finish at
 * the main menu, or step frames, so their effects settle before the next test uses the same game.
 */
using System.Linq;
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace KineticKubeS.Tests
{
    // Job 3: Single Kinetic from its pre-game screen through a round to the high-score table, and the rules it rests on.
    [Collection("Game")]
    public class SingleKineticTests
    {
        readonly GameFixture fixture;

        public SingleKineticTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RoundFromTheMainMenuEndsWithItsScoreInTheTable()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            fixture.EnterFromMenu();
            Assert.Equal(GameState.GeneralState.singlePlayerKinetic, game.gameState.generalState);
            Assert.Equal(SingleKinetic.State.preGame, game.singleKinetic.state);

            fixture.Press(Buttons.A);
            Assert.Equal(SingleKinetic.State.difficulty, game.singleKinetic.state);
            fixture.Press(Buttons.A);
            Assert.Equal(SingleKinetic.State.playing, game.singleKinetic.state);
            game.RunOneFrame();

            Assert.True(fixture.JumpUntil(g => g.singleKinetic.state != SingleKinetic.State.playing, 30000));
            Assert.Equal(SingleKinetic.State.preGame, game.singleKinetic.state);
            // When the round ends, the kube has gone back to its particles state.
            Assert.Equal(KineticKube.State.particles, game.kube.state);
            Assert.True(game.singleKinetic.currentScore > 0);
            Assert.Contains(game.singleKinetic.currentScore, game.score.sKineticHighScores.score);
            game.RunOneFrame();

            // After one more frame, B on the pre-game screen returns to the main menu.
            fixture.Press(Buttons.B);
            Assert.Equal(GameState.GeneralState.mainMenu, game.gameState.generalState);
        }

        [Fact]
        public void HighScoresRankTheBestALowerPlaceOrNoPlace()
        {
            Game1 game = fixture.Game;
            Score score = game.score;
            // This builds a known table of eight entries, 800 down to 100 in steps of 100, named
            // "Rank 0" to "Rank 7".
            for (int i = 0; i < score.numHighScores; i++)
            {
                score.sKineticHighScores.score[i] = (score.numHighScores - i) * 100;
                score.sKineticHighScores.name[i] = "Rank " + i;
            }
            score.playersName = "Tester";
            int experience = score.sKineticHighScores.experiencePoints;

            // 50 is under the lowest entry of 100, so the check returns 0 and the table is
            // unchanged.
            Assert.Equal(0, score.sKineticCheckHighScores(50, game));
            Assert.Equal(new[] { 800, 700, 600, 500, 400, 300, 200, 100 }, score.sKineticHighScores.score);

            // 650 falls between 700 and 600, so the check returns 1 and inserts it at index 2. The
            // lower entries move down one, 100 drops off, names move with their scores, and
            // experience is unchanged.
            Assert.Equal(1, score.sKineticCheckHighScores(650, game));
            Assert.Equal(new[] { 800, 700, 650, 600, 500, 400, 300, 200 }, score.sKineticHighScores.score);
            Assert.Equal(new[] { "Rank 0", "Rank 1", "Tester", "Rank 2" }, score.sKineticHighScores.name.Take(4));
            Assert.Equal(experience, score.sKineticHighScores.experiencePoints);

            // 900 beats 800, so the check returns 2 and 900 becomes the best. Only this case
            // awards 5 experience points.
            Assert.Equal(2, score.sKineticCheckHighScores(900, game));
            Assert.Equal(new[] { 900, 800, 700, 650, 600, 500, 400, 300 }, score.sKineticHighScores.score);
            Assert.Equal(experience + 5, score.sKineticHighScores.experiencePoints);
            // Two frames let the game act on what the check started; SaveLoadTests reads the saved
            // table after the same two frames.
            fixture.Step(2);
        }

        [Fact]
        public void ExpStoreRefusesAPurchaseWithoutEnoughExperience()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            fixture.EnterFromMenu();
            // Two DPadDown moves from the pre-game menu reach the store, which opens on the shot
            // item.
            fixture.Press(Buttons.DPadDown);
            fixture.Press(Buttons.DPadDown);
            Assert.Equal(SingleKinetic.PreGameState.expStore, game.singleKinetic.preGameState);
            Assert.Equal(Experience.ExpState.shot, game.experience.expState);

            int cost = game.experience.shotTech.cost;
            Experience.State owned = game.experience.shotTech.currentAbility;
            // With one point short, X must change neither the balance nor the owned shot ability.
            game.score.sKineticHighScores.experiencePoints = cost - 1;
            fixture.Press(Buttons.X);
            Assert.Equal(cost - 1, game.score.sKineticHighScores.experiencePoints);
            Assert.Equal(owned, game.experience.shotTech.currentAbility);

            // With exactly the cost, X spends the balance down to zero and the ability changes.
            game.score.sKineticHighScores.experiencePoints = cost;
            fixture.Press(Buttons.X);
            Assert.Equal(0, game.score.sKineticHighScores.experiencePoints);
            Assert.NotEqual(owned, game.experience.shotTech.currentAbility);
            game.RunOneFrame();
            fixture.ToMainMenu();
        }
    }
}
