/*
 * Builds a four-button pause menu with staggered entrance animations and tracks which button is
 * selected, driven by keyboard navigation, mouse hover and Escape. Initialize must run before
 * Update, Draw or the query methods, because it creates the buttons those methods use. Each frame,
 * Update moves the highlight and animates the buttons, and the caller polls Resume, Retry,
 * ExitToWindows and ExitToMenu to act on a press.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class Pause
    {
        private List<Button> mButtons;
        private Button mResume;
        private Button mRetry;
        private Button mExMenu;
        private Button mExWindows;

        /// <summary>
        /// mIndex is the selected button's position in mButtons. mbExMenu records a request to
        /// leave for the menu made through Escape, and only Initialize and DeInitialize clear it.
        /// </summary>
        private int mIndex;
        private bool mbExMenu;

        public Pause()
        {
            mButtons = new List<Button>();
        }

        public void Initialize()
        {
            mButtons.Clear();

            // Resume starts selected to match mIndex = 0. Buttons are only reselected when the
            // index changes, so nothing else would mark it.
            mResume = new Button(null, "Resume", new Vector2(170, 170), 210, 26, true); 
            mResume.SetSelected(true);
            mResume.SetEntrance(0.3f, 400);
            mButtons.Add(mResume);

            mRetry = new Button(null, "Retry", new Vector2(170, 210), 210, 26, true);
            mRetry.SetEntrance(0.45f, 400);
            mButtons.Add(mRetry);

            mExWindows = new Button(null, "Quit", new Vector2(170, 250), 210, 26, true);
            mExWindows.SetEntrance(0.60f, 400);
            mButtons.Add(mExWindows);

            // Menu must stay the last button added, because Escape targets index Count - 1.
            mExMenu = new Button(null, "Menu", new Vector2(170, 290), 210, 26, true);
            mExMenu.SetEntrance(0.75f, 400);
            mButtons.Add(mExMenu);

            mIndex = 0;
            mbExMenu = false;
        }

        public void DeInitialize()
        {
            mButtons.Clear();
            mbExMenu = false;
        }

        public void Update(float deltaTime)
        {
            int tIndex = mIndex;
            int tButtonsCount = mButtons.Count;
            // The first Escape jumps the selection to Menu. A second Escape while Menu is already
            // selected, or a press of Menu itself, sets mbExMenu.
            if (InputHandler.KeyClicked(Keys.Escape) || mExMenu.IsPressed())
            {
                if (mIndex != tButtonsCount - 1 && !mExMenu.IsPressed())
                    mIndex = tButtonsCount - 1;
                else
                    mbExMenu = true;
            }

            InputHandler.KeyboardVerticalNavigation(ref mIndex, mButtons.Count);

            // Mouse hover overrides the keyboard. If the mouse is over several buttons, the last
            // one in the list wins.
            for (int i = 0; i < tButtonsCount; ++i)
            {
                if (mButtons[i].IsMouseOver())
                    mIndex = i;
            }

            // tIndex is the index from the start of the frame, so the move sound plays at most
            // once per frame, whichever input changed the selection.
            if (tIndex != mIndex)
                AudioHandler.PlaySFX(Assets.sfxMenuMove);

            for (int i = 0; i < tButtonsCount; ++i)
            {
                mButtons[i].UpdateEntrance(deltaTime);
                if (tIndex != mIndex)
                {
                    // Buttons are reset and reselected only when the selection has changed, which
                    // restarts the newly chosen button's state. Otherwise the selected button
                    // keeps its sideways animation running.
                    mButtons[i].Reset();
                    mButtons[i].SetSelected(mIndex == i);
                }
                if (mButtons[i].GetSelected())
                    mButtons[i].UpdateSideways(deltaTime);
            }
        }

        public bool Resume()
        {
            return mResume.IsPressed();
        }

        public bool Retry()
        {
            return mRetry.IsPressed();
        }

        public bool ExitToWindows()
        {
            return mExWindows.IsPressed();
        }

        public bool ExitToMenu()
        {
            return mExMenu.IsPressed() || mbExMenu;
        }

        public void Draw(SpriteBatch sb)
        {
            // A half-transparent white rectangle over the whole screen dims the game behind the
            // menu.
            sb.Draw(Assets.pixel, new Rectangle(0, 0, (int)Config.mScreenSize.X, (int)Config.mScreenSize.Y), Color.White * 0.5f);

            sb.DrawString(Assets.font_big, "Paused", new Vector2(130, 30), Color.Black);

            int tButtonsCount = mButtons.Count;
            for (int i = 0; i < tButtonsCount; ++i)
                mButtons[i].Draw(sb);
        }
    }
}
