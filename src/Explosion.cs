using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalreZo
{
    /// <summary>
    /// Waits for its delay, then plays the frames of Assets.tExplosion once; AnimationDone() tells
    /// when that cycle is over.
    /// </summary>
    class Explosion : GameObject
    {
        private float mDelay;

        public Explosion(Vector2 position, float delay, int spread)
        {
            // Up to spread pixels off the position, so two explosions at one place do not overlap.
            mPosition = position + MHelp.DegreeToVector2(MHelp.GenerateRandomNumber(360)) * MHelp.GenerateRandomNumber(spread + 1);
            mDelay = delay;
            mHP = 1;

            mSprite = Assets.tExplosion;
            SetUpAnimation(new Rectangle(0, 0, 48, 48), 0.06f, 6);
        }

        public override void Update(float deltaTime)
        {
            if (mDelay > 0)
            {
                mDelay -= deltaTime;
                return;
            }
            base.Update(deltaTime);
        }

        public override void Draw(SpriteBatch sb)
        {
            if (mDelay <= 0)
                base.Draw(sb);
        }
    }
}
