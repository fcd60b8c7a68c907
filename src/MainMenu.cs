/*
 * Keeps the Play, Settings and Quit buttons in mButtons in that order, with mIndex marking the
 * selected one. Each Update takes the index from keyboard navigation and mouse hover. Only when
 * the index changed does it reset every button, reselect the one at mIndex and play the move
 * sound. While the settings panel is shown, it takes all input and is drawn in place of the
 * buttons, and nothing updates while the window lacks focus.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    /// <summary>
    /// Title screen: Play starts a run, Settings opens the settings panel, Quit closes the game.
    /// </summary>
    class MainMenu : Screen
    {
        private Button mPlay;
        private Button mSettings;
        private Button mExit;
        /// <summary>
        /// The order matters: Quit must stay last, because the Escape handling treats maxIndex - 1
        /// as Quit.
        /// </summary>
        List<Button> mButtons = new List<Button>();
        private int mIndex;

        /// <summary>
        /// Built once, so the panel keeps its state across visits to the menu.
        /// </summary>
        private Settings mSettingsPanel = new Settings();
        private bool mShowSettings;

        public override void Initialize()
        {
            base.Initialize();
            AudioHandler.PlayBGM(Assets.bgmMenu);

            // The buttons are rebuilt on every Initialize, and clearing first keeps the list at
            // three.
            mButtons.Clear();
            mPlay = new Button(null, "Play", new Vector2(690, 220), 160, 26, false);
            // Matches mIndex 0 below, since buttons are only reselected when the index changes.
            mPlay.SetSelected(true);
            mPlay.SetEntrance(.2f, 300);
            mButtons.Add(mPlay);

            mSettings = new Button(null, "Settings", new Vector2(690, 260), 160, 26, false);
            mSettings.SetEntrance(.35f, 300);
            mButtons.Add(mSettings);

            mExit = new Button(null, "Quit", new Vector2(690, 300), 160, 26, false);
            mExit.SetEntrance(.5f, 300);
            mButtons.Add(mExit);

            mIndex = 0;
            mShowSettings = false;
        }

        public override void DeInitialize()
        {
            base.DeInitialize();

            mButtons.Clear();
        }

        public override void Update(float deltaTime)
        {
            if (!Config.mFocus)
                return;

            if (mShowSettings)
            {
                mSettingsPanel.Update(deltaTime);
                if (mSettingsPanel.Return())
                {
                    mSettingsPanel.Apply();
                    mShowSettings = false;
                }
                // Returning here keeps the Escape that closes the panel from also moving the menu
                // to Quit.
                return;
            }

            // Kept so the code can tell whether this frame's input moved the selection.
            int currentIndex = mIndex;
            int maxIndex = mButtons.Count;
            InputHandler.KeyboardVerticalNavigation(ref mIndex, maxIndex);

            for (int i = 0; i < maxIndex; i++)
            {
                // Hover overrides the keyboard. If several buttons report hover, the last one
                // wins.
                if (mButtons[i].IsMouseOver())
                    mIndex = i;
            }

            // The first Escape selects Quit; a second one, or pressing Quit, exits.
            if (InputHandler.KeyClicked(Keys.Escape) || mExit.IsPressed())
            {
                // Example: with Play selected (index 0), Escape moves to index 2. A second Escape,
                // now on Quit, sets Config.mExit.
                if (mIndex != maxIndex - 1 && !mExit.IsPressed())
                    mIndex = maxIndex - 1;
                else
                    Config.mExit = true;
            }
            if (currentIndex != mIndex)
                AudioHandler.PlaySFX(Assets.sfxMenuMove);

            for (int i = 0; i < maxIndex; i++)
            {
                mButtons[i].UpdateEntrance(deltaTime);
                // Resetting and reselecting only on change lets a held selection keep its state
                // from frame to frame.
                if (currentIndex != mIndex)
                {
                    mButtons[i].Reset();
                    mButtons[i].SetSelected(mIndex == i);
                }
                if (mButtons[i].GetSelected())
                    mButtons[i].UpdateSideways(deltaTime);
            }

            if (mPlay.IsPressed())
            {
                swapScreen = SwitchTo.ToGame;
                transition.Activate();
                AudioHandler.PlaySFX(Assets.sfxMenuSelect);
            }
            if (mSettings.IsPressed())
            {
                mShowSettings = true;
                AudioHandler.PlaySFX(Assets.sfxMenuSelect);
            }
        }

        public override void Draw(SpriteBatch sb)
        {
            sb.Draw(Assets.bgMenu, Vector2.Zero, Color.White);

            if (mShowSettings)
            {
                mSettingsPanel.Draw(sb);
            }
            else
            {
                // The buttons stay hidden while the panel is open.
                for (int i = 0, maxIndex = mButtons.Count; i < maxIndex; i++)
                    mButtons[i].Draw(sb);
            }

            base.Draw(sb);
        }
    }
}
