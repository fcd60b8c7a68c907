/*
 * Heavier enemy that follows an ellipse around (400, 120) like the smaller ones, but its
 * horizontal motion runs at half the rate of its vertical bob, so it drifts slowly across while
 * bobbing 30 pixels up and down. Every 1.1 seconds it fires a pair of bullets 16 pixels either
 * side of center and 20 below, both at the same angle chosen by tType. It dies once it leaves the
 * -60 to 860, -100 to 540 box.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class EnemySpace3 : GameObject
    {
        private float shootinDelay;
        private float shootinDelayMax;

        private float xOffset;
        private float tTimer;

        private int tType; //0 mirror x 1 mirror y
        public EnemySpace3(int speed, ref List<Bullet> bullets)
        {
            mSpeed = speed;

            shootinDelayMax = 1.1f;
            shootinDelay = shootinDelayMax;

            // A type of 0 or 1. Type 0 aims straight down, type 1 aims at the target.
            tType = MHelp.GenerateRandomNumber(2, -1);
            // Both types widen the path by the same 200; only the start time differs.
            if (tType == 0)
            {
                tTimer = 3f;
                xOffset = 200;
            }
            else
            {
                tTimer = 6f;
                xOffset = 200;
            }

            mBullets = bullets;

            mScore = 200;
            mHP = 56;
            tDmgBullet = 5;
            tDmgBody = 20;

            hitbox = new Rectangle(0, 0, 50, 58);
            mSprite = Assets.eSpace3;
            SetUpAnimation(new Rectangle(0, 0, 52, 62), 0.2f, 2);

            animation.SetX(MHelp.GenerateRandomNumber(2, -1)); //1 is the color, second num cause thats how the animation is

            playSound = false;
        }

        public override void Initialize() { }
        public override void DeInitialize() { }

        public override void Update(float deltaTime, Vector2 position)
        {
            base.Update(deltaTime);

            tTimer += deltaTime;
            // Decays per update, so how fast the path narrows depends on the frame rate.
            xOffset *= 0.95f;
            if(tType == 0)
            {
                // With the timer at 3 at the start, X is about sin(1.5)·400 + 400 ≈ 799 and Y
                // about |cos(3)·30 + 120| ≈ 90. Y always lies between 90 and 150, so Math.Abs
                // never changes it.
                mPosition.X = (float)Math.Sin(tTimer / 2f) * (200 + xOffset) + 400;
                mPosition.Y = (float)Math.Abs(Math.Cos(tTimer) * 30 + 120);
            }
            else 
            {
                // Type 1 starts with the timer at 6, so X is about cos(3)·400 + 400 ≈ 4, on the
                // left side. The X cycle takes 4π ≈ 12.6 seconds, against 2π for Y.
                mPosition.X = (float)Math.Cos(tTimer / 2f) * (200 + xOffset) + 400;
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
            if (shootinDelay <= 0)
            {
                shootinDelay = shootinDelayMax;
                // Type 1 takes the angle from the target toward the ship; DegreeToVector2 negates
                // it, so the bullets fly at the target. If position equals mPosition, Normalize
                // gives NaN.
                float dir = tType == 0 ? 270 : MHelp.Vector2ToDegree(Vector2.Normalize(mPosition - position));
                // Both bullets share one angle, so the pair fly parallel, 32 pixels apart.
                mBullets.Add(new Bullet(3, mPosition + new Vector2(-16, 20), dir, 0, tDmgBullet, 200));
                mBullets.Add(new Bullet(3, mPosition + new Vector2(16, 20), dir, 0, tDmgBullet, 200));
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
