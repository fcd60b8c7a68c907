/*
 * Runs a landing minigame. The background scrolls into place while the player drifts sideways
 * under arrow-key control and a varying wind, then falls to a fixed height. The horizontal landing
 * position is turned into a score in Config.mLanding before mGo requests the score screen. Intro
 * fades three hint texts in sequence on a shared timer, Game moves and drops the player, and Outro
 * shows particle bursts for two seconds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class StateDrop : States
    {
        /// <summary>
        /// mOffset.Y is the background scroll. It starts at 400 * 2.4 = 960 and drops by 120 per
        /// second to 0, which takes 8 seconds.
        /// </summary>
        private Vector2 mOffset;
        /// <summary>
        /// Vertical fall distance, added to mPosition only when drawing.
        /// </summary>
        private Vector2 mPlayerOffset;
        private Animation mHelp;
        private Animation mPlayer;
        private Vector2 mPosition;
        private float mTimer;
        /// <summary>
        /// Opacities of the three Intro texts, which are shown one after another.
        /// </summary>
        private float tAlpha1;
        private float tAlpha2;
        private float tAlpha3;
        private ParticleEmitter mEmitter;
        private float tWind;
        /// <summary>
        /// mKeys and mDirections are parallel lists: holding the key at index i adds the direction
        /// at index i.
        /// </summary>
        private List<Keys> mKeys;
        private List<Vector2> mDirections;
        /// <summary>
        /// Set at landing when x lies outside 250 to 536. It hides the player and makes the score
        /// 0.
        /// </summary>
        private bool mFail;

        public StateDrop()
        {
            mEmitter = new ParticleEmitter();
            mKeys = new List<Keys>();
            mDirections = new List<Vector2>();
        }

        public override void Initialize()
        {
            base.Initialize();
            mOffset = new Vector2(0, 400 * 2.4f);
            mPlayerOffset = new Vector2(0, 0);
            SetUpTransition(true);
            mHelp = new Animation(new Rectangle(0, 0, (int)(30 * 2f), 30), 0.2f, 2);
            mTimer = 3.0f;
            // tAlpha1 and tAlpha2 start slightly above 0 so the Intro treats them as unfinished.
            // tAlpha3 is only driven once both have been zeroed.
            tAlpha1 = 0.01f;
            tAlpha2 = 0.01f;
            tAlpha3 = 0.0f;
            tWind = 0.0f;
            mEmitter.Initialize();
            mPlayer = new Animation(new Rectangle(0, 0, 18 * 2, 23 * 2), 0.0f, 0);
            mPosition = new Vector2(200 * 2, 120);
            mFail = false;
            
            mKeys.Clear();
            mKeys.Add(Keys.Left);
            mKeys.Add(Keys.Right);

            mDirections.Clear();
            mDirections.Add(new Vector2(-1, 0));
            mDirections.Add(new Vector2(+1, 0));
        }

        public override void DeInitialize()
        {
            base.DeInitialize();
            mEmitter.DeInitialize();
            mKeys.Clear();
            mDirections.Clear();
        }

        public override void Update(float deltaTime)
        {
            // The background keeps scrolling in every phase, not just in Game.
            mOffset.Y -= 60 * 2f * deltaTime;
            if (mOffset.Y <= 0)
                mOffset.Y = 0;

            switch (mPhase)
            {
                case Phases.Intro:
                    {
                        // Each text's alpha follows sin(mTimer) as the timer counts down. The
                        // first runs from 3.0 until sin falls to 0.1 (timer near 0.1), then the
                        // timer resets to 1.5 for the second text. The third fades from sin(1.5) ≈
                        // 1 to 0, and Game starts when the timer reaches 0.
                        mTimer -= deltaTime;
                        UpdatePosition(deltaTime);
                        if (tAlpha1 > 0)
                        {
                            mHelp.Update(deltaTime);
                            tAlpha1 = (float)Math.Sin(mTimer);
                            if (tAlpha1 <= 0.1f)
                            { 
                                tAlpha1 = 0;
                                mTimer = 1.5f;
                            }
                        }
                        else if (tAlpha2 > 0)
                        {
                            tAlpha2 = (float)Math.Sin(mTimer);
                            if (tAlpha2 <= 0.1f)
                            {
                                tAlpha2 = 0;
                                mTimer = 1.5f;
                            }
                        }
                        else
                        {
                            tAlpha3 = (float)Math.Sin(mTimer);
                        }
                        if (mTimer <= 0)
                            mPhase = Phases.Game;
                    }
                    break;
                case Phases.Game:
                    {
                        UpdatePosition(deltaTime);

                        // The fall waits for the background to reach 0, so Game can last until the
                        // 8-second scroll finishes.
                        if (mOffset.Y == 0)
                            mPlayerOffset.Y += 60 * 2f * deltaTime;

                        if (mPlayerOffset.Y > (97 * 2))
                        {
                            mPlayerOffset.Y = 97 * 2;
                            mTimer = 2.0f;
                            mPhase = Phases.Outro;
                            mFail = (mPosition.X < 250 || mPosition.X > 536);
                        }
                        break;
                    }
                case Phases.Outro:
                    {
                        mTimer -= deltaTime;
                        // True when the hundredths digit of the timer is 0, about every 0.1 s; for
                        // example, 1.905 gives 190. Depending on frame time, a tick can fire on
                        // more than one frame or be skipped.
                        if((int)(mTimer * 100) % 10 == 0)
                            mEmitter.SpawnMuch(100, new Vector2(MHelp.GenerateRandomNumber(500, -1) + 120, MHelp.GenerateRandomNumber(120, -1) + 60));
                        mEmitter.UpdateParticles(deltaTime);
                        if (mTimer <= 0)
                        {
                            mGo = GoState.ToScore;
                            // Score falls linearly with distance from 400, reaching 0 at 130
                            // pixels; e.g. x = 465 gives 1 - 65/130 = 0.5, so 2500 points. A
                            // success farther out than that scores 0.
                            float m = mFail ? 0 : Math.Max(0, (1.0f - (Math.Abs(400 - mPosition.X) / 130)));
                            Config.mLanding = (float)Math.Round(5000 * m, 0);
                        }
                        break;
                    }
            }
        }

        private void UpdatePosition(float deltaTime)
        {
            // Directions are summed, so holding Left and Right together cancels out.
            Vector2 direction = Vector2.Zero;
            for (int i = 0; i < mKeys.Count; ++i)
            {
                if (InputHandler.KeyDown(mKeys[i]))
                    direction += mDirections[i];
            }
            if (direction != Vector2.Zero)
            {
                mPosition += direction * 180 * deltaTime;
            }

            tWind += deltaTime;

            // The wind strength is |cos(1.3t)| * 220 plus a random term, scaled by sin(2t), which
            // sets the direction and eases it through zero. At t = 0 the scale is 0, so there is
            // no wind.
            float windNoise = MHelp.GenerateRandomNumber(60, -1) - 30;
            float wind = Math.Abs((float)Math.Cos(tWind * 1.3f)) * 220;
            float windSign = (float)Math.Sin(tWind * 2.0f);

            mPosition += new Vector2(windSign, 0) * (wind + windNoise) * deltaTime;

            // Clamps x to the range 141 to 659 after both player and wind movement.
            if (mPosition.X <= 141)
                mPosition.X = 141;
            else if (mPosition.X >= 659)
                mPosition.X = 659;
        }

        public override void Draw(SpriteBatch sb)
        {
            sb.Draw(Assets.bgDrop, mOffset, Color.White);
            sb.Draw(Assets.bgDropUpper, new Vector2(0, -(400 * 2.4f)) + mOffset, Color.White);
            sb.Draw(Assets.hudBars, Vector2.Zero, Color.White);

            if (!mFail)
                mPlayer.Draw(sb, Assets.pDropper, mPosition + mPlayerOffset, 0);

            switch(mPhase)
            {
                case Phases.Intro:
                    {
                        // During Intro, a translucent black strip sits behind the hint texts,
                        // which are drawn at their current alphas.
                        sb.Draw(Assets.pixel, new Rectangle(0, 80 * 2, 400 * 2, 50 * 2), Color.Black * 0.5f);
                        sb.DrawString(Assets.font_semi, "Navigate ", new Vector2((145 * 2), (100 * 2) - 2), Color.White * tAlpha1);
                        mHelp.Draw(sb, Assets.btnHelp3, new Vector2((230 * 2), (105 * 2)), 0);
                        mHelp.SetAlpha(tAlpha1);
                        sb.DrawString(Assets.font_semi, "It's Windy!", new Vector2((170 * 2), (96 * 2)), Color.White * tAlpha2);
                        sb.DrawString(Assets.font_big, "Land!", new Vector2((170 * 2), (88 * 2)), Color.White * tAlpha3);
                    }
                    break;
                case Phases.Outro:
                    {
                        mEmitter.Draw(sb);
                    }
                    break;
                default:
                    break;
            }
            // Called last, so anything the base class draws appears on top of this scene.
            base.Draw(sb);
        }
    }
}
