/*
 * Drives one menu entry, drawn either as a rotating texture or as a text label with a pointer
 * sprite. SetEntrance pushes it sideways and UpdateEntrance slides it back to its anchor. After
 * that, UpdateRotation or UpdateSideways animate it from the shared mTimer. Clicks and hovering
 * are tested against a hitbox fixed at construction, and that hitbox does not follow any of these
 * movements.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class Button
    {
        // Behaviour
        private float mRotation;
        private float mTimer;
        private bool mSelected;

        /// Entrance Variables
        private Vector2 mStartPosition;
        /// <summary>
        /// Entrance state: tOffset is the current sideways shift, tOTimer the full entrance
        /// duration and tTimer the time left. While tTimer is above zero, the idle animations are
        /// blocked.
        /// </summary>
        private float tOffset, tOTimer, tTimer;
        private bool tMirrored;

        // Appearance
        private string mLabel;
        private Rectangle mHitbox;
        private Vector2 mPosition;
        private Texture2D mTexture;

        #region Methods

        public Button(Texture2D _texture, string _label, Vector2 _position, int width, int height, bool mirrored)
        {
            mTexture = _texture;
            mLabel = _label;
            mPosition = _position;
            mStartPosition = mPosition;
            mSelected = false;
            tMirrored = mirrored;
            // Reset copies mStartPosition back into mPosition, so the start position must be set
            // before this call.
            Reset();
            // Unless mirrored, the hitbox lies mostly left of the anchor: width 160 and height 26
            // at (690, 220) give X 540 and Y 207.
            int offset = tMirrored ? 10 : width - 10;
            mHitbox = new Rectangle((int)mPosition.X - (offset), (int)mPosition.Y - height / 2, width, height);
        }

        public Vector2 GetPosition()
        {
            return mPosition;
        }

        public void SetSelected(bool value)
        {
            mSelected = value;
        }

        public bool GetSelected()
        {
            return mSelected;
        }

        public void Reset()
        {
            mRotation = 0;
            tOffset = 0;
            tTimer = 0;
            mTimer = 1;
            mPosition = mStartPosition;
        }

        public void SetEntrance(float timer, float offset)
        {
            tTimer = timer;
            tOTimer = tTimer;
            // Mirrored buttons start on the opposite side, so they slide in from there.
            tOffset = tMirrored ? -offset : offset;
            mPosition.X = mStartPosition.X + tOffset;
        }

        public void UpdateEntrance(float deltaTime)
        {
            if (tTimer > 0)
            {
                tTimer -= deltaTime;
                // The ratio compounds each frame, so the offset shrinks faster than linearly. For
                // example, 300 over 0.2 s in 0.05 s steps goes 225, 112.5, about 28, then Reset
                // snaps the button to its anchor.
                tOffset *= (tTimer / tOTimer);
                mPosition.X = mStartPosition.X + tOffset;
                if (tTimer <= 0)
                {
                    Reset();
                }
            }
        }

        public bool IsMouseOver()
        {
            Vector2 mousePos = InputHandler.GetMousePosition();
            return (mHitbox.Contains((int)mousePos.X, (int)mousePos.Y));
        }

        public void UpdateRotation(float deltaTime)
        {
            if (tTimer <= 0)
            {
                mTimer += deltaTime;
                mRotation = (float)Math.Sin(mTimer) * 3;
            }
        }

        public void UpdateSideways(float deltaTime)
        {
            if (tTimer <= 0)
            {
                mTimer += deltaTime;
                // Sine scaled by 7 and shifted down by 7 keeps the shift between -14 and 0, so the
                // button sways up to 14 pixels left of its anchor (right when mirrored) and back.
                tOffset = (float)Math.Sin(mTimer) * 7 - 7;
                tOffset = tMirrored ? -tOffset : tOffset;
                mPosition.X = tOffset + mStartPosition.X;
            }
        }

        public bool IsPressed()
        {
            Vector2 mousePos = InputHandler.GetMousePosition();
            // && binds tighter than ||, so pressed means either a left click inside the hitbox, or
            // Enter or Space while this button is selected.
            return (InputHandler.MouseLeftClicked() && mHitbox.Contains((int)mousePos.X, (int)mousePos.Y) ||
                mSelected && (InputHandler.KeyClicked(Keys.Enter) || InputHandler.KeyClicked(Keys.Space)));
        }

        private void DrawSquare(SpriteBatch sb, int x, int y, int width, int height, Color color)
        {
            sb.Draw(Assets.pixel, new Rectangle(x, y, width, height), color);
        }

        public void Draw(SpriteBatch sb)
        {
            if (mTexture == null)
            {
                // After the entrance, subtracting tOffset cancels the sway already in mPosition,
                // so the pointer stays still while the label moves.
                int oX = tTimer <= 0 ? (int)tOffset : 0;
                int hO = mSelected ? 1 : 0;
                int ptrOffset = tMirrored ? -34 : 18;

                // Draw pointer
                Vector2 pPos = new Vector2((float)Math.Floor((mPosition.X + ptrOffset - oX)), (mPosition.Y - 8));
                // The pointer sheet holds two 16-pixel frames side by side, and the second is used
                // when selected.
                sb.Draw(Assets.menuPointer, pPos, new Rectangle(hO * 16, 0, 16, 16), Color.White);

                // Draw Back
                if (tTimer <= 0 && mSelected)
                {
                    sb.Draw(Assets.pixel, mHitbox, Color.Black);
                }
                // Draw Text
                SpriteFont font = mSelected ? Assets.font_semi : Assets.font_normal;
                Vector2 position = !tMirrored ? MHelp.GetRightString(font, mLabel, mPosition) : MHelp.GetLeftString(font, mLabel, mPosition);
                Color color = mSelected ? Color.White : Color.Black;
                sb.DrawString(font, mLabel, position, color);
            }
            else
            {
                // mRotation is in degrees. The origin is half the hitbox size, so the texture
                // turns about its middle when the hitbox matches its size.
                sb.Draw(mTexture, mPosition, null, Color.White, MHelp.Radians(mRotation),
                    new Vector2((mHitbox.Width / 2), (mHitbox.Height / 2)), 1, SpriteEffects.None, 0);
            }
        }

        #endregion
    }
}
