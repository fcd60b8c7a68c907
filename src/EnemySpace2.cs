/*
 * Enemy that circles an ellipse centered at (400, 120), with a vertical radius of 30 and a
 * horizontal radius of 200 plus an extra offset that shrinks every update. Its position is
 * computed from a running timer rather than moved by speed, and tType decides whether X follows
 * sine and Y cosine or the reverse. Every 1.2 seconds it fires one bullet using the direction
 * between itself and the position passed to Update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class EnemySpace2 : GameObject
    {
        private float shootinDelay;
        private float shootinDelayMax;

        private float xOffset;
        private float tTimer;

        private int tType; //0 mirror x 1 mirror y
        public EnemySpace2(int speed, ref List<Bullet> bullets)
        {
            mSpeed = speed;
            // A tType of 0 takes the first branch. Any other value takes the else branch, with a
            // later start time and a smaller widening.
            tType = MHelp.GenerateRandomNumber(2, -1);
            if(tType == 0)
            {
                tTimer = 1f;
                xOffset = 300;
            }
            else
            {
                tTimer = 6f;
                xOffset = 100;
            }

            shootinDelayMax = 1.2f;
            shootinDelay = shootinDelayMax;

            mBullets = bullets;

            mScore = 80;
            mHP = 12;
            tDmgBullet = 5;
            tDmgBody = 10;

            hitbox = new Rectangle(0, 0, 40, 30);
            mSprite = Assets.eSpace2;
            SetUpAnimation(new Rectangle(0, 0, 48, 54), 0.2f, 2);

            // Picks the starting column of the two-frame animation.
            animation.SetX(MHelp.GenerateRandomNumber(2, -1)); //1 is the color, second num cause thats how the animation is

            playSound = false;
        }

        public override void Initialize() { }
        public override void DeInitialize() { }

        public override void Update(float deltaTime, Vector2 position)
        {
            base.Update(deltaTime);

            tTimer += deltaTime;
            // The offset decays per update, not per second. At 60 updates a second, 0.95^60 is
            // about 0.046, so an offset of 300 falls to about 14 after one second.
            xOffset *= 0.95f;
            if (tType == 0)
            {
                // At the start of type 0, a timer near 1 and an offset near 300 put X near
                // sin(1)·500 + 400 ≈ 821 and Y near cos(1)·30 + 120 ≈ 136.
                mPosition.X = (float)Math.Sin(tTimer) * (200 + xOffset) + 400;
                mPosition.Y = (float)Math.Cos(tTimer) * 30 + 120;
            }
            else
            {
                mPosition.X = (float)Math.Cos(tTimer) * (200 + xOffset) + 400;
                mPosition.Y = (float)Math.Sin(tTimer) * 30 + 120;
            }
            SetHitboxPosition();

            Shoot(deltaTime, position);

            if (OutOfBorders())
            {
                SetDead();
            }
        }

        private void Shoot(float deltaTime, Vector2 position)
        {
            shootinDelay -= deltaTime;
            if(shootinDelay <= 0)
            {
                shootinDelay = shootinDelayMax;
                // Points from the given position toward this ship. The bullet spawns 20 pixels
                // below the ship's center.
                Vector2 dir = Vector2.Normalize(mPosition - position);
                mBullets.Add(new Bullet(2, mPosition + new Vector2(0, 20), MHelp.Vector2ToDegree(dir), 0, tDmgBullet, 200));
            }
        }

        private void SetHitboxPosition()
        {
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
