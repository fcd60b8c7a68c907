/*
 * Scrolls a background by moving an 800×480 source rectangle toward the top of a texture and
 * drawing it at the screen origin. Update lowers the frame's Y by speed times elapsed time. When Y
 * reaches zero or less, it wraps by adding tHeight and keeps Scrolled() true until Reset.
 * SetHeigth does not move the frame, so callers follow it with Reset or SetY.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace GalreZo
{
    class Background
    {
        Texture2D mSprite;

        float mSpeed;
        Rectangle mFrame;

        // Info 
        bool tDone;
        int tHeight;

        public Background()
        {
        }

        public void Initialize(Texture2D sprite, int speed)
        {
            tHeight = 480;

            mSprite = sprite;

            mSpeed = speed;

            mFrame = new Rectangle(0, tHeight, 800, 480);
            tDone = false;
        }

        public void DeInitialize()
        {
        }

        public void Reset()
        {
            mFrame.Y = tHeight;
            tDone = false;
        }

        public void SetTexture(Texture2D texture)
        {
            mSprite = texture;
        }

        public void SetHeigth(int value)
        {
            tHeight = value;
        }

        public void SetY(int value)
        {
            mFrame.Y = value;
        }

        public int GetY()
        {
            return mFrame.Y;
        }

        public void Update(float deltaTime)
        {
            // The step is truncated to whole pixels, so at speed 600 and 1/60 s per frame Y drops
            // by 10, and any step under one pixel is lost.
            mFrame.Y -= (int)(mSpeed * deltaTime);
            if (mFrame.Y <= 0)
            {
                mFrame.Y += tHeight;

                tDone = true;
            }
        }

        public void SetSpeed(float value)
        {
            mSpeed = value;
        }

        public void AlterSpeed(float modifier)
        {
            mSpeed *= modifier;
        }

        public bool Scrolled()
        {
            return tDone;
        }

        public void Draw(SpriteBatch sb)
        {
            sb.Draw(mSprite, Vector2.Zero, mFrame, Color.White);
        }
    }
}
