/*
 * Exercises Multi Kinetic on the shared game. ToPreGame buys the game and opens the controller
 * screen. The round test adds a second pad, plays until the kube bursts and the round ends, then
 * checks the score table and the kill count. The join test checks which pad fills which slot. The
 * last two tests call the CPU aiming and CPU kube code directly, placing objects by setting their
 * fields.
 */
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace KineticKubeS.Tests
{
    // Job 6: Multi Kinetic, unlocked: players join with X, a round in which each drives a part, its score and awards.
    [Collection("Game")]
    public class MultiKineticTests
    {
        readonly GameFixture fixture;

        public MultiKineticTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Unlock follows ToMainMenu because ToMainMenu turns trial mode back on; one move right on
        /// the menu reaches Multi Kinetic.
        /// </summary>
        void ToPreGame()
        {
            fixture.ToMainMenu();
            fixture.Unlock();
            fixture.EnterFromMenu(Buttons.DPadRight);
            Assert.Equal(GameState.GeneralState.multiKinetic, fixture.Game.gameState.generalState);
            Assert.Equal(MultiPlayerKinetic.PreGameState.controllers, fixture.Game.multiPlayerKinetic.preGameState);
        }

        [Fact]
        public void RoundWithTwoPlayersShowsTheExplosionAndCountsItsOwnKills()
        {
            Game1 game = fixture.Game;
            ToPreGame();
            // PressOn creates the second virtual controller on first use, and its X is expected to
            // join it as player two.
            fixture.PressOn(1, Buttons.X);
            Assert.True(game.padAlive[1]);
            fixture.Press(Buttons.DPadDown);
            fixture.Press(Buttons.A);
            Assert.Equal(MultiPlayerKinetic.State.playing, game.multiPlayerKinetic.state);
            // The table's kill count is zeroed and the single-player count is set to 500. The
            // later equality check therefore passes only if the round records its own kills, not
            // the single-player ones.
            game.score.sKineticHighScores.enemiesBeaten = 0;
            game.singleKinetic.enemiesBeaten = 500;
            game.RunOneFrame();

            // the ship's player brings an enemy down
            fixture.BringAnEnemyDown();
            // One Step lets the game count the enemy whose health BringAnEnemyDown set to zero.
            fixture.Step();
            Assert.True(game.multiPlayerKinetic.enemiesBeaten > 0);

            // The round is expected to keep playing for a frame after the kube turns to particles.
            // PlayRoundOut then jumps until the round ends, within 600 frames.
            Assert.True(fixture.JumpUntil(g => g.kube.state == KineticKube.State.particles, 60000));
            fixture.Step();
            Assert.Equal(MultiPlayerKinetic.State.playing, game.multiPlayerKinetic.state);
            game.RunOneFrame();
            fixture.PlayRoundOut(g => g.multiPlayerKinetic.state == MultiPlayerKinetic.State.playing, g => g.multiPlayerKinetic.currentScore, g => g.score.sKineticHighScores.score, 600);
            Assert.Equal(MultiPlayerKinetic.State.preGame, game.multiPlayerKinetic.state);

            Assert.True(game.multiPlayerKinetic.currentScore > 0);
            Assert.Equal(game.multiPlayerKinetic.enemiesBeaten, game.score.sKineticHighScores.enemiesBeaten);
            // This round is expected to leave that pre-game box still locked.
            Assert.False(game.preGame.column[1].box[5].unlocked);
            // Up and then Y from player one drops the joined pad, so later tests start with slot 1
            // empty.
            fixture.Press(Buttons.DPadUp);
            fixture.Press(Buttons.Y);
            Assert.False(game.padAlive[1]);
            fixture.ToMainMenu();
        }

        /// <summary>
        /// The first Y clears pads left joined from earlier. Pad three then takes slot 1 and is
        /// recorded as PlayerIndex.Three, and pad two takes slot 2. A second X from pad two adds no
        /// slot 3, so a pad joins only once.
        /// </summary>
        [Fact]
        public void PlayersJoinWithXAndPlayerOneDropsThemWithY()
        {
            Game1 game = fixture.Game;
            ToPreGame();
            fixture.Press(Buttons.Y);
            fixture.PressOn(2, Buttons.X);
            Assert.True(game.padAlive[1]);
            Assert.Equal(Microsoft.Xna.Framework.PlayerIndex.Three, game.playerIndex[1]);
            Assert.False(game.padAlive[2]);

            fixture.PressOn(1, Buttons.X);
            Assert.True(game.padAlive[2]);
            Assert.Equal(Microsoft.Xna.Framework.PlayerIndex.Two, game.playerIndex[2]);
            fixture.PressOn(1, Buttons.X);
            Assert.False(game.padAlive[3]);

            // One Y from player one empties both slots and returns the screen to chooseTwo.
            fixture.Press(Buttons.Y);
            Assert.False(game.padAlive[1]);
            Assert.False(game.padAlive[2]);
            Assert.Equal(ChooseControllers.ChooseState.chooseTwo, game.chooseControllers.chooseState);
            fixture.ToMainMenu();
        }

        /// <summary>
        /// With the purple kube placed and the target set to (1300, 720), calling aim.update
        /// directly up to 300 times must change goToPosition, which shows that the target was
        /// reached and a new one chosen. Turning ai back off leaves it as the shared game had it.
        /// </summary>
        [Fact]
        public void TheCpuAimReachesATargetInTheLowerRightAndRetargets()
        {
            Game1 game = fixture.Game;
            game.aiming.aim.spawn();
            game.aiming.ai.on = true;
            game.kube.state = KineticKube.State.onFloor;
            game.purpleKube.rect.X = 640;
            game.purpleKube.rect.Y = 350;
            game.aiming.ai.setGoToPosition(1300, 720);
            Microsoft.Xna.Framework.Vector2 target = game.aiming.ai.goToPosition;

            for (int i = 0; i < 300 && game.aiming.ai.goToPosition == target; i++)
                game.aiming.aim.update(game);
            Assert.NotEqual(target, game.aiming.ai.goToPosition);
            game.aiming.ai.on = false;
        }

        [Fact]
        public void TheCpuKubeFallsOffAnEdgeAndJumpsOnlyFromALivePlatform()
        {
            // Only platform 0 stays alive, with its top left at (500, 400); the other platforms
            // cannot catch the kube.
            Game1 game = fixture.Game;
            PurpleKube kube = game.purpleKube;
            Buildings.PlatForm[] platforms = game.buildings.platforms;
            for (int i = 0; i < game.buildings.numPlatforms; i++)
                platforms[i].alive = false;
            platforms[0].alive = true;
            platforms[0].rect.X = 500;
            platforms[0].rect.Y = 400;
            game.laserBeam.laserRailState = LaserBeam.LaserRailState.railUp;
            kube.aI.cpuControlled = true;
            kube.speed = 13;

            // walking left off the platform's left end
            kube.rect.X = 500 - kube.rect.Width + 2;
            kube.rect.Y = 400 - kube.rect.Height + 1;
            kube.oldRect = kube.rect;
            kube.state = PurpleKube.State.onFloor;
            kube.aI.choiceX = 0;
            kube.moveLeftAndRight(game);
            Assert.Equal(PurpleKube.State.jumping, kube.state);

            // near the right end: no new jump in the air or from a dead platform
            kube.rect.X = platforms[0].rect.Right - kube.rect.Width - 10;
            kube.rect.Y = 400 - kube.rect.Height + 1;
            Assert.False(kube.aI.aiJump(game));
            kube.state = PurpleKube.State.onFloor;
            platforms[0].alive = false;
            Assert.False(kube.aI.aiJump(game));
            platforms[0].alive = true;
            Assert.True(kube.aI.aiJump(game));
            Assert.Equal(PurpleKube.State.jumping, kube.state);
        }
    }
}
