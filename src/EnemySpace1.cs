/*
 * Enemy that flies in a straight line at mDirection times mSpeed pixels per second and fires a
 * single bullet at angle 270 into the shared bullet list every 2.5 seconds. It marks itself dead
 * once its center leaves the box from -60 to 860 in X and -100 to 540 in Y.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class EnemySpace1: GameObject
    {
        private float shootinDelay;
        private float shootinDelayMax;
        public EnemySpace1(Vector2 position, Vector2 direction, int speed, ref List<Bullet> bullets)
        {
            mPosition = position;
            mSpeed = speed;
            mDirection = direction;

            shootinDelayMax = 2.5f;
            // Starting at the maximum holds back the first shot for a full 2.5 seconds.
            shootinDelay = shootinDelayMax;

            // Keeps the caller's list reference, so bullets added in Shoot land in that same list.
            mBullets = bullets;

            mScore = 40;
            mHP = 8;
            tDmgBody = 10;
            tDmgBullet = 5;

            hitbox = new Rectangle(0, 0, 30, 30);
            mSprite = Assets.eSpace1;
            SetUpAnimation(new Rectangle(0, 0, 32, 32), 0f, 0);

            playSound = false;
        }

        public override void Initialize() { }
        public override void DeInitialize() { }

        public override void Update(float deltaTime, Vector2 position)
        {
            base.Update(deltaTime);

            mPosition += mDirection * mSpeed * deltaTime;

            SetHitboxPosition();

            Shoot(deltaTime);

            if (OutOfBorders())
            {
                SetDead();
            }
        }

        private void Shoot(float deltaTime)
        {
            shootinDelay -= deltaTime;
            if (shootinDelay <= 0)
            {
                shootinDelay = shootinDelayMax;
                mBullets.Add(new Bullet(1, mPosition, 270, 0, tDmgBullet, 200));
            }
        }

        private void SetHitboxPosition()
        {
            // Centers the 30 by 30 hitbox on the position: at X 400 its left edge is 385.
            hitbox.X = (int)mPosition.X - hitbox.Width / 2;
            hitbox.Y = (int)(mPosition.Y - hitbox.Height / 2);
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
