/*
 * Pickup that drifts in a straight line at mDirection times mSpeed pixels per second and marks
 * itself dead outside the -60 to 860, -100 to 540 box. Its level, 0 to 3, selects the sprite,
 * frame size, hitbox and score, and level 0 also gets a lowered hitbox.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class Item : GameObject
    {
        private int mLevel;
        public Item(int level, Vector2 position, Vector2 direction, int speed)
        {
            mLevel = level;
            mPosition = position;
            mSpeed = speed;
            mDirection = direction;

            mHP = 1;
            // Score rises by 100 per level: levels 0 to 3 give 100, 200, 300 and 500, because
            // level 3 adds 100 more.
            mScore = 100 * (1 + mLevel);
            if(mLevel == 3) { mScore += 100; }

            mSprite = Assets.cItem[mLevel];
            // A level outside 0 to 3 falls to default, which sets neither the animation nor the
            // hitbox.
            switch (mLevel)
            {
                case 0:
                    SetUpAnimation(new Rectangle(0, 0, 36, 46), 0f, 0);
                    hitbox = new Rectangle(0, 0, 20, 20);
                    break;
                case 1:
                    SetUpAnimation(new Rectangle(0, 0, 24, 28), 0f, 0);
                    hitbox = new Rectangle(0, 0, 22, 26);
                    break;
                case 2:
                    SetUpAnimation(new Rectangle(0, 0, 24, 28), 0f, 0);
                    hitbox = new Rectangle(0, 0, 22, 26);
                    break;
                case 3:
                    SetUpAnimation(new Rectangle(0, 0, 34, 26), 0f, 0);
                    hitbox = new Rectangle(0, 0, 30, 24);
                    break;
                default:
                    break;
            }
        }

        public override void Initialize() { }
        public override void DeInitialize() { }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            mPosition += mDirection * mSpeed * deltaTime;

            SetHitboxPosition();
            if (OutOfBorders())
            {
                SetDead();
            }
        }

        private void SetHitboxPosition()
        {
            switch (mLevel)
            {
                case 0:
                    hitbox.X = (int)mPosition.X - hitbox.Width / 2;
                    // Level 0's frame is 46 tall but its hitbox only 20, so the box sits 9 pixels
                    // below center.
                    hitbox.Y = (int)(mPosition.Y - hitbox.Height / 2) + 9;
                    break;
                case 1:
                case 2:
                case 3:
                    hitbox.X = (int)mPosition.X - hitbox.Width / 2;
                    hitbox.Y = (int)(mPosition.Y - hitbox.Height / 2);
                    break;
                default:
                    break;
            }
        }

        private bool OutOfBorders()
        {
            return (mPosition.X < -60) || (mPosition.X > 860) || (mPosition.Y < -100) || (mPosition.Y > 540);
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
        }
    }
}
