/*
 * Tests MainMenu's three buttons through key clicks, on a menu that OpenMenu has built,
 * initialized and idled once.
 */
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GalreZo.Tests
{
    public class MenuTests : GameTest
    {
        private static MainMenu OpenMenu()
        {
            var menu = new MainMenu();
            menu.Initialize();
            Idle(menu, 1);
            return menu;
        }

        [Fact]
        public void PlayStartsARunAfterTheTransition()
        {
            MainMenu menu = OpenMenu();
            // Play is selected from the start, so Enter presses it.
            Click(menu, Keys.Enter);

            Assert.Equal(Screen.SwitchTo.ToGame, menu.swapScreen);
            Assert.True(menu.transition.active);
        }

        [Fact]
        public void EscapeSelectsQuitThenQuits()
        {
            MainMenu menu = OpenMenu();
            Click(menu, Keys.Escape);
            // The first Escape only moves the selection to Quit.
            Assert.False(Config.mExit);

            Click(menu, Keys.Escape);
            Assert.True(Config.mExit);
        }

        [Fact]
        public void SettingsOpensThePanelAndEscapeAppliesAndReturns()
        {
            MainMenu menu = OpenMenu();
            // Down moves from Play to Settings, and Enter opens it.
            Click(menu, Keys.Down, Keys.Enter);
            Assert.True(Field<bool>(menu, "mShowSettings"));

            // The panel has the keys now: Escape neither quits nor selects Quit.
            Click(menu, Keys.Escape);
            Assert.False(Field<bool>(menu, "mShowSettings"));
            Assert.False(Config.mExit);
            // The file exists once the panel has been applied on closing.
            Assert.True(File.Exists("settings.xml"));

            // The selection is still on Settings, so Enter opens the panel again.
            Click(menu, Keys.Enter);
            Assert.True(Field<bool>(menu, "mShowSettings"));
        }
    }
}
