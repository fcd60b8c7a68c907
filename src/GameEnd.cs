/*
 * Runs the end-of-run screen. On Initialize it turns the values left in Config into a total score
 * and offers it to HighScoreHandler under the name "+++"; if the score is kept, it saves at once
 * and asks for a name through NameTyper. While the name is being typed, the buttons are neither
 * updated nor drawn. Afterwards the Retry, Menu and Quit buttons take keyboard and mouse input,
 * while a particle emitter keeps bursting behind the panel. DeInitialize empties the button list
 * that Initialize fills, so the screen can be entered again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GalreZo
{
    class GameEnd : Screen
    {
        #region Variables

        private Button mRetry;
        private Button mMenu;
        private Button mExit;
        List<Button> mButtons = new List<Button>();
        private int mIndex;
        private ParticleEmitter mEmitter = new ParticleEmitter();
        private float mTimer;

        private float mFinalModifier;
        private float mFinalPower;
        private float mFinalItems;
        private float mFinalScore;
        private float mFinalLanding;
        private int mTotalScore;

        private bool mNew;
        private bool mTypeName;
        private NameTyper mTyper;

        #endregion

        #region Methods

        #region Game State

        /// <summary>
        /// Initializes the state.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // The three buttons share a width and sit 40 pixels apart. Their entrance times of
            // 0.2, 0.35 and 0.5 s make them slide in from 300 pixels to the right, one after
            // another.
            mRetry = new Button(null, "Retry", new Vector2(690, 220), 160, 26, false);
            // Retry starts selected to agree with mIndex being 0.
            mRetry.SetSelected(true);
            mRetry.SetEntrance(.2f, 300);
            mButtons.Add(mRetry);

            mMenu = new Button(null, "Menu", new Vector2(690, 260), 160, 26, false); 
            mMenu.SetEntrance(.35f, 300);
            mButtons.Add(mMenu);

            mExit = new Button(null, "Quit", new Vector2(690, 300), 160, 26, false); 
            mExit.SetEntrance(.5f, 300);
            mButtons.Add(mExit);

            mIndex = 0;
            mTimer = 0;

            mEmitter.Initialize();

            mNew = false;
            mTypeName = false;
            mTyper = new NameTyper();
            mTotalScore = CalculateScore();
            // Save runs here, before any name has been typed; the typed name is passed to
            // ChangeName later in Update.
            if (HighScoreHandler.CheckScore(mTotalScore, "+++"))
            {
                HighScoreHandler.Save();
                mNew = true;
                mTypeName = true;
            }
        }

        private int CalculateScore()
        {
            // Config.mModifier is a float, so 150 presses gives 1 + 1.5 = 2.5.
            mFinalModifier = 1 + Config.mModifier / 100;
            mFinalPower = Config.mPower * 50;
            // Worked total: modifier 50 gives 1.5 and power 80 gives 4000. Three items in level 2
            // give 600 * 1.75 = 1050. With score 500 and landing 100, the result is 1.5 * 5650 =
            // 8475, truncated to int.
            mFinalItems = (Config.mItems * 200) * (1 + 0.25f * (Config.mLevel + 1));
            mFinalScore = Config.mScore;
            mFinalLanding = Config.mLanding;

            return (int)(mFinalModifier * (mFinalPower + mFinalScore + mFinalItems + mFinalLanding));
        }

        /// <summary>
        /// Closes the state.
        /// </summary>
        public override void DeInitialize()
        {
            base.DeInitialize();

            // Clearing is needed because mButtons is created once with the object, while
            // Initialize adds three buttons each time it runs.
            mButtons.Clear();
            mNew = false;
            mTotalScore = 0;
        }

        public override void Update(float deltaTime)
        {
            // Nothing advances, not even the particles, while Config.mFocus is false.
            if (Config.mFocus)
            {
                if (mTypeName)
                {
                    mTyper.Update(deltaTime);
                    if (mTyper.Return())
                    {
                        mTypeName = false;
                        // Typing ends only when the typer reports Return, and the buttons take
                        // input from the next frame on.
                        HighScoreHandler.ChangeName(mTyper.GetName());
                    }
                }
                else
                {
                    // The index from before input is kept so a selection change this frame can be
                    // detected.
                    int currentIndex = mIndex;
                    int maxIndex = mButtons.Count;
                    InputHandler.KeyboardVerticalNavigation(ref mIndex, mButtons.Count);

                    // Mouse hover runs after keyboard navigation, so a hovered button wins over a
                    // key press in the same frame.
                    for (int i = 0; i < maxIndex; i++)
                    {
                        if (mButtons[i].IsMouseOver())
                        {
                            mIndex = i;
                        }
                    }

                    // The first Escape moves the selection to Quit, the last button. Escape with
                    // Quit already selected, or pressing Quit, sets Config.mExit.
                    if (InputHandler.KeyClicked(Keys.Escape) || mExit.IsPressed())
                    {
                        if (mIndex != maxIndex - 1 && !mExit.IsPressed())
                        {
                            mIndex = maxIndex - 1;
                        }
                        else
                        {
                            Config.mExit = true;
                        }
                    }
                    if (currentIndex != mIndex)
                    {
                        AudioHandler.PlaySFX(Assets.sfxMenuMove);
                    }
                    for (int i = 0; i < maxIndex; i++)
                    {
                        mButtons[i].UpdateEntrance(deltaTime);
                        // On a change, every button is reset, which also ends any entrance still
                        // running, and only the new index is marked selected.
                        if (currentIndex != mIndex)
                        {
                            mButtons[i].Reset();
                            mButtons[i].SetSelected(mIndex == i);
                        }
                        if (mButtons[i].GetSelected())
                        {
                            mButtons[i].UpdateSideways(deltaTime);
                        }
                    }

                    // Retry and Menu set swapScreen and activate the transition rather than
                    // switching screens directly.
                    if (mRetry.IsPressed())
                    {
                        swapScreen = SwitchTo.ToGame;
                        transition.Activate();
                        AudioHandler.PlaySFX(Assets.sfxMenuSelect);
                    }
                    if (mMenu.IsPressed())
                    {
                        swapScreen = SwitchTo.ToMenu;
                        transition.Activate();
                        AudioHandler.PlaySFX(Assets.sfxMenuSelect);
                    }
                }

                mTimer += deltaTime;
                // Spawns when the elapsed hundredths of a second are a multiple of 4: 0.04 s gives
                // 4 and spawns, 0.05 s gives 5 and does not. How many bursts land therefore
                // depends on the frame times.
                if ((int)(mTimer * 100) % 4 == 0)
                {
                    // Each burst of 100 particles appears at a random point with X from 120 to 619
                    // and Y from 60 to 179.
                    mEmitter.SpawnMuch(100, new Vector2(MHelp.GenerateRandomNumber(500) + 120, MHelp.GenerateRandomNumber(120) + 60));
                }
                mEmitter.UpdateParticles(deltaTime);
            }
        }

        public override void Draw(SpriteBatch sb)
        {
            sb.Draw(Assets.bgDrop, Vector2.Zero, Color.White * 0.8f);
            mEmitter.Draw(sb);

            // A half-transparent panel sits behind the score text, whose lines are offset from the
            // same (30, 30) corner.
            sb.Draw(Assets.pixel, new Rectangle(30, 30, 500, 400), Color.Black * 0.5f);

            if (!mTypeName)
            {
                DrawScore(sb);

                for (int i = 0, maxIndex = mButtons.Count; i < maxIndex; i++)
                {
                    mButtons[i].Draw(sb);
                }
            }
            else
            {
                mTyper.Draw(sb);
            }

            // The base screen draws last, so whatever it draws sits over this screen's content.
            base.Draw(sb);
        }

        private void DrawScore(SpriteBatch sb)
        {
            Vector2 displayStart = new Vector2(30, 30);

            // These lines repeat the terms of CalculateScore, so a change to the formula must be
            // mirrored in the labels. The items multiplier is recomputed here rather than read
            // from a field.
            sb.DrawString(Assets.font_semi, "Total Score: ", displayStart + new Vector2(10, 50), Color.White);
            {
                sb.DrawString(Assets.font_normal, "- Pumping Modifier: ", displayStart + new Vector2(10, 86), Color.White);
                sb.DrawString(Assets.font_normal, Config.mModifier + "x", displayStart + new Vector2(50, 106), Color.White);
                sb.DrawString(Assets.font_normal, " =    " + mFinalModifier, displayStart + new Vector2(270, 106), Color.White);

                sb.DrawString(Assets.font_normal, "- Starting Power: ", displayStart + new Vector2(10, 126), Color.White);
                sb.DrawString(Assets.font_normal, Config.mPower + " * 50", displayStart + new Vector2(50, 146), Color.White);
                sb.DrawString(Assets.font_normal, " =    " + mFinalPower, displayStart + new Vector2(270, 146), Color.White);

                sb.DrawString(Assets.font_normal, "- Leftover Items: (modifier = 1 + (0.25 * end area))", displayStart + new Vector2(10, 166), Color.White);
                sb.DrawString(Assets.font_normal, "(" + Config.mItems + " * 200) * " + (1 + 0.25f * (Config.mLevel + 1)), displayStart + new Vector2(50, 186), Color.White);
                sb.DrawString(Assets.font_normal, " =    " + mFinalItems, displayStart + new Vector2(270, 186), Color.White);

                sb.DrawString(Assets.font_normal, "- Gathered Score: ", displayStart + new Vector2(10, 206), Color.White);
                sb.DrawString(Assets.font_normal, Config.mScore + "", displayStart + new Vector2(50, 226), Color.White);
                sb.DrawString(Assets.font_normal, " =    " + mFinalScore, displayStart + new Vector2(270, 226), Color.White);

                sb.DrawString(Assets.font_normal, "- Landing Bonus: ", displayStart + new Vector2(10, 246), Color.White);
                sb.DrawString(Assets.font_normal, Config.mLanding + "", displayStart + new Vector2(50, 266), Color.White);
                sb.DrawString(Assets.font_normal, " =    " + mFinalLanding, displayStart + new Vector2(270, 266), Color.White);

                sb.DrawString(Assets.font_semi, "Total: " + mTotalScore, displayStart + new Vector2(80, 296), Color.White);
            }

            if (mNew)
            {
                sb.DrawString(Assets.font_semi, "* NEW HIGH SCORE! *", displayStart + new Vector2(130, 356), Color.White);
            }
        }

        #endregion

        #endregion
    }
}
