/*
 * Shows a settings panel whose Update sets a return flag when the back button is pressed or Escape
 * is clicked, and plays the back sound. Apply writes fixed tutorial and volume values to Config,
 * saves them, then resets the screen's state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace GalreZo
{
    class Settings
    {
        //Features
        private bool mReturn;

        //Buttons
        private Button mBack;

        public Settings()
        {
            Reset();
        }

        private void Reset()
        {
            mReturn = false;

            //Buttons
            mBack = new Button(null, "", new Vector2(0, 0), 1, 1, false);
        }

        public void Update(float deltaTime)
        {
            //Select State
            if(mBack.IsPressed() || InputHandler.KeyClicked(Keys.Escape))
            {
                // Update never clears this flag; it stays set until Apply calls Reset.
                mReturn = true;
                AudioHandler.PlaySFX(Assets.sfxMenuBack);
            }
        }

        public void Apply()
        {
            //Save Settings
            Config.mShowTutorials = true;
            Config.mVolume = 0.4f;
            Config.mSfxVolume = 0.2f;

            Config.SaveSettings();

            // Clears the return flag and rebuilds the back button, so Return reports false until
            // the next press.
            Reset();
        }

        public Boolean Return()
        {
            return mReturn;
        }

        public void Draw(SpriteBatch sb)
        {
            Vector2 pos = new Vector2(210, 220);

            // The panel spans x 210 to 630 and y 220 to 434, and the text offsets below are
            // measured from its top-left corner.
            sb.Draw(Assets.pixel, new Rectangle((int)pos.X, (int)pos.Y, 420, 214), Color.Black * 0.6f);
            sb.DrawString(Assets.font_semi, "Settings", pos + new Vector2(10, 10), Color.White);
            sb.DrawString(Assets.font_normal, "Coming Soon...", pos + new Vector2(10, 56), Color.White);

            sb.DrawString(Assets.font_normal, "< Press Esc >", pos + new Vector2(10, 166), Color.White);
        }
    }
}
