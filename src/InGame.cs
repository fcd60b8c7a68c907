/*
 * Runs the three stage objects one at a time through mStage, and sends each frame either to the
 * pause overlay or to the stage. The stages are built once and reused, so every switch calls
 * DeInitialize on the old stage before Initialize on the new one. After the stage's frame, its mGo
 * value either picks the next stage or hands the run to the end screen by setting swapScreen and
 * starting the screen transition.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    /// <summary>
    /// One run: launch, fly and drop in turn, with the pause overlay over a frozen stage. The
    /// results reach GameEnd through Config.
    /// </summary>
    class InGame : Screen
    {
        private StateLaunch mLaunch;
        private StateFly mFly;
        private StateDrop mDrop;
        /// <summary>
        /// Always one of the three fields above. It is reset to mLaunch on every Initialize.
        /// </summary>
        private States mStage;

        private Pause mPause;
        /// <summary>
        /// While this is true, Update never reaches the stage, so the stage's timers and objects
        /// stay frozen.
        /// </summary>
        private bool mPaused;

        public InGame()
        {
            // Content is not loaded yet, so the stages only load their sprites in Initialize.
            mLaunch = new StateLaunch();
            mFly = new StateFly();
            mDrop = new StateDrop();
            mPause = new Pause();
        }

        public override void Initialize()
        {
            base.Initialize();

            mPaused = false;
            // A second Initialize, as after a retry, starts again from launch.
            mStage = mLaunch;
            mStage.Initialize();
        }

        public override void DeInitialize()
        {
            base.DeInitialize();

            mStage.DeInitialize();
            mPause.DeInitialize();
            mPaused = false;
        }

        private void SwitchStage(States stage)
        {
            mStage.DeInitialize();
            mStage = stage;
            mStage.Initialize();
        }

        public override void Update(float deltaTime)
        {
            if (mPaused)
            {
                UpdatePause(deltaTime);
                return;
            }
            // Pause reacts to Escape itself, so it reads input from the next frame on.
            if (InputHandler.KeyClicked(Keys.Escape))
            {
                mPause.Initialize();
                mPaused = true;
                return;
            }

            // While the stage's own transition plays, the stage itself gets no Update.
            if (mStage.TransitionActive())
                mStage.transition.Update(deltaTime);
            else
                mStage.Update(deltaTime);

            switch (mStage.mGo)
            {
                // Switches in the same frame in which the launch sets ToFly.
                case States.GoState.ToFly:
                    SwitchStage(mFly);
                    break;
                case States.GoState.ToDrop:
                    // StateFly fades to black first.
                    if (!mStage.TransitionActive())
                        SwitchStage(mDrop);
                    break;
                case States.GoState.ToScore:
                    // Runs on every frame that mGo stays ToScore, setting the same swap again each
                    // time.
                    swapScreen = SwitchTo.ToEnd;
                    transition.Activate();
                    break;
            }
        }

        private void UpdatePause(float deltaTime)
        {
            mPause.Update(deltaTime);

            // Only the first pressed button found acts in a frame, checked in this order.
            if (mPause.Resume())
            {
                mPause.DeInitialize();
                mPaused = false;
            }
            else if (mPause.Retry())
            {
                // mPaused stays true, so the stage stays frozen while the screen transition plays.
                swapScreen = SwitchTo.ToGame;
                transition.Activate();
                AudioHandler.PlaySFX(Assets.sfxMenuSelect);
            }
            else if (mPause.ExitToWindows())
            {
                Config.mExit = true;
            }
            else if (mPause.ExitToMenu())
            {
                swapScreen = SwitchTo.ToMenu;
                transition.Activate();
                AudioHandler.PlaySFX(Assets.sfxMenuSelect);
            }
        }

        public override void Draw(SpriteBatch sb)
        {
            mStage.Draw(sb);

            if (mPaused)
                mPause.Draw(sb);

            // Drawn last, so whatever the base class draws lies over both the stage and the pause
            // overlay.
            base.Draw(sb);
        }
    }
}
