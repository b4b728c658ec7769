/*
 * Covers Single and Multi Survival on the shared game and several rules beneath them. Full rounds
 * run from the main menu until every plane is down and are then checked with
 * AllPlanesDownAndScoreInTheTable. The survival high-score check is fed a known table. Blockers,
 * the big bomb's lasers and the purple special are driven directly through their spawn, update and
 * set calls. Those direct tests reset what they touch, such as set calls, stopped sounds and the
 * decision-maker state, so later tests on the same game do not inherit it.
 */
using System.Linq;
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace KineticKubeS.Tests
{
    // Jobs 4 and 7: Single Survival and Multi Survival, unlocked, from the main menu to game over.
    [Collection("Game")]
    public class SurvivalTests
    {
        readonly GameFixture fixture;

        public SurvivalTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // Game over: every plane is down and the round's score stands in the survival table.
        void AllPlanesDownAndScoreInTheTable(int roundScore)
        {
            Game1 game = fixture.Game;
            // A plane counts as down when its state is anything other than alive.
            Assert.All(game.planes.player, plane => Assert.NotEqual(Planes.PlaneState.alive, plane.state));
            Assert.True(roundScore > 0);
            // Multi Survival's score is also checked against this single-survival table.
            Assert.Contains(roundScore, game.score.singleSurvivalScores.score);
        }

        [Fact]
        public void SingleSurvivalRoundEndsWhenThePlanesAreDownAndRecordsItsScore()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            fixture.Unlock();
            fixture.EnterFromMenu(Buttons.DPadDown);
            Assert.Equal(GameState.GeneralState.singlePlayerSurvival, game.gameState.generalState);
            // The pre-game menu opens on the experience store, and three DPadDown moves reach
            // Play.
            Assert.Equal(SingleSurvival.PreGameState.expStore, game.singleSurvival.preGame.preGameState);

            fixture.Press(Buttons.DPadDown);
            fixture.Press(Buttons.DPadDown);
            fixture.Press(Buttons.DPadDown);
            Assert.Equal(SingleSurvival.PreGameState.Play, game.singleSurvival.preGame.preGameState);
            fixture.Press(Buttons.A);
            Assert.Equal(SingleSurvival.State.playing, game.singleSurvival.state);
            game.RunOneFrame();

            Assert.True(fixture.StepUntil(g => g.singleSurvival.state != SingleSurvival.State.playing, 60000));
            Assert.Equal(SingleSurvival.State.preGame, game.singleSurvival.state);
            AllPlanesDownAndScoreInTheTable(game.singleSurvival.currentScore);
            game.RunOneFrame();
            fixture.ToMainMenu();
        }

        [Fact]
        public void MultiSurvivalRoundWithTwoPlayersEndsWhenThePlanesAreDown()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            fixture.Unlock();
            // Right then down from the main menu leads to Multi Survival, as the next assertion
            // checks.
            fixture.EnterFromMenu(Buttons.DPadRight, Buttons.DPadDown);
            Assert.Equal(GameState.GeneralState.multiSurvival, game.gameState.generalState);
            Assert.Equal(MultiSurvival.PreGameState.controllers, game.multiSurvival.preGame.preGameState);

            // X on the second controller joins it, which sets padAlive[1].
            fixture.PressOn(1, Buttons.X);
            Assert.True(game.padAlive[1]);
            // Four DPadDown moves from the controllers screen reach Play.
            for (int i = 0; i < 4; i++)
                fixture.Press(Buttons.DPadDown);
            Assert.Equal(MultiSurvival.PreGameState.Play, game.multiSurvival.preGame.preGameState);
            fixture.Press(Buttons.A);
            // One extra frame after A is needed before the state reads playing.
            fixture.Step();
            Assert.Equal(MultiSurvival.State.playing, game.multiSurvival.state);
            // The joined second player flies its own plane instead of the AI.
            Assert.False(game.planes.player[1].aiControlled);
            game.RunOneFrame();

            Assert.True(fixture.StepUntil(g => g.multiSurvival.state != MultiSurvival.State.playing, 60000));
            Assert.Equal(MultiSurvival.State.preGame, game.multiSurvival.state);
            AllPlanesDownAndScoreInTheTable(game.multiSurvival.currentScore);
            game.RunOneFrame();
            // Four DPadUp moves go back to the controllers screen, where Y removes the second
            // controller so later tests see only one pad.
            for (int i = 0; i < 4; i++)
                fixture.Press(Buttons.DPadUp);
            fixture.Press(Buttons.Y);
            Assert.False(game.padAlive[1]);
            fixture.ToMainMenu();
        }

        [Fact]
        public void SurvivalHighScoresRankTheBestALowerPlaceOrNoPlace()
        {
            Game1 game = fixture.Game;
            Score score = game.score;
            // This builds a known table of eight entries, 800 down to 100, named "Rank 0" to "Rank
            // 7".
            for (int i = 0; i < score.numSurvivalHighScores; i++)
            {
                score.singleSurvivalScores.score[i] = (score.numSurvivalHighScores - i) * 100;
                score.singleSurvivalScores.name[i] = "Rank " + i;
            }
            score.playersName = "Pilot";

            // 100 only ties the lowest entry, so the result is noHighScores and nothing changes.
            Assert.Equal(Score.HighScoresCheck.noHighScores, score.checkSingleSurvivalHighScores(100, game));
            Assert.Equal(new[] { 800, 700, 600, 500, 400, 300, 200, 100 }, score.singleSurvivalScores.score);

            // 150 beats only the last entry, so the result is highScore and it replaces index 7
            // under the player's name.
            Assert.Equal(Score.HighScoresCheck.highScore, score.checkSingleSurvivalHighScores(150, game));
            Assert.Equal(new[] { 800, 700, 600, 500, 400, 300, 200, 150 }, score.singleSurvivalScores.score);
            Assert.Equal("Pilot", score.singleSurvivalScores.name[7]);

            // 801 beats the best, so the result is bestScore and it goes first. The names shift
            // down with their scores.
            Assert.Equal(Score.HighScoresCheck.bestScore, score.checkSingleSurvivalHighScores(801, game));
            Assert.Equal(new[] { 801, 800, 700, 600, 500, 400, 300, 200 }, score.singleSurvivalScores.score);
            Assert.Equal(new[] { "Pilot", "Rank 0", "Rank 1" }, score.singleSurvivalScores.name.Take(3));
            fixture.Step(2);
        }

        [Fact]
        public void BlockersMoveDownUpOrStraight()
        {
            Game1 game = fixture.Game;
            var seen = new System.Collections.Generic.HashSet<Blockers.State>();
            // After 300 spawns, the static Blockers.state read after each one must have shown all
            // three directions.
            for (int i = 0; i < 300; i++)
            {
                game.blockers.spawn(game);
                seen.Add(Blockers.state);
            }
            Assert.Equal(new[] { Blockers.State.down, Blockers.State.up, Blockers.State.straight }, seen.OrderBy(state => state));
            // set() returns the blockers to their starting state after the forced spawns.
            game.blockers.set();
        }

        [Fact]
        public void OnlyTheBigBombLaserThatWasSpawnedHurtsAPlane()
        {
            Game1 game = fixture.Game;
            BigBomb bigBomb = game.bigBomb;
            // All planes are switched off, and then only plane 0 is set up, at Y 300.
            for (int i = 0; i < game.planes.numPlanes; i++)
                game.planes.player[i].state = Planes.PlaneState.none;
            game.planes.player[0].set(0);
            game.planes.player[0].rect.Y = 300;
            bigBomb.set();
            // With no active detonators, the bomb is put in its shooting state and both guns are
            // placed at 300 - 36, lined up against the plane.
            BigBomb.activeDetonators = 0;
            bigBomb.state = BigBomb.State.shooting;
            bigBomb.leftBody.gun.gunRect.Y = bigBomb.rightBody.gun.gunRect.Y = 300 - 36;
            int health = game.planes.player[0].healthBar.health;

            // An update with no laser spawned must leave health alone even though the guns are
            // lined up with the plane.
            bigBomb.update(game);
            Assert.Equal(health, game.planes.player[0].healthBar.health);

            // Spawning only the right gun's laser must cost exactly one health point.
            bigBomb.rightBody.gun.laser.spawn(bigBomb.rightBody.gun.gunRect);
            bigBomb.update(game);
            Assert.Equal(health - 1, game.planes.player[0].healthBar.health);
            // The bomb is reset and every sound stopped so nothing carries into the next test.
            bigBomb.set();
            game.sounds.stopAllSounds();
        }

        [Fact]
        public void APurplePulseInABombWaveLeavesTheScoreOverDetonatorsThatAreNotOut()
        {
            Game1 game = fixture.Game;
            BigBomb bigBomb = game.bigBomb;
            SurvivalSpecial special = game.planes.player[0].special;
            // Every detonator is initiated at 580, 342 and the bomb is reset, with the decision
            // maker in its bomb state, to stage a bomb wave.
            for (int i = 0; i < bigBomb.numDetonators; i++)
                bigBomb.detonator[i].initiate(580, 342);
            bigBomb.set();
            game.decisionMaker.state = DecisionMaker.State.bomb;
            game.planes.player[0].set(0);
            special.set();
            // Both modes' scores are recorded because the pulse must change neither.
            int singleScore = game.singleSurvival.currentScore, multiScore = game.multiSurvival.currentScore;

            special.purple.spawn(game.planes.player[0].rect, 0, game);
            // The special is updated until the purple pulse is no longer active, so its whole run
            // is covered.
            while (special.purple.state == SurvivalSpecial.State.active)
                special.update(game);
            Assert.Equal(singleScore, game.singleSurvival.currentScore);
            Assert.Equal(multiScore, game.multiSurvival.currentScore);
            // The decision maker goes back to choose so the staged wave does not carry over.
            game.decisionMaker.state = DecisionMaker.State.choose;
            game.sounds.stopAllSounds();
        }
    }
}
