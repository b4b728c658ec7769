/*
 * Drives Single Jump on the shared game. StartRound unlocks the game and walks two places down
 * from the main menu. It checks each step through preGame, chooseDifficulty and playing. The tests
 * then play rounds out, buy slow motion, and force bomb positions or bomb-intelligence timers to
 * see how one frame reacts. Each test ends at the main menu because the other test classes use the
 * same game.
 */
using System.Linq;
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace KineticKubeS.Tests
{
    // Job 5: Single Jump, unlocked: casual and pro rounds, the bombs, slow motion.
    [Collection("Game")]
    public class SingleJumpTests
    {
        readonly GameFixture fixture;

        public SingleJumpTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // From the main menu to the difficulty screen, then X (casual) or Y (pro).
        void StartRound(Buttons difficulty)
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            // Without Unlock, a locked mode plays the upsell video instead of opening, as
            // TrialTests shows.
            fixture.Unlock();
            fixture.EnterFromMenu(Buttons.DPadDown, Buttons.DPadDown);
            Assert.Equal(GameState.GeneralState.singlePlayerJump, game.gameState.generalState);
            Assert.Equal(SingleJump.State.preGame, game.singleJump.state);
            fixture.Press(Buttons.A);
            Assert.Equal(SingleJump.State.chooseDifficulty, game.singleJump.state);
            fixture.Press(difficulty);
            Assert.Equal(SingleJump.State.playing, game.singleJump.state);
        }

        [Fact]
        public void CasualAndProRoundsEndWithTheirScoreRecorded()
        {
            Game1 game = fixture.Game;
            foreach (Buttons difficulty in new[] { Buttons.X, Buttons.Y })
            {
                StartRound(difficulty);
                // X starts a casual round and Y a pro round.
                Assert.Equal(difficulty == Buttons.X ? SingleJump.Difficulty.casual : SingleJump.Difficulty.pro, game.singleJump.difficulty);
                game.RunOneFrame();
                int experience = game.score.sKineticHighScores.experiencePoints;

                // PlayRoundOut is given the still-playing test, the current score, the jump table
                // and a limit of 60000.
                fixture.PlayRoundOut(g => g.singleJump.state == SingleJump.State.playing, g => g.singleJump.currentScore, g => g.score.jumpHighScores.score, 60000);
                Assert.Equal(SingleJump.State.preGame, game.singleJump.state);
                Assert.True(game.singleJump.currentScore > 0);
                // When the round ends, the equipment label must be refreshed to the new total,
                // written as "Exp: " followed by the number.
                Assert.Equal("Exp: " + game.score.sKineticHighScores.experiencePoints, game.singleJump.equipment.expString);
                game.RunOneFrame();
            }
            fixture.ToMainMenu();
        }

        [Fact]
        public void SlowMotionBoughtWithExperienceSlowsTheRoundOnY()
        {
            Game1 game = fixture.Game;
            fixture.ToMainMenu();
            fixture.Unlock();
            fixture.EnterFromMenu(Buttons.DPadDown, Buttons.DPadDown);
            // slowMotionState is static, so the level owned beforehand is read first. The purchase
            // must raise it by exactly one.
            SingleJump.SlowMotionState owned = SingleJump.slowMotionState;
            // Setting experience to exactly the cost means a successful purchase leaves zero.
            game.score.sKineticHighScores.experiencePoints = game.singleJump.equipment.cost;
            fixture.Press(Buttons.X);
            Assert.Equal(owned + 1, SingleJump.slowMotionState);
            Assert.Equal(0, game.score.sKineticHighScores.experiencePoints);

            // A leaves preGame and Y starts a pro round.
            fixture.Press(Buttons.A);
            fixture.Press(Buttons.Y);
            // The predicate never holds, so this simply runs 30 iterations while slow motion stays
            // off.
            fixture.JumpUntil(g => false, 30);
            Assert.False(game.singleJump.slowMotion.on);
            int bar = game.singleJump.slowMotion.frontRect.Width;
            Assert.True(bar > 0);
            // Y switches slow motion on. After 80 more iterations the bar must be narrower than
            // before, so it drains while the effect is on.
            fixture.Press(Buttons.Y);
            Assert.True(game.singleJump.slowMotion.on);
            fixture.JumpUntil(g => false, 80);
            Assert.True(game.singleJump.slowMotion.frontRect.Width < bar);
            fixture.ToMainMenu();
        }

        [Fact]
        public void BombsThatFallOffTheScreenAreSpawnedAgain()
        {
            Game1 game = fixture.Game;
            StartRound(Buttons.Y);
            for (int i = 0; i < game.bombs.numBombs; i++)
            {
                game.bombs.bomb[i].alive = true;
                game.bombs.bomb[i].bombState = Bombs.BombState.falling;
                // Every bomb is made alive and falling and is placed at Y 721. One frame later
                // none may be alive.
                game.bombs.bomb[i].rect.Y = 721;
            }
            fixture.Step();
            Assert.DoesNotContain(game.bombs.bomb, bomb => bomb.alive);

            // A respawn shows up within 600 iterations as any live bomb with Y under 720.
            Assert.True(fixture.JumpUntil(g => g.bombs.bomb.Any(bomb => bomb.alive && bomb.rect.Y < 720), 600));
            fixture.ToMainMenu();
        }

        [Fact]
        public void TheRandomBombModeLastsUntilItsTimeIsUp()
        {
            Game1 game = fixture.Game;
            StartRound(Buttons.Y);
            game.bombs.intelState = Bombs.IntelligenceState.random;
            // With decisionTimer at 0, the random mode must survive a frame.
            game.bombs.intelStruct.decisionTimer = 0;
            fixture.Step();
            Assert.Equal(Bombs.IntelligenceState.random, game.bombs.intelState);

            // With the timer set to 20001, the next frame must drop the mode back to none.
            game.bombs.intelStruct.decisionTimer = 20001;
            fixture.Step();
            Assert.Equal(Bombs.IntelligenceState.none, game.bombs.intelState);
            fixture.ToMainMenu();
        }
    }
}
