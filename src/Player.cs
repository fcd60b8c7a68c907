/*
 * Player ship driven by the arrow keys and Z. Each Update advances any transform animation, the
 * trail emitter and movement, then fires if allowed, and finally updates and prunes its own bullet
 * list. Movement sums one unit vector per held arrow key, moves at mSpeed (225 pixels per second
 * as constructed) and clamps the ship inside the play area. Shooting needs a weapon level above 0,
 * which rises only when a transform started by Transform finishes. HP starts from Config.mPower
 * and UpdateHP drains it over time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class Player : GameObject
    {
        /// <summary>
        /// Parallel to mDirections: the key at index i adds the vector at index i.
        /// </summary>
        private List<Keys> mKeys = new List<Keys>();
        private List<Vector2> mDirections = new List<Vector2>();

        public ParticleEmitter mEmitter = new ParticleEmitter();

        //Transform
        private bool tTransforming;
        private Animation tTransform;
        private int tWeplevel;

        //Shooting
        private float shootinDelay;
        /// <summary>
        /// Cooldown in seconds, indexed by tWeplevel. Index 0 is never read, because firing needs a
        /// level above 0.
        /// </summary>
        private float[] shootinDelayMax;
        public Player(Texture2D sprite, Vector2 position)
        {
            mSprite = sprite;
            mPosition = position;
            rotation = 0;
            direction = 0;
            mSpeed = 225;
            mHP = Config.mPower;
            mMaxHP = mHP;
            tWeplevel = 0;

            shootinDelay = 0;
            shootinDelayMax = new float[]{0f, 0.2f, 0.1f, 0.1f}; //0 static (no attack) 1 default speed 2 fast 3 really fast

            // mBullets belongs to GameObject, which creates it empty.
            mBullets.Clear();

            Rectangle size = new Rectangle(0, 0, 36, 48);
            SetUpAnimation(size, 0f, 0); //Animation class requirement. 0f sec and 0 total frame is not animated.

            // The hitbox is 80% of the 36 by 48 frame, truncated to 28 by 38.
            int width = (int)(size.Width * 0.8f);
            int height = (int)(size.Height * 0.8f);
            hitbox = new Rectangle((int)mPosition.X - width / 2, (int)mPosition.Y - height / 2, width, height);

            //TRAIL SET UP (Must call each Particle Update and Draw)
            mEmitter.Initialize();

            //Transform
            tTransforming = false;
            // Three frames of 0.3 seconds each, so one transform lasts about 0.9 seconds.
            tTransform = new Animation(new Rectangle(0, 0, 56, 66), 0.3f, 3);

            //Move vars
            mKeys.Clear();
            mKeys.Add(Keys.Left);
            mKeys.Add(Keys.Up);
            mKeys.Add(Keys.Right);
            mKeys.Add(Keys.Down);

            mDirections.Clear();
            mDirections.Add(new Vector2(-1, 0));
            mDirections.Add(new Vector2(0, -1));
            mDirections.Add(new Vector2(1, 0));
            mDirections.Add(new Vector2(0, 1));

            tDmgBody = 0;
            tDmgBullet = 2;
        }

        public override void Initialize()
        {
        }
        public override void DeInitialize()
        {
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime); //Animation

            //Transform
            if (tTransforming)
            {
                tTransform.Update(deltaTime);
                if(tTransform.Done())
                {
                    // Reset clears the done flag and the column. Moving to the next row makes the
                    // next transform play that row.
                    tTransform.Reset();
                    tTransform.SetRow(tTransform.GetFrameY() + 1);
                    tWeplevel++;
                    tTransforming = false;
                }
            }

            mEmitter.Update(deltaTime);

            //Sum of vectors
            mDirection = Vector2.Zero;
            // Opposite keys cancel, so Left and Right together leave X at 0.
            for (int i = 0; i < mKeys.Count; i++)
            {
                if (InputHandler.KeyDown(mKeys[i]))
                {
                    mDirection += mDirections[i];
                }
            }
            if(mDirection != Vector2.Zero) //Prevent Normalize Nan
            {
                if(mDirection.X != 0 && mDirection.Y != 0)
                {
                    // A diagonal of (1, 1) scaled by 0.7 has a length of about 0.99, so diagonal
                    // speed stays close to straight speed.
                    mDirection *= 0.7f;
                }
                mPosition += mDirection * mSpeed * deltaTime;
                // Clamping comes first, so the hitbox is placed at the clamped position.
                WithinBorders();
                SetHitboxPosition();
            }

            // Counts down even while Z is up, so after a pause the first press fires at once.
            shootinDelay -= deltaTime;
            if(InputHandler.KeyDown(Keys.Z) && (tWeplevel > 0 && !tTransforming && shootinDelay <= 0))
            {
                // Level 1 waits 0.2 seconds between volleys; levels 2 and 3 wait 0.1.
                shootinDelay = shootinDelayMax[tWeplevel];
                int choice = MHelp.GenerateRandomNumber(2, -1);
                // Any choice other than 0 plays the second shot sound.
                SoundEffect choiceSFX = choice == 0 ? Assets.sfxShot1 : Assets.sfxShot2;
                // Played past AudioHandler for its own volume, so the mute setting is checked here.
                if (!Config.mMuted)
                    choiceSFX.Play(0.25f, 0f, 0f);
                // Levels 1 and 2 fire the same pair, 15 pixels either side of center, and differ
                // only in cooldown. Level 3 adds an outer pair 24 pixels out and 18 lower, angled
                // 10 degrees either side of the center pair's 90.
                switch (tWeplevel)
                {
                    case 3:
                        mBullets.Add(new Bullet(0, mPosition + new Vector2(-15, 0), 90, 0, tDmgBullet, 800));
                        mBullets.Add(new Bullet(0, mPosition + new Vector2(15, 0), 90, 0, tDmgBullet, 800));
                        mBullets.Add(new Bullet(0, mPosition + new Vector2(-24, 18), 80, 0, tDmgBullet, 800));
                        mBullets.Add(new Bullet(0, mPosition + new Vector2(24, 18), 100, 0, tDmgBullet, 800));
                        break;
                    case 2:
                        mBullets.Add(new Bullet(0, mPosition + new Vector2(-15, 0), 90, 0, tDmgBullet, 800));
                        mBullets.Add(new Bullet(0, mPosition + new Vector2(15, 0), 90, 0, tDmgBullet, 800));
                        break;
                    case 1:
                        mBullets.Add(new Bullet(0, mPosition + new Vector2(-15, 0), 90, 0, tDmgBullet, 800));
                        mBullets.Add(new Bullet(0, mPosition + new Vector2(15, 0), 90, 0, tDmgBullet, 800));
                        break;
                    default:
                        break;
                }
            }

            //Bullet Handling
            for (int i = mBullets.Count, j = 0; j < i; j++)
            {
                // Bullets that are already dead are not updated. A bullet that dies during its own
                // update is removed in the same pass.
                if (!mBullets[j].Dead())
                {
                    mBullets[j].Update(deltaTime);
                }
                if (mBullets[j].Dead())
                {
                    // After RemoveAt, the next bullet shifts into index j, so j and the count i
                    // both step back to visit it.
                    mBullets.RemoveAt(j);
                    j--;
                    i--;
                }
            }

        }

        public void UpdateHP(float deltaTime)
        {
            // HP falls by one for each second of elapsed time.
            mHP -= deltaTime;
        }

        private void WithinBorders()
        {
            // The limits use the current frame size. With the 36 by 48 frame, the center stays
            // within 138 to 662 in X and 24 to 456 in Y.
            Rectangle rec = animation.GetFrame();
            if (mPosition.X < 120 + rec.Width / 2)
            {
                mPosition.X = 120 + rec.Width / 2;
            }
            else if(mPosition.X > 680 - rec.Width / 2)
            {
                mPosition.X = 680 - rec.Width / 2;
            }

            if(mPosition.Y < rec.Height / 2)
            {
                mPosition.Y = rec.Height / 2;
            }
            else if(mPosition.Y > 480 - rec.Height / 2)
            {
                mPosition.Y = 480 - rec.Height / 2;
            }

        }

        public void ClearParticles() { mEmitter.DeInitialize(); }
        public void ClearBullets() { mBullets.Clear(); }
        public void SetTexture(Texture2D sprite) { mSprite = sprite; }
        public void SetAnimationRow(int value) { animation.SetRow(value); }
        public void AlterRotation(float amount) { rotation += amount; }
        public void AlterPosition(Vector2 amount) { mPosition += amount; }
        private void SetHitboxPosition()
        {
            hitbox.X = (int)mPosition.X - hitbox.Width / 2;
            // The hitbox sits 3 pixels above the sprite center.
            hitbox.Y = (int)(mPosition.Y - hitbox.Height / 2) - 3;
        }

        public void SetNewHitbox(Rectangle box)
        {
            // Takes 70% of the given box, so 56 by 66 gives 39 by 46. The -10 corner is
            // overwritten at once by SetHitboxPosition.
            int width = (int)(box.Width * 0.7f);
            int height = (int)(box.Height * 0.7f);
            hitbox = new Rectangle(-10, -10, width, height);
            SetHitboxPosition();
        }

        public void Transform()
        {
            tTransforming = true;
        }

        public override void Draw(SpriteBatch sb)
        {
            // Bullets are drawn first, so the ship and the trail cover them.
            for (int i = mBullets.Count, j = 0; j < i; j++)
            {
                mBullets[j].Draw(sb);
            }

            if (!tTransforming) 
            {
                base.Draw(sb); 
            }
            else 
            { 
                // While transforming, the transform frames replace the ship sprite.
                tTransform.Draw(sb, Assets.pShipsTransform, mPosition, 0f); 
            }

            mEmitter.Draw(sb);
        }
    }
}
