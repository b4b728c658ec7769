/*
 * Drives two screens that share the red-arrow option rows: the pause screen of a single Kinetic
 * round and the settings screen opened from the main menu. Each test reaches the volume row,
 * toggles music with A and checks the song state, holds the D-pad to change the volume, then runs
 * ToggleSoundAndVibration. Each test ends on the main menu for the tests that follow on the shared
 * game.
 */
using Kinetic_Kube_S_Xbox;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace KineticKubeS.Tests
{
    // Jobs 8 and 9: the pause screen of a round and the settings screen from the main menu.
    [Collection("Game")]
    public class OptionsTests
    {
        readonly GameFixture fixture;

        public OptionsTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // From the volume row: down to sound, A off and on; down to vibration, A off (no rumble) and on.
        void ToggleSoundAndVibration()
        {
            // Each row is one Down press below the last, and each A flips its setting.
            Game1 game = fixture.Game;
            fixture.Press(Buttons.DPadDown);
            fixture.Press(Buttons.A);
            Assert.False(game.music.soundOn);
            fixture.Press(Buttons.A);
            Assert.True(game.music.soundOn);

            fixture.Press(Buttons.DPadDown);
            fixture.Press(Buttons.A);
            Assert.False(game.vibrationOn);
            // With vibration off, a full-strength request is expected to leave player one's
            // vibration level at 0.
            game.setBigVibration(game.playerIndex[0], 1f);
            Assert.Equal(0f, game.vibrationFloat[0]);
            fixture.Press(Buttons.A);
            Assert.True(game.vibrationOn);
        }

        [Fact]
        public void PauseTogglesMusicSoundVibrationAndVolumeThenResumesOrQuits()
        {
            Game1 game = fixture.Game;
            Music music = game.music;
            fixture.ToMainMenu();
            // With no moves, the menu opens single player Kinetic, and the two A presses are
            // expected to start a round.
            fixture.EnterFromMenu();
            fixture.Press(Buttons.A);
            fixture.Press(Buttons.A);
            Assert.Equal(SingleKinetic.State.playing, game.singleKinetic.state);

            fixture.Press(Buttons.Start);
            Assert.Equal(SingleKinetic.State.paused, game.singleKinetic.state);
            game.RunOneFrame();
            // Two Up presses from where the pause menu opens are expected to land on the volume
            // row.
            fixture.Press(Buttons.DPadUp);
            fixture.Press(Buttons.DPadUp);
            Assert.Equal(Options.RedArrowState.volume, game.options.redArrow.state);

            fixture.Press(Buttons.A);
            Assert.False(music.musicOn);
            // Turning music off in a round pauses the action song; on the settings screen, the
            // menu song is paused instead.
            Assert.Equal(Music.SongState.actionPaused, music.songState);
            fixture.Press(Buttons.A);
            Assert.True(music.musicOn);
            Assert.Equal(Music.SongState.actionPlaying, music.songState);

            float volume = music.volumeFloat;
            // Holding for 10 frames changes volumeFloat, and MediaPlayer.Volume must follow it
            // scaled by 100, to three decimals: a volumeFloat of 45 gives 0.45.
            fixture.HoldFor(Buttons.DPadLeft, 10);
            Assert.True(music.volumeFloat < volume);
            Assert.Equal(music.volumeFloat / 100, MediaPlayer.Volume, 3);

            ToggleSoundAndVibration();
            game.RunOneFrame();

            // B resumes the round. Start twice pauses and resumes it. Start and then Back quits to
            // the main menu.
            fixture.Press(Buttons.B);
            Assert.Equal(SingleKinetic.State.playing, game.singleKinetic.state);
            fixture.Press(Buttons.Start);
            fixture.Press(Buttons.Start);
            Assert.Equal(SingleKinetic.State.playing, game.singleKinetic.state);
            fixture.Press(Buttons.Start);
            fixture.Press(Buttons.Back);
            Assert.Equal(GameState.GeneralState.mainMenu, game.gameState.generalState);
        }

        [Fact]
        public void SettingsScreenTogglesMusicSoundVibrationAndVolume()
        {
            Game1 game = fixture.Game;
            Music music = game.music;
            fixture.ToMainMenu();
            // Two moves right open the settings screen, whose arrow starts on the volume row.
            fixture.EnterFromMenu(Buttons.DPadRight, Buttons.DPadRight);
            Assert.Equal(GameState.GeneralState.options, game.gameState.generalState);
            Assert.Equal(Options.RedArrowState.volume, game.options.redArrow.state);
            game.RunOneFrame();

            fixture.Press(Buttons.A);
            Assert.False(music.musicOn);
            Assert.Equal(Music.SongState.menuPaused, music.songState);
            fixture.Press(Buttons.A);
            Assert.True(music.musicOn);
            Assert.Equal(Music.SongState.menuPlaying, music.songState);

            float volume = music.volumeFloat;
            fixture.HoldFor(Buttons.DPadRight, 10);
            Assert.True(music.volumeFloat > volume);
            Assert.Equal(music.volumeFloat / 100, MediaPlayer.Volume, 3);

            ToggleSoundAndVibration();

            // B leaves the settings screen for the main menu.
            fixture.Press(Buttons.B);
            Assert.Equal(GameState.GeneralState.mainMenu, game.gameState.generalState);
        }
    }
}
