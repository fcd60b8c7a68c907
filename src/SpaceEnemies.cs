/*
 * GameObject is the shared base for objects with a sprite, an animation, a position, a hitbox and
 * hit points; EnemySpace4 is one such enemy. The base treats an object as dead once mHP is 0 or
 * below, and draws it through its Animation. SetUpAnimation must create that Animation before
 * Update, Draw or SetHitbox are called. EnemySpace4 comes down from above the screen, stops near
 * the top and fires fans of bullets into the list passed to its constructor.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class GameObject
    {
        public Texture2D mSprite;
        public Animation animation;
        public float mSpeed;
        public float direction;
        public float rotation;
        public Vector2 mPosition;
        public Vector2 mDirection;
        public Rectangle hitbox;
        public float mHP;
        public float mMaxHP;
        public float mScore;
        public float tDmgBody;
        public float tDmgBullet;

        /// <summary>
        /// EnemySpace4 replaces this list with the one passed to its constructor, so its shots go
        /// into that shared list.
        /// </summary>
        public List<Bullet> mBullets = new List<Bullet>();
        /// <summary>
        /// Set to true only by SetPlaySound and read by GetPlaySound. EnemySpace4 starts it as
        /// false.
        /// </summary>
        public bool playSound;

        #region Maintenance
        public GameObject()
        {
        }
        public virtual void Initialize()
        {
        }
        public virtual void DeInitialize()
        {
        }

        #endregion

        #region Update
        public void SetUpAnimation(Rectangle frame, float secondsPerFrame, int totalFrames)
        {
            animation = new Animation(frame, secondsPerFrame, totalFrames);
        }
        /// <summary>
        /// Both overloads only advance the animation when it is marked as animated. The base
        /// ignores the position argument.
        /// </summary>
        public virtual void Update(float deltaTime)
        {
            if (animation.animated) { animation.Update(deltaTime); }
        }
        public virtual void Update(float deltaTime, Vector2 position)
        {
            if (animation.animated) { animation.Update(deltaTime); }
        }
        /// <summary>
        /// Any value at or below 0 counts as dead, so damage that overshoots still kills. SetDead
        /// forces this by setting mHP to 0.
        /// </summary>
        public bool Dead()
        {
            return mHP <= 0;
        }
        public void SetDead()
        {
            mHP = 0;
        }
        /// <summary>
        /// Intersects gives the same result in either order. Rectangles that only touch at an edge
        /// do not count as colliding.
        /// </summary>
        public bool Collide(Rectangle target)
        {
            return target.Intersects(hitbox);
        }
        /// <summary>
        /// Centres the hitbox on mPosition, using the current animation frame size for the offset;
        /// the hitbox width and height stay unchanged. For example, a 48 by 52 frame at (400, 80)
        /// gives X 376 and Y 54.
        /// </summary>
        public void SetHitbox()
        {
            Rectangle rectangle = animation.GetFrame();
            hitbox.X = (int)mPosition.X - (rectangle.Width / 2);
            hitbox.Y = (int)mPosition.Y - (rectangle.Height / 2);
        }
        public float GetBodyDamage()
        {
            return tDmgBody;
        }
        public float GetBulletDamage()
        {
            return tDmgBullet;
        }
        public bool AnimationDone()
        {
            return animation.Done();
        }
        public void SetPlaySound()
        {
            playSound = true;
        }
        public bool GetPlaySound()
        {
            return playSound;
        }
        #endregion

        #region Draw
        public virtual void Draw(SpriteBatch sb)
        {
            #region Draw Animation
            animation.Draw(sb, mSprite, mPosition, rotation);
            #endregion
        }
        #endregion
    }

    #region Enemy - TYPE 4
    class EnemySpace4 : GameObject
    {
        /// <summary>
        /// Two muzzle offsets from the enemy centre. They are recomputed on every update to move
        /// around a circle of radius 50.
        /// </summary>
        Vector2 tSpawn1, tSpawn2;
        float tTimer;

        float shootinDelay;
        float shootinDelayMax;

        /// <summary>
        /// Starts above the screen moving down at 200 pixels a second, with 120 HP and a 46 by 50
        /// hitbox. The bullet list passed in replaces the base one, so every shot reaches the
        /// caller's list.
        /// </summary>
        public EnemySpace4(ref List<Bullet> bullets)
        {
            #region positions & Speed
            // X spans 301 to 500. Y -50 stays inside the -100 top bound so it is not culled at once.
            mPosition = new Vector2(500 - MHelp.GenerateRandomNumber(200), -50);
            mDirection = new Vector2(0, 1);
            mSpeed = 200;
            #endregion

            #region Shooting
            tSpawn1 = new Vector2(0,0);
            tSpawn2 = new Vector2(0,0);
            tTimer = 0;
            shootinDelayMax = 2;
            shootinDelay = shootinDelayMax;
            #endregion

            #region TransferBulletList
            mBullets = bullets;
            #endregion

            #region Properties
            mScore = 1000;
            mHP = 120;
            tDmgBullet = 5;
            tDmgBody = 30;
            hitbox = new Rectangle(0, 0, 46, 50);
            mSprite = Assets.eSpace4;
            #endregion

            #region Animation
            SetUpAnimation(new Rectangle(0, 0, 48, 52), 0.2f, 2);
            animation.SetX(MHelp.GenerateRandomNumber(2));
            #endregion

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
            #region Update Object
            base.Update(deltaTime);
            #endregion

            #region Shooting calculations
            tTimer += deltaTime;
            // tSpawn1 is (sin t, cos t) * 50 and tSpawn2 is (cos t, sin t) * 50: two points on a
            // 50 pixel circle, mirrored across the line x = y and turning in opposite directions.
            // At t = 0 they sit at (0, 50) and (50, 0). tTimer counts from spawn, so the points
            // already move during the descent.
            tSpawn1.X = (float)Math.Sin(tTimer) * 50;
            tSpawn1.Y = (float)Math.Cos(tTimer) * 50;
            tSpawn2.X = (float)Math.Cos(tTimer) * 50;
            tSpawn2.Y = (float)Math.Sin(tTimer) * 50;
            #endregion

            #region Position & Hitbox
            // The enemy moves only while above Y 80, then stops and shoots. From Y -50 that is 130
            // pixels, about 0.65 s at 200 pixels a second. A long frame can carry it a little past
            // 80.
            if (mPosition.Y < 80) { mPosition += (mDirection * mSpeed) * deltaTime; }
            else
            {
                #region ShootLogic
                Shoot(deltaTime);
                #endregion
            }
            SetHitboxPosition();
            #endregion

            #region Remove Object
            if(OutOfBorders()) { SetDead(); }
            #endregion
        }

        /// <summary>
        /// shootinDelay counts down only here, which runs only after the enemy has stopped. The
        /// first volley therefore comes 2 seconds after arrival and then one every 2 seconds. Each
        /// reset is to the full delay, with no overshoot carried over.
        /// </summary>
        private void Shoot(float deltaTime)
        {
            shootinDelay -= deltaTime;
            if (shootinDelay <= 0)
            {
                shootinDelay = shootinDelayMax;
                // Each spawn point fires three bullets down at 170 pixels a second, turning by
                // -0.5, 0 and 0.5 radians a second, mirrored between the points.
                mBullets.Add(new Bullet(4, mPosition + tSpawn1, 90 + 180, 0.5f, tDmgBullet, 170));
                mBullets.Add(new Bullet(4, mPosition + tSpawn1, 90 + 180, 0f, tDmgBullet, 170));
                mBullets.Add(new Bullet(4, mPosition + tSpawn1, 90 + 180, -0.5f, tDmgBullet, 170));
                mBullets.Add(new Bullet(4, mPosition + tSpawn2, 90 + 180, -0.5f, tDmgBullet, 170));
                mBullets.Add(new Bullet(4, mPosition + tSpawn2, 90 + 180, 0f, tDmgBullet, 170));
                mBullets.Add(new Bullet(4, mPosition + tSpawn2, 90 + 180, 0.5f, tDmgBullet, 170));
            }
        }

        /// <summary>
        /// Unlike the base SetHitbox, this centres the hitbox using its own 46 by 50 size. For
        /// example, at (400, 80) the hitbox lands at X 377 and Y 55.
        /// </summary>
        private void SetHitboxPosition()
        {
            hitbox.X = (int)mPosition.X - hitbox.Width / 2;
            hitbox.Y = (int)(mPosition.Y - hitbox.Height / 2);
        }
        private bool OutOfBorders()
        {
            // Culls the enemy 60 pixels beyond the left, right and bottom edges of
            // Config.mScreenSize, and 100 pixels above the top.
            return (mPosition.X < -60) || (mPosition.X > Config.mScreenSize.X + 60) || (mPosition.Y < -100) || (mPosition.Y > Config.mScreenSize.Y + 60);
        }
        public override void Draw(SpriteBatch sb)
        {
            #region Draw Object
            base.Draw(sb);
            #endregion
        }
    }
    #endregion
}
