/*
 * Checks that progress survives a restart. Each test plays or forces a result on the shared game
 * and gives the game frames to write its save files. It then builds a fresh Score through
 * NextStart, which loads those files as a new start would, and compares that Score with the live
 * game.score. All classes in the "Game" collection share one GameFixture and its single Game1. So
 * every test walks back to the main menu and undoes changes that would leak into the tests that
 * run after it.
 */
using System.IO;
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace KineticKubeS.Tests
{
    // Job 14: what a run earns is written to the storage container and read back by the next start.
    [Collection("Game")]
    public class SaveLoadTests
    {
        /// <summary>
        /// xUnit injects this from the "Game" collection, so one running game serves every test
        /// class in that collection.
        /// </summary>
        readonly GameFixture fixture;

        public SaveLoadTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // What a second start of the game reads: a new Score, a device chosen as after Start, the files loaded.
        Score NextStart()
        {
            Game1 game = fixture.Game;
            Score next = new Score();
            next.load(game.Content);
            next.storageManager.chooseADevice(PlayerIndex.One);
            // The loads run only after two stepped frames, so they follow the device choice the
            // way the game's own start does.
            fixture.Step(2);
            // All three mode files load into the same fresh Score, so a test can compare any of
            // its tables against the live one.
            next.storageManager.LoadGameSK(next, game);
            next.storageManager.LoadGameJump(next, game);
            next.storageManager.LoadGameSingleSurvival(next, game);
            return next;
        }

        [Fact]
        public void ScoresExperienceAndPurchasesAreThereAfterTheNextStart()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            fixture.EnterFromMenu();
            // The first A leaves the pre-game screen and the second picks the difficulty, which
            // starts the round.
            fixture.Press(Buttons.A);
            fixture.Press(Buttons.A);
            // The assertion fails the test if the round is still playing after 30000 iterations.
            Assert.True(fixture.JumpUntil(g => g.singleKinetic.state != SingleKinetic.State.playing, 30000));
            int roundScore = game.singleKinetic.currentScore;

            // Two DPadDown moves reach the experience store. The grant then covers the shot
            // upgrade plus 7, so the X purchase succeeds and leaves the old balance plus 7.
            fixture.Press(Buttons.DPadDown);
            fixture.Press(Buttons.DPadDown);
            game.score.sKineticHighScores.experiencePoints += game.experience.shotTech.cost + 7;
            fixture.Press(Buttons.X);
            // Two frames give the game time to save, and the file check pins the path the loader
            // reads.
            fixture.Step(2);
            Assert.True(File.Exists(Path.Combine(fixture.SaveFolder, "Ralbevik", "singleKineticFile.sav")));

            Score next = NextStart();
            Assert.Contains(roundScore, next.sKineticHighScores.score);
            // The whole table must come back in the same order, not only the new entry.
            Assert.Equal(game.score.sKineticHighScores.score, next.sKineticHighScores.score);
            Assert.Equal(game.score.sKineticHighScores.experiencePoints, next.sKineticHighScores.experiencePoints);
            Assert.Equal(game.score.sKineticHighScores.skExperience, next.sKineticHighScores.skExperience);
            Assert.True(next.sKineticHighScores.skExperience.skDoubleOne);
            fixture.ToMainMenu();
        }

        [Fact]
        public void ARoundOutOfTheTableKeepsItsExperience()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            fixture.EnterFromMenu();
            // The copy lets the table be restored at the end. Filling every slot with 10000000
            // makes sure this round's score cannot rank.
            int[] table = (int[])game.score.sKineticHighScores.score.Clone();
            for (int i = 0; i < game.score.numHighScores; i++)
                game.score.sKineticHighScores.score[i] = 10000000;
            fixture.Press(Buttons.A);
            fixture.Press(Buttons.A);

            // the ship brings an enemy down, which earns experience
            int experience = game.score.sKineticHighScores.experiencePoints;
            fixture.BringAnEnemyDown();
            Assert.True(fixture.JumpUntil(g => g.singleKinetic.state != SingleKinetic.State.playing, 30000));
            fixture.Step(2);

            Assert.DoesNotContain(game.singleKinetic.currentScore, game.score.sKineticHighScores.score);
            Assert.True(game.score.sKineticHighScores.experiencePoints > experience);
            Assert.Equal(game.score.sKineticHighScores.experiencePoints, NextStart().sKineticHighScores.experiencePoints);
            // The original table goes back because later tests share this game.
            table.CopyTo(game.score.sKineticHighScores.score, 0);
            fixture.ToMainMenu();
        }

        [Fact]
        public void ASecondHighScoreOfTheRunIsSavedWithoutTheNamePrompt()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            fixture.EnterFromMenu();
            // With the name already marked as changed, the check is expected to save straight away
            // rather than wait on the name prompt.
            game.score.playerHasChangedTheirName = true;
            // One thousand above the current best, so the score takes index 0.
            int best = game.score.sKineticHighScores.score[0] + 1000;

            game.score.sKineticCheckHighScores(best, game);
            fixture.Step(2);

            Assert.Equal(best, NextStart().sKineticHighScores.score[0]);
            fixture.ToMainMenu();
        }
    }
}
