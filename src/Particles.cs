/*
 * Makes short-lived coloured squares. Each Particle moves in a straight line at a fixed speed and
 * counts its lifetime down. ParticleEmitter owns a list of them: it creates them in bursts or one
 * at a time, updates and prunes them each frame, and draws the survivors. Colours alternate
 * between yellow and orange in creation order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalreZo
{
    class Particle
    {
        Color mColor;
        Vector2 mPosition, mDirection;
        int mSpeed;
        /// <summary>
        /// mOTtl keeps the starting lifetime so that mAlpha can be computed as the fraction still
        /// remaining.
        /// </summary>
        float mTtl, mOTtl, mAlpha;

        public Particle(Color color, Vector2 position, Vector2 direction, int speed, float ttl)
        {
            mColor = color;
            mPosition = position;
            mDirection = direction;
            mSpeed = speed;

            #region TTL
            mTtl = ttl;
            mOTtl = mTtl;
            #endregion

            #region Alpha
            mAlpha = 1;
            #endregion
        }
        public void Update(float deltaTime)
        {
            // Speed is in pixels per second and is scaled by the frame time. The direction is used
            // as given, so its length also scales the motion.
            mPosition += mDirection * mSpeed * deltaTime;

            #region TTL -> Alpha
            mTtl -= deltaTime;
            // For example, with ttl 0.4, after 0.1 s mAlpha is 0.3 / 0.4 = 0.75. It reaches 0 or
            // below at the moment the particle counts as dead.
            mAlpha = (mTtl / mOTtl);
            #endregion
        }
        public bool Dead()
        {
            return mTtl <= 0;
        }
        public void Draw(SpriteBatch sb)
        {
            sb.Draw(Assets.pixel, mPosition, new Rectangle(0, 0, 5, 5), mColor);
        }
    }

    class ParticleEmitter
    {
        List<Particle> mParticles = new List<Particle>();
        Color[] mColors = new Color[] { Color.Yellow, Color.Orange };
        /// <summary>
        /// Counts particles created since Initialize; the count modulo the number of colours picks
        /// each colour.
        /// </summary>
        int mIndex;

        public ParticleEmitter()
        {

        }
        public void Initialize()
        {
            mIndex = 0;
            mParticles.Clear();
        }
        public void DeInitialize()
        {
            mParticles.Clear();
        }
        public void Update(float deltaTime)
        {
            #region POSSIBLE EMITTER UPDATE
            UpdateParticles(deltaTime);
            #endregion
        }
        public void SpawnContinous(Vector2 position)
        {
            #region SpawnData
            // mIndex is raised before it is used, so after Initialize the first particle takes
            // mColors[1], orange, the next yellow, and so on.
            mIndex++;
            // Angles here come from GenerateRandomNumber(180), against GenerateRandomNumber(360)
            // in SpawnMuch, so continuous particles spread over half the range of a burst.
            float direction = MHelp.GenerateRandomNumber(180);
            int speed = MHelp.GenerateRandomNumber(100);
            // Lifetime runs from (0+10)/100 = 0.1 s up to (39+10)/100 = 0.49 s. Speed is 40 plus 0
            // to 99.
            float ttl = (MHelp.GenerateRandomNumber(40) + 10) / 100.0f;
            #endregion

            #region Spawn
            mParticles.Add(new Particle(mColors[mIndex % mColors.Length], position, MHelp.DegreeToVector2(direction + 180), 40 + speed, ttl));
            #endregion
        }
        public void SpawnMuch(int amount, Vector2 position)
        {
            for(int i = 0; i < amount; i++)
            {
                #region SpawnData
                mIndex++;
                float direction = MHelp.GenerateRandomNumber(360);
                int speed = MHelp.GenerateRandomNumber(100);
                float ttl = (MHelp.GenerateRandomNumber(40) + 10) / 100.0f;
                #endregion

                #region Spawn
                mParticles.Add(new Particle(mColors[mIndex % mColors.Length], position, MHelp.DegreeToVector2(direction + 180), 40 + speed , ttl));
                #endregion
            }
        }
        public void UpdateParticles(float deltaTime)
        {
            // i caches the count, and both counters step back after RemoveAt so no particle is
            // skipped and the loop ends at the shortened list.
            for (int i = mParticles.Count, a = 0; a < i; a++)
            {
                mParticles[a].Update(deltaTime);
                if (mParticles[a].Dead())
                {
                    mParticles.RemoveAt(a);
                    a--;
                    i--;
                    continue;
                }
            }
        }
        public void Draw(SpriteBatch sb)
        {
            for(int i = mParticles.Count, a = 0; a < i; a++)
            {
                mParticles[a].Draw(sb);
            }
        }
    }
}
