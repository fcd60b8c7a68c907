/*
 * Moves one shot in a straight or curving line and retires it once it leaves a margin box. The
 * constructor picks the sprite, frame and hitbox from the type. SetHeading then turns the degree
 * heading into the step vector mDirection and into the drawn rotation. Each Update turns the
 * heading when mTurn is not zero, steps the position by mDirection times mSpeed times the frame
 * time, recentres the hitbox, and calls SetDead once the shot is outside the box.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalreZo
{
    /// <summary>
    /// A shot of the player (type 0) or of an enemy (types 1 to 4). It flies along its heading in
    /// degrees, as MHelp.DegreeToVector2 reads it, and the heading turns by mTurn radians a
    /// second.
    /// </summary>
    class Bullet : GameObject
    {
        /// <summary>
        /// Radians per second added to the heading. Zero keeps the heading, and so mDirection,
        /// fixed for the shot's whole life.
        /// </summary>
        private float mTurn;

        public Bullet(int type, Vector2 position, float degree, float turn, float damage, int speed)
        {
            mPosition = position;
            direction = degree;
            mTurn = turn;
            mSpeed = speed;
            // Must run here, because Update reuses this mDirection for as long as mTurn is zero.
            SetHeading();

            mHP = 1;
            tDmgBullet = damage;

            switch (type)
            {
                case 0:
                    mSprite = Assets.pProjectile;
                    SetUpAnimation(new Rectangle(0, 0, 8, 16), 0f, 0);
                    // Every hitbox is 2 pixels narrower and 2 shorter than its frame.
                    hitbox = new Rectangle(0, 0, 6, 14);
                    break;
                case 1:
                    mSprite = Assets.eSpace1Bullet;
                    SetUpAnimation(new Rectangle(0, 0, 10, 10), 0f, 0);
                    hitbox = new Rectangle(0, 0, 8, 8);
                    break;
                case 2:
                    mSprite = Assets.eSpace2Bullet;
                    SetUpAnimation(new Rectangle(0, 0, 12, 12), 0f, 0);
                    hitbox = new Rectangle(0, 0, 10, 10);
                    break;
                case 3:
                    mSprite = Assets.eSpace3Bullet;
                    SetUpAnimation(new Rectangle(0, 0, 10, 16), 0f, 0);
                    hitbox = new Rectangle(0, 0, 8, 14);
                    break;
                case 4:
                    mSprite = Assets.eSpace4Bullet;
                    SetUpAnimation(new Rectangle(0, 0, 12, 12), 0f, 0);
                    hitbox = new Rectangle(0, 0, 10, 10);
                    break;
                default:
                    break;
            }
            // Runs after the switch because it reads the hitbox size the type chose.
            SetHitboxPosition();
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            if (mTurn != 0)
            {
                direction += MHelp.Degrees(mTurn * deltaTime);
                SetHeading();
            }
            // Example: speed 200 for 0.1 s moves the shot 20 pixels, so at heading 270 it goes
            // from y 100 to y 120.
            mPosition += mDirection * mSpeed * deltaTime;

            SetHitboxPosition();
            if (OutOfBorders())
            {
                SetDead();
            }
        }

        private void SetHeading()
        {
            mDirection = MHelp.DegreeToVector2(direction);
            // The sprites point up, which is heading 90.
            rotation = MHelp.Radians(direction - 90);
        }

        private void SetHitboxPosition()
        {
            // Centres the hitbox on mPosition. A 10 by 10 box at (400.7, 100.2) gets X = 400 - 5 =
            // 395 and Y = (int)95.2 = 95.
            hitbox.X = (int)mPosition.X - hitbox.Width / 2;
            hitbox.Y = (int)(mPosition.Y - hitbox.Height / 2);
        }

        private bool OutOfBorders()
        {
            // The box runs from x -60 to 860 and from y -100 to 540. A shot exactly on a bound
            // still lives.
            return (mPosition.X < -60) || (mPosition.X > 860) || (mPosition.Y < -100) || (mPosition.Y > 540);
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
        }
    }
}
