/*
 * Moves an enemy in a straight line at mSpeed along mDirection on each update and flips its sprite
 * while it moves right. It is marked dead once it leaves a margin around the play area. Its 28 by
 * 28 hitbox is re-centred on the position after every move, and each enemy starts its two-frame
 * animation on a random frame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalreZo
{
    class Enemy : GameObject
    {
        public Enemy(Vector2 position, Vector2 direction, int speed, ref List<Bullet> bullets)
            : base()
        {
            mPosition = position;
            mSpeed = speed;
            mDirection = direction;
            mScore = 20;
            mBullets = bullets;
            mHP = 1;

            hitbox = new Rectangle(0, 0, 28, 28);

            mSprite = Assets.eBird;
            SetUpAnimation(new Rectangle(0, 0, 35, 36), 0.2f, 2);
            animation.SetX(MHelp.GenerateRandomNumber(2));

            tDmgBody = 10;
            playSound = false;
        }

        public override void Initialize()
        {
        }

        public override void DeInitialize()
        {
        }

        public override void Update(float deltaTime, Vector2 position)
        {
            base.Update(deltaTime);

            mPosition += mDirection * mSpeed * deltaTime;
            SetHitboxPosition();
            animation.effect = (mDirection.X > 0) ? SpriteEffects.FlipHorizontally : SpriteEffects.None;

            Shoot(deltaTime);

            if (OutOfBorders())
            {
                SetDead();
            }
        }

        private void Shoot(float deltaTime) { }

        private void SetHitboxPosition()
        {
            // Centres the hitbox on the position: (100, 50) gives hitbox X 86 and Y 36.
            hitbox.X = (int)mPosition.X - (hitbox.Width / 2);
            hitbox.Y = (int)(mPosition.Y - (hitbox.Height / 2));
        }

        private bool OutOfBorders()
        {
            // Removal happens only beyond X -60 or 860 and Y -100 or 540, so a position exactly on
            // these limits still counts as inside.
            return (mPosition.X < -60 || mPosition.X > 860 || mPosition.Y < -100 || mPosition.Y > 540);
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
        }
    }
}
