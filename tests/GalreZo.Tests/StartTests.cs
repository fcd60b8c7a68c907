/*
 * Each test builds Game1, runs one frame, reads the private currentScreen and disposes the game.
 * The first test checks that a start writes both files with their defaults and opens the menu with
 * its transition and music. The second test checks that saved settings come back at the next
 * start.
 */
using System.IO;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace GalreZo.Tests
{
    /// <summary>
    /// Starts the real Game1 for one frame (a window, so these need a display: Xvfb here).
    /// </summary>
    public class StartTests : GameTest
    {
        private static Screen StartGame()
        {
            using (var game = new Game1())
            {
                game.RunOneFrame();
                return Field<Screen>(game, "currentScreen");
            }
        }

        [Fact]
        public void FirstStartWritesBothFilesAndOpensTheMainMenuWithMusic()
        {
            // Unmuted, so the menu's music should be playing after the frame.
            Config.mMuted = false;
            Screen screen = StartGame();

            Assert.IsType<MainMenu>(screen);
            Assert.True(screen.transition.active);
            Assert.Contains("<Volume>0.4</Volume>", File.ReadAllText("settings.xml"));
            Assert.Contains("ArrayOfEntry", File.ReadAllText("highscore.xml"));
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }

        [Fact]
        public void SavedSettingsAreLoadedAtTheNextStart()
        {
            Config.mShowTutorials = false;
            Config.mVolume = 0.7f;
            Config.mMuted = true;
            // Saves one set of values and then overwrites the statics, so only loading at start
            // can bring the saved values back.
            Config.SaveSettings();
            Config.mShowTutorials = true;
            Config.mVolume = 0.4f;
            Config.mMuted = false;

            StartGame();

            Assert.False(Config.mShowTutorials);
            Assert.Equal(0.7f, Config.mVolume);
            Assert.True(Config.mMuted);
            // The loaded volume reaches the MediaPlayer, and being muted keeps the music from
            // playing.
            Assert.Equal(0.7f, MediaPlayer.Volume);
            Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
        }
    }
}
