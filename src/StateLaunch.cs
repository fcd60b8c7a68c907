/*
 * Runs the launch minigame in three phases, reusing mTimer as the countdown of each phase. Intro
 * fades instructions out and a BEGIN banner in and out. Game gives seven seconds in which Down and
 * Up must be pressed alternately to build power. Outro scrolls the background down, then hands the
 * press count and power to Config and requests the fly state.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class StateLaunch : States
    {
        private int mPresses;
        private float mPower;
        private int mCurrent;
        private float mTimer;

        // Controls
        private List<Keys> mKeys = new List<Keys>();

        // Phase-time-based variables
        private float tAlpha1, tAlpha2;

        // Gfx
        private Animation mHelp;
        private Animation mShipAnimation;
        private Vector2 mShipPosition;
        private Vector2 mOffset;

        public StateLaunch() : base()
        {
        }

        #region Methods

        public override void Initialize()
        {
            base.Initialize();
            AudioHandler.PlayBGM(Assets.bgmGame);

            mPresses = 0;
            mPower = 0;
            mCurrent = 0;
            // Intro length follows from the sine below. From 3, the text alpha rises and then
            // falls to 0.1 near 0.1 s, giving almost 3 s of help; from 7.1, it falls below 0.1
            // after about 0.7 s.
            mTimer = Config.mShowTutorials ? 3 : 7.1f;
            mKeys.Clear();
            mKeys.Add(Keys.Down);
            mKeys.Add(Keys.Up);

            // tAlpha1 must start above zero so the first Intro update takes the help-text branch.
            tAlpha1 = 0.01f;
            tAlpha2 = 0;

            mShipAnimation = new Animation(new Rectangle(0, 0, 36, 48), 0, 0);
            mShipPosition = new Vector2(400, 312);
            mOffset = Vector2.Zero;

            mHelp = new Animation(new Rectangle(0, 0, 30, 60), .3f, 2);
        }

        public override void DeInitialize()
        {
            base.DeInitialize();

            mKeys.Clear();
        }

        public override void Update(float deltaTime)
        {
            switch (mPhase)
            {
                case Phases.Intro:
                    mTimer -= deltaTime;
                    if (tAlpha1 > 0)
                    {
                        mHelp.Update(deltaTime);
                        mHelp.SetRow(((int)(mTimer * 2)) % 2);

                        tAlpha1 = (float)Math.Sin(mTimer);
                        if (tAlpha1 <= 0.1f)
                        {
                            tAlpha1 = 0;
                            // The help ends here and mTimer is reused for the BEGIN banner, whose
                            // alpha goes from sin(1.5) to sin(0), fading from near 1 to 0 as the
                            // Intro ends.
                            mTimer = 1.5f;
                        }
                    }
                    else
                    {
                        tAlpha2 = (float)Math.Sin(mTimer);
                    }

                    if (mTimer <= 0)
                    {
                        mTimer = 7;
                        mPhase = Phases.Game;
                    }
                    break;
                case Phases.Game:
                    mTimer -= deltaTime;
                    // Only the expected key counts; a wrong key is ignored and does not reset the
                    // sequence.
                    if (InputHandler.KeyClicked(mKeys[mCurrent]))
                    {
                        mPresses++;
                        // mPresses is incremented first, so presses 1 to 24 add 4 each, reaching
                        // 96, and later presses add 1. That makes 100 after 28 presses, with no
                        // upper limit.
                        mPower += mPresses < 25 ? 4 : 1;
                        mCurrent = (mCurrent + 1) % mKeys.Count;
                    }
                    if (mTimer <= 0)
                    {
                        mTimer = 4.0f;
                        mPhase = Phases.Outro;
                    }
                    break;
                case Phases.Outro:
                    mTimer -= deltaTime;
                    if (mTimer < 3.5f)
                    {
                        // After half a second, each frame adds the square of the time past that
                        // point, so the scroll speeds up: at mTimer 2.5 a frame adds 1 pixel, and
                        // at 1.5 it adds 4.
                        mOffset.Y += (float)Math.Pow(3.5f - mTimer, 2);
                    }
                    // At 960 the upper background is fully in view, and the results are stored
                    // only now, at the end of the Outro.
                    if (mOffset.Y >= 960)
                    {
                        mOffset.Y = 0;
                        Config.mModifier = mPresses;
                        Config.mPower = mPower;
                        mGo = GoState.ToFly;
                    }
                    break;
            }
        }

        public override void Draw(SpriteBatch sb)
        {
            sb.Draw(Assets.bgLaunch, mOffset, Color.White);
            // The upper background sits 960 pixels above the lower one and both move by mOffset,
            // so they scroll as one column.
            sb.Draw(Assets.bgLaunchUpper, new Vector2(0, -960) + mOffset, Color.White);
            sb.Draw(Assets.hudBars, Vector2.Zero, Color.White);

            sb.DrawString(Assets.font_normal, "Power", new Vector2(710, 230), Color.White);
            float powerLevel = mPower < 100 ? mPower / 100 : 1.0f;
            // The fill is cropped from the top and drawn lower by the same amount, so it rises
            // from the bottom. Power 50 gives a 39-pixel strip from source Y 39, drawn at Y 317.
            sb.Draw(Assets.batteryF, new Vector2(714, 278 + (78 - (int)(78 * powerLevel))), new Rectangle(0, 78 - (int)(78 * powerLevel), 54, (int)(78 * powerLevel)), Color.White);
            sb.Draw(Assets.batteryE, new Vector2(710, 258), Color.White);
            sb.DrawString(Assets.font_normal, mPower + "%", new Vector2(726, 370), Color.White);

            mShipAnimation.Draw(sb, Assets.pBalloon, mShipPosition, 0.0f);

            switch (mPhase)
            {
                case Phases.Intro:
                    sb.Draw(Assets.pixel, new Rectangle(0, 160, 800, 100), Color.Black * 0.5f);
                    sb.DrawString(Assets.font_semi, "Press        Repeatedly", new Vector2(300, 190), Color.White * tAlpha1);
                    mHelp.Draw(sb, Assets.btnHelp, new Vector2(390, 210), 0);
                    mHelp.SetAlpha(tAlpha1);
                    sb.DrawString(Assets.font_big, "BEGIN", new Vector2(300, 176), Color.White * tAlpha2);
                    break;
                case Phases.Game:
                    sb.Draw(Assets.pixel, new Rectangle(356, 148, 80, 64), Color.Black * 0.5f);
                    sb.DrawString(Assets.font_big, Math.Round(mTimer, 0) + "", new Vector2(380, 146), Color.White);
                    break;
                case Phases.Outro:
                    break;
            }

            base.Draw(sb);
        }

        #endregion
    }
}
