/*
 * Builds a name of up to three uppercase letters from key clicks each frame and draws the prompt
 * and entry box. Callers call Update every frame, poll Return until Enter has been clicked, then
 * read GetName.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class NameTyper
    {
        /// <summary>
        /// Set once Enter is clicked and never cleared here; only a new instance starts it at
        /// false.
        /// </summary>
        public bool mReturn;

        private string mName;

        public NameTyper()
        {
            mReturn = false;
            mName = "";
        }

        /// <summary>
        /// Typing is applied before the Enter check, so a letter clicked in the same frame as Enter
        /// still becomes part of the name.
        /// </summary>
        public void Update(float deltaTime)
        {
            CheckInput();

            if (InputHandler.KeyClicked(Keys.Enter))
                mReturn = true;
        }

        public bool Return()
        {
            return mReturn;
        }

        /// <summary>
        /// An empty name comes back as "_", so callers never receive an empty string.
        /// </summary>
        public string GetName()
        {
            if (mName == "")
                return "_";
            return mName;
        }

        public void Draw(SpriteBatch sb)
        {
            Vector2 pOffset = new Vector2(120, 140);

            sb.DrawString(Assets.font_semi, "TYPE NAME & PRESS ENTER", pOffset + new Vector2(10, 10), Color.White);
            sb.DrawString(Assets.font_normal, "(max. 3 letters)", pOffset + new Vector2(10, 10 + 26), Color.White);

            sb.Draw(Assets.pixel, new Rectangle((int)pOffset.X + 10, (int)pOffset.Y + 60, 120, 40), Color.Black);
            // Draws mName rather than GetName, so an empty name shows an empty box instead of "_".
            sb.DrawString(Assets.font_semi, mName, pOffset + new Vector2(10 + 20, 30 + 14 + 20), Color.White);
        }

        void CheckInput()
        {
            // Backspace runs before the letters, so one frame can both delete and add. For
            // example, "ABC" with Back and D clicked together becomes "AB" and then "ABD".
            if (mName.Length > 0 && InputHandler.KeyClicked(Keys.Back)) mName = mName.Remove(mName.Length - 1);
            // The length limit is checked once per frame, so letters clicked in the same frame
            // past the third are cut off below.
            if (mName.Length < 3)
            {
                // Letters clicked in the same frame are appended in the order of these checks,
                // which is alphabetical, not the order they were pressed.
                if (InputHandler.KeyClicked(Keys.A)) mName += "A";
                if (InputHandler.KeyClicked(Keys.B)) mName += "B";
                if (InputHandler.KeyClicked(Keys.C)) mName += "C";
                if (InputHandler.KeyClicked(Keys.D)) mName += "D";
                if (InputHandler.KeyClicked(Keys.E)) mName += ("E");
                if (InputHandler.KeyClicked(Keys.F)) mName += ("F");
                if (InputHandler.KeyClicked(Keys.G)) mName += ("G");
                if (InputHandler.KeyClicked(Keys.H)) mName += ("H");
                if (InputHandler.KeyClicked(Keys.I)) mName += ("I");
                if (InputHandler.KeyClicked(Keys.J)) mName += ("J");
                if (InputHandler.KeyClicked(Keys.K)) mName += ("K");
                if (InputHandler.KeyClicked(Keys.L)) mName += ("L");
                if (InputHandler.KeyClicked(Keys.M)) mName += ("M");
                if (InputHandler.KeyClicked(Keys.N)) mName += ("N");
                if (InputHandler.KeyClicked(Keys.O)) mName += ("O");
                if (InputHandler.KeyClicked(Keys.P)) mName += ("P");
                if (InputHandler.KeyClicked(Keys.Q)) mName += ("Q");
                if (InputHandler.KeyClicked(Keys.R)) mName += ("R");
                if (InputHandler.KeyClicked(Keys.S)) mName += ("S");
                if (InputHandler.KeyClicked(Keys.T)) mName += ("T");
                if (InputHandler.KeyClicked(Keys.U)) mName += ("U");
                if (InputHandler.KeyClicked(Keys.V)) mName += ("V");
                if (InputHandler.KeyClicked(Keys.W)) mName += ("W");
                if (InputHandler.KeyClicked(Keys.X)) mName += ("X");
                if (InputHandler.KeyClicked(Keys.Y)) mName += ("Y");
                if (InputHandler.KeyClicked(Keys.Z)) mName += ("Z");
                if (mName.Length > 3) mName = mName.Substring(0, 3);
            }
        }
    }
}
