/*
 * Runs one play session in three phases held in mPhase: a tutorial intro, the game, and an outro
 * after the player's power runs out. Each Update first advances the background, explosions and
 * floating texts, then runs the logic of the current phase. Collecting tScoreLimit items sets
 * tTrigger, which clears the field, swaps in a tall transition background and transforms the
 * player. tTransition then pauses spawning until that background has scrolled and the next level
 * starts. On death, the outro animates a fall for three seconds, then writes the results to Config
 * and requests ToDrop.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

#endregion

namespace GalreZo
{
    class StateFly : States
    {
        // Background
        Background mBG = new Background();

        // Gameobjects
        List<GameObject> mItems = new List<GameObject>();
        List<GameObject> mEnemies = new List<GameObject>();
        List<GameObject> mExplosions = new List<GameObject>();
        List<GameObject> mTexts = new List<GameObject>();

        // Tutorial
        Animation mHelp;
        /// <summary>
        /// Shared countdown: each intro stage runs off it, and the outro reuses it as its
        /// three-second limit.
        /// </summary>
        float mTimer;
        
        // Player
        Player mPlayer;
        /// <summary>
        /// The player's outro fall step, in pixels per frame: it starts at -10 and grows by 20 per
        /// second, so the player rises for half a second and then drops ever faster.
        /// </summary>
        float tSpeed;

        // Spawner
        EnemySpawner mSpawn;

        // Outro
        Animation mDropper;
        /// <summary>
        /// The parachute uses the same scheme: it starts at -6, grows by 25 per second, and turns
        /// downward after about 0.24 s.
        /// </summary>
        float tDropperSpeed;
        /// <summary>
        /// Outro position of the parachute, seeded from the player's position when power runs
        /// out.
        /// </summary>
        Vector2 tDropperPosition;

        // Score
        float tScore;
        /// <summary>
        /// tScore counts items collected on the current level, drives the upgrade bar and is reset
        /// at each upgrade; tTotalScore sums the point values of all items and kills over the whole
        /// run.
        /// </summary>
        float tTotalScore;

        // Transparency
        float tAlpha1, tAlpha2, tAlpha3;

        // Generic
        float tItemSpawn;
        /// <summary>
        /// tItemSpawn counts down to the next item; tLevel indexes the per-level asset arrays such
        /// as bgSky, bgTransition and upgradeBar.
        /// </summary>
        int tLevel;
        /// <summary>
        /// Items needed for the next upgrade: 8 at first, then 10, 12 and so on, two more after
        /// each upgrade.
        /// </summary>
        int tScoreLimit;
        /// <summary>
        /// tTrigger is set and consumed within the same Update; tTransition stays true while the
        /// transition background scrolls, which skips spawning and UpdateHP.
        /// </summary>
        bool tTrigger;
        bool tTransition;

        public StateFly()
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // tAlpha1 and tAlpha2 start just above zero so that Intro1's stage tests pass on the
            // first call; tAlpha3 starts at zero.
            tAlpha1 = 0.01f;
            tAlpha2 = 0.01f;
            tAlpha3 = 0.0f;

            tSpeed = -10.0f;

            tDropperPosition = Vector2.Zero;
            tDropperSpeed = -6.0f;

            tScore = 0.0f;
            tTotalScore = 0.0f;
            tLevel = 0;
            tScoreLimit = 8;

            tTrigger = false;
            tTransition = false;

            mHelp = new Animation(new Rectangle(0, 0, 90, 60), 0.2f, 4);
            mTimer = 3.0f;

            // At speed 600, the 480-pixel sky wraps about every 0.8 s.
            mBG.Initialize(Assets.bgSky[0], 600);
            mPlayer = new Player(Assets.pBalloon, new Vector2(400, 312));
            mDropper = new Animation(new Rectangle(0, 0, 36, 46), 0.0f, 0);

            // Clear lists
            mItems.Clear();
            mEnemies.Clear();
            mExplosions.Clear();
            mTexts.Clear();

            // Spawner
            mSpawn = new EnemySpawner(ref mEnemies);
            // This must follow the spawner's construction, because ResetSpawns calls into it.
            ResetSpawns();
        }

        private void ResetSpawns()
        {
            // Every level, including the first, gets its first item three seconds after it starts.
            tItemSpawn = 3.0f;

            mSpawn.Reset(tLevel);
        }

        public override void DeInitialize()
        {
            base.DeInitialize();

            mBG.DeInitialize();

            // Clear lists
            mItems.Clear();
            mEnemies.Clear();
            mExplosions.Clear();
            // The spawner's bullet list is cleared here as well, not only the state's own lists.
            mSpawn.mBullets.Clear();
            mTexts.Clear();
        }

        public override void Update(float deltaTime)
        {
            // Background
            mBG.Update(deltaTime);

            // Explosions
            int elements = mExplosions.Count;
            // After RemoveAt, both i and elements are decremented, so the element shifted into
            // slot i is not skipped and the bound matches the shorter list; the loops below use
            // the same pattern.
            for (int i = 0; i < elements; i++)
            {
                mExplosions[i].Update(deltaTime);

                if (mExplosions[i].AnimationDone())
                {
                    mExplosions.RemoveAt(i);
                    i--;
                    elements--;
                }
            }

            // Texts
            elements = mTexts.Count;
            for (int i = 0; i < elements; i++)
            {
                mTexts[i].Update(deltaTime);

                if (mTexts[i].Dead())
                {
                    mTexts.RemoveAt(i);
                    i--;
                    elements--;
                }
            }

            switch (mPhase)
            {
                #region Intro

                case Phases.Intro:
                    // Level 0 plays the first tutorial; any later level plays the second, whose
                    // starting values Intro1 sets on its way out.
                    if (tLevel == 0)
                        Intro1(deltaTime);
                    else
                        Intro2(deltaTime);

                    break;

                #endregion

                #region Game

                case Phases.Game:
                    // During a transition the spawner is neither updated nor asked to move its
                    // bullets, and no items spawn; the state only waits for the background to
                    // wrap.
                    if (!tTransition)
                    {
                        // Spawner
                        mSpawn.Update(deltaTime, tLevel, mPlayer.mPosition);
                        mSpawn.UpdateBullets(deltaTime, ref mPlayer);

                        SpawnItems(deltaTime);
                    }
                    else
                    {
                        // Background
                        if (mBG.Scrolled())
                        {
                            // The phase is switched before tLevel++, so the next Update finds
                            // tLevel 1 and runs Intro2; later transitions go straight on in the
                            // game phase.
                            if (tLevel == 0 && Config.mShowTutorials)
                                mPhase = Phases.Intro;

                            tLevel++;
                            ResetSpawns();

                            // tLevel now names the new level, so its sky is loaded and the frame
                            // returns to the 480-high loop at Y 480 with Scrolled cleared.
                            mBG.SetTexture(Assets.bgSky[tLevel]);
                            mBG.SetHeigth(480);
                            mBG.Reset();

                            tTransition = false;
                        }
                    }

                    // Player
                    mPlayer.Update(deltaTime);

                    // HP is left untouched during the transition, while Player.Update still runs.
                    if (!tTransition)
                        mPlayer.UpdateHP(deltaTime);

                    // Items
                    elements = mItems.Count;
                    for (int i = 0; i < elements; i++)
                    {
                        // Handle individual object
                        mItems[i].Update(deltaTime);

                        // Collide with player; items cleared by an upgrade are only removed
                        if (!mItems[i].Dead() && mItems[i].hitbox.Intersects(mPlayer.hitbox))
                        {
                            tScore++;
                            mItems[i].SetDead();

                            tTotalScore += mItems[i].mScore;
                            mTexts.Add(new ScrollingText(("+" + mItems[i].mScore.ToString()), mItems[i].mPosition));

                            // On the last level (tLevel equal to Config.mLevels - 1), collecting
                            // never triggers an upgrade, so tScore just keeps counting.
                            if (tScore >= tScoreLimit && tLevel < Config.mLevels - 1)
                                tTrigger = true;

                            AudioHandler.PlaySFX(Assets.sfxCollect);
                        }

                        // Remove
                        if (mItems[i].Dead())
                        {
                            mItems.RemoveAt(i);
                            i--;
                            elements--;
                        }
                    }

                    if (tTrigger)
                    {
                        // One explosion sound stands for all the cleared enemies, and none plays
                        // if there are no enemies.
                        if (mEnemies.Count > 0)
                            PlayExplosion();

                        // These are marked exactly like a kill, so the enemy loop later in this
                        // same Update gives each cleared enemy explosions and score. The cleared
                        // items are only removed on the next frame, because the item loop has
                        // already run.
                        SetListDead(ref mItems);
                        SetListDead(ref mEnemies);
                        mSpawn.mBullets.Clear();

                        mBG.SetTexture(Assets.bgTransition[tLevel]);
                        mBG.SetHeigth(1440);

                        // The transition texture is 1440 high, and adding 960 keeps the frame at
                        // the same offset within its bottom 480 rows. Reset then clears the
                        // Scrolled flag, and SetY overrides the Y it sets: from Y 200 the frame
                        // restarts at 1160 and needs about 1.9 s at speed 600 to wrap.
                        int newY = mBG.GetY() + 960;

                        mBG.Reset();
                        mBG.SetY(newY);

                        // Player
                        mPlayer.Transform();
                        // The animation row uses tLevel before the increment that ends the
                        // transition.
                        mPlayer.SetAnimationRow(tLevel);

                        // Only the first upgrade swaps the balloon for the ship sheet, with a
                        // 56×66 frame and hitbox.
                        if (tLevel == 0)
                        {
                            mPlayer.SetTexture(Assets.pShips);
                            mPlayer.SetUpAnimation(new Rectangle(0, 0, 56, 66), 0.2f, 2);
                            mPlayer.SetNewHitbox(new Rectangle(0, 0, 56, 66));
                        }

                        // tScore restarts so the next level's bar begins empty.
                        tScore = 0.0f;
                        tScoreLimit += 2;
                        tTransition = true;
                        tTrigger = false;

                        AudioHandler.PlaySFX(Assets.sfxPowerup);
                    }

                    // Enemies
                    elements = mEnemies.Count;
                    for (int i = 0; i < elements; i++)
                    {
                        // Handle individual object
                        if (!mEnemies[i].Dead())
                            mEnemies[i].Update(deltaTime, mPlayer.mPosition);

                        // Collide with player; enemies cleared by an upgrade are only removed
                        if (!mEnemies[i].Dead() && mEnemies[i].hitbox.Intersects(mPlayer.hitbox))
                        {
                            // Body contact costs the enemy's body damage, clamps HP at zero and
                            // destroys the enemy as a kill.
                            mPlayer.mHP -= mEnemies[i].GetBodyDamage();

                            if (mPlayer.mHP <= 0.0f)
                                mPlayer.mHP = 0.0f;

                            mEnemies[i].SetDead();
                            mEnemies[i].SetPlaySound();
                            PlayExplosion();
                        }

                        // Collide with player bullets
                        int bulletCount = mPlayer.mBullets.Count;
                        // bulletCount is fixed before the loop, and bullets are only marked dead
                        // here, never removed, so every index stays valid.
                        for (int j = 0; j < bulletCount; j++)
                        {
                            // A bullet that already hit this frame is dead and hits nothing else.
                            if (!mPlayer.mBullets[j].Dead() && mEnemies[i].Collide(mPlayer.mBullets[j].hitbox))
                            {
                                mEnemies[i].mHP -= mPlayer.mBullets[j].tDmgBullet;

                                mPlayer.mEmitter.SpawnMuch(3, mEnemies[i].mPosition);

                                // Each hit plays on a pooled voice, so hits overlap, at half volume,
                                // unless the game is muted.
                                if (!Config.mMuted)
                                    Assets.sfxHit.Play(0.5f, 0f, 0f);

                                if (mEnemies[i].mHP <= 0.0f)
                                {
                                    mEnemies[i].mHP = 0.0f;

                                    mEnemies[i].SetDead();
                                    mEnemies[i].SetPlaySound();
                                    PlayExplosion();
                                }

                                // The bullet is spent on its first hit, whether or not the enemy
                                // dies.
                                mPlayer.mBullets[j].SetDead();
                            }
                        }

                        // Remove
                        if (mEnemies[i].Dead())
                        {
                            // Only when GetPlaySound reports true does a removed enemy leave two
                            // explosions, a score text and points; otherwise it disappears
                            // silently.
                            if (mEnemies[i].GetPlaySound())
                            {
                                mExplosions.Add(new Explosion(mEnemies[i].mPosition, 0.0f, 20));
                                mExplosions.Add(new Explosion(mEnemies[i].mPosition, 0.2f, 20));

                                tTotalScore += mEnemies[i].mScore;
                                mTexts.Add(new ScrollingText(("+" + mEnemies[i].mScore.ToString()), mEnemies[i].mPosition));
                            }

                            mEnemies.RemoveAt(i);
                            i--;
                            elements--;
                        }
                    }

                    // Death clears the player's bullets and particles, arms the three-second outro
                    // countdown and hands off to the outro phase.
                    if (mPlayer.Dead())
                    {
                        mPlayer.mHP = 0.0f;
                        mTimer = 3.0f;
                        mPhase = Phases.Outro;
                        mPlayer.ClearBullets();
                        mPlayer.ClearParticles();

                        // The parachute starts at the point where power ran out.
                        tDropperPosition = mPlayer.mPosition;
                    }

                    break;

                #endregion

                #region Outro

                case Phases.Outro:
                    mTimer -= deltaTime;
                    // The speed shrinks by 2% on each call, so the slowdown depends on the frame
                    // rate; after 60 frames it is about 30% of its starting value.
                    mBG.AlterSpeed(0.98f);

                    mPlayer.AlterRotation(-2.0f * deltaTime);
                    tSpeed += 20.0f * deltaTime;

                    tDropperSpeed += 25.0f * deltaTime;
                    tDropperPosition += new Vector2(0, tDropperSpeed);

                    // Both the player and the parachute move by per-frame amounts that are not
                    // scaled by deltaTime.
                    mPlayer.AlterPosition(new Vector2(0, tSpeed));

                    if (mTimer <= 0.0f)
                    {
                        mGo = GoState.ToDrop;
                        SetUpTransition(false);

                        // Config.mItems receives only the current level's item count, since tScore
                        // restarts at each upgrade.
                        Config.mItems = tScore;
                        Config.mScore = tTotalScore;
                        Config.mLevel = tLevel;
                    }
                    break;

                #endregion
            }
        }

        /// <summary>
        /// Marks every element dead and flagged for sound, and leaves the actual removal to the
        /// Update loops.
        /// </summary>
        private void SetListDead(ref List<GameObject> list)
        {
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                list[i].SetDead();
                list[i].SetPlaySound();
            }
        }

        private void SpawnItems(float deltaTime)
        {
            // Under the same reading of GenerateRandomNumber as the note below, each item gets
            // direction (0, 1) and a movement value from 90 to 169.
            tItemSpawn -= deltaTime;

            // Next item comes after a random 1–4 more seconds, at x between 200 and 599, just
            // above the screen.
            if (tItemSpawn <= 0.0f)
            {
                // Randomize spawn time
                tItemSpawn = MHelp.GenerateRandomNumber(4) + 1;

                // Randomize spawn location
                Vector2 tLocation = new Vector2(MHelp.GenerateRandomNumber(400) + 200, -20);

                // Randomize movement
                int tMove = MHelp.GenerateRandomNumber(80) + 90;

                // Spawn
                mItems.Add(new Item(tLevel, tLocation, new Vector2(0, 1), tMove));
            }
        }

        /// <summary>
        /// Layers from back to front: background, spawner, enemies, items, explosions, player and
        /// texts, then the HUD and the phase overlay.
        /// </summary>
        public override void Draw(SpriteBatch sb)
        {
            // Background
            mBG.Draw(sb);

            // Spawner
            mSpawn.Draw(sb);

            // Enemies
            DrawList(sb, mEnemies);

            // Gameobjects
            DrawList(sb, mItems);

            // Explosions
            DrawList(sb, mExplosions);

            // Player
            mPlayer.Draw(sb);

            // Texts
            DrawList(sb, mTexts);

            // Gui
            sb.Draw(Assets.hudBars, Vector2.Zero, Color.White);
            sb.DrawString(Assets.font_normal, "Power", new Vector2(710, 230), Color.White);

            // The fill fraction is HP/100, capped at 1. The battery image is cropped from the top
            // and shifted down by the same amount, so its level sinks as HP falls: at 50 HP the
            // fill is 39 of 78 rows, taken from row 39 and drawn at y 318.
            float heightModifier = (mPlayer.mHP < 100.0f) ? (mPlayer.mHP / 100.0f) : 1.0f;

            sb.Draw(Assets.batteryF, new Vector2(714, 279 + (78 - (int)(78.0f * heightModifier))),
                new Rectangle(0, 78 - (int)(78.0f * heightModifier), 54, (int)(78.0f * heightModifier)), Color.White);
            sb.Draw(Assets.batteryE, new Vector2(710, 258), Color.White);

            sb.DrawString(Assets.font_normal, (Math.Round(mPlayer.mHP, 0)).ToString() + "%",
                new Vector2(726, 370), Color.White);

            // Upgrade bar
            if (tLevel < Config.mLevels - 1 && !tTransition)
            {
                sb.Draw(Assets.upgradeBar[tLevel], new Vector2(40, 130), Color.White);

                // Block height per level (30, 24, 20) times the item limit (8, 10, 12) is 240 each
                // time, which fits the 248-pixel span used in the offset. Blocks stack upward, the
                // first at y 348 on level 0. tScore never passes the limit while the bar shows,
                // because reaching it starts a transition in the same Update.
                int itemHeight = (tLevel == 0) ? 30 : ((tLevel == 1) ? 24 : 20);

                for (int i = 0; i < tScore; i++)
                {
                    sb.Draw(Assets.upgradeBlock[tLevel], new Vector2(48, 130 + (248 - itemHeight) - (i * itemHeight)), Color.White);
                }
            }

            // Phase overlay
            switch (mPhase)
            {
                case Phases.Intro:
                    // A half-transparent black band sits behind the tutorial text.
                    sb.Draw(Assets.pixel, new Rectangle(0, 160, 800, 100), Color.Black * 0.5f);

                    if (tLevel == 0)
                        Intro1Draw(sb);
                    else
                        Intro2Draw(sb);

                    break;

                case Phases.Outro:
                    mDropper.Draw(sb, Assets.pDropper, tDropperPosition, 0.0f);
                    break;
            }

            base.Draw(sb);
        }

        private void DrawList(SpriteBatch sb, List<GameObject> list)
        {
            int count = list.Count;
            for (int i = 0; i < count; i++)
                list[i].Draw(sb);
        }

        /// <summary>
        /// An id of 0 picks the first explosion sound; any other value picks the second.
        /// </summary>
        private void PlayExplosion()
        {
            int id = MHelp.GenerateRandomNumber(2);
            SoundEffect sfx = (id == 0) ? Assets.sfxExplosion1 : Assets.sfxExplosion2;
            AudioHandler.PlaySFX(sfx);
        }

        /// <summary>
        /// Three fading stages run off mTimer. While tAlpha1 is above zero it follows sin(mTimer),
        /// so from 3 s it rises to 1 near 1.57 s and then fades. Once it falls to 0.1, with about
        /// 0.1 s left, it is zeroed and the timer restarts at 3 for tAlpha2, which fades the same
        /// way. Then tAlpha3 follows sin from 1.5, starting near 1 and fading to 0 as the timer
        /// expires.
        /// </summary>
        private void Intro1(float deltaTime)
        {
            mTimer -= deltaTime;

            mPlayer.Update(deltaTime);

            if (tAlpha1 > 0.0f)
            {
                mHelp.Update(deltaTime);

                tAlpha1 = (float)Math.Sin(mTimer);

                if (tAlpha1 <= 0.1f)
                {
                    tAlpha1 = 0.0f;
                    mTimer = 3.0f;
                }
            }
            else if (tAlpha2 > 0.0f)
            {
                tAlpha2 = (float)Math.Sin(mTimer);

                if (tAlpha2 <= 0.1f)
                {
                    tAlpha2 = 0.0f;
                    mTimer = 1.5f;
                }
            }
            else
                tAlpha3 = (float)Math.Sin(mTimer);

            // When the last stage's countdown ends, Intro2's starting state is set up: timer 2.9,
            // tAlpha1 0.1 so its first stage runs, tAlpha2 0, and a 30×30 two-frame help
            // animation.
            if (mTimer <= 0.0f)
            {
                mTimer = 2.9f;
                tAlpha1 = 0.1f;
                tAlpha2 = 0.0f;
                mHelp = new Animation(new Rectangle(0, 0, 30, 30), 0.2f, 2);

                mPhase = Phases.Game;
            }
        }

        /// <summary>
        /// Two stages under the same scheme, starting from Intro1's timer 2.9 and tAlpha1 0.1 (sin
        /// 2.9 is about 0.24). The shoot prompt fades with tAlpha1, then tAlpha2 follows
        /// sin(mTimer) from 3 s.
        /// </summary>
        private void Intro2(float deltaTime)
        {
            mTimer -= deltaTime;

            mPlayer.Update(deltaTime);

            if (tAlpha1 > 0.0f)
            {
                mHelp.Update(deltaTime);

                tAlpha1 = (float)Math.Sin(mTimer);

                if (tAlpha1 <= 0.1f)
                {
                    tAlpha1 = 0.0f;
                    mTimer = 3.0f;
                }
            }
            else
            {
                tAlpha2 = (float)Math.Sin(mTimer);

                if (tAlpha2 <= 0.1f)
                {
                    tAlpha2 = 0.0f;
                    // Zeroing the timer ends the tutorial in this same call.
                    mTimer = 0.0f;
                }
            }

            if (mTimer <= 0.0f)
            {
                mTimer = 0.0f;

                mPhase = Phases.Game;
            }
        }

        /// <summary>
        /// Each group's colour is multiplied by its own alpha, so the stages that are not active
        /// stay at or near zero. mHelp draws before SetAlpha, so it shows the alpha from the
        /// previous frame.
        /// </summary>
        private void Intro1Draw(SpriteBatch sb)
        {
            sb.DrawString(Assets.font_semi, "Navigate ", new Vector2(290, 190), Color.White * tAlpha1);
            mHelp.Draw(sb, Assets.btnHelp2, new Vector2(460, 210), 0.0f);
            mHelp.SetAlpha(tAlpha1);

            sb.DrawString(Assets.font_semi, "Avoid", new Vector2(300, 170), Color.White * tAlpha2);
            sb.Draw(Assets.eBird, new Vector2(410, 166), new Rectangle(0, 0, 34, 36), Color.White * tAlpha2);

            sb.DrawString(Assets.font_semi, "Collect", new Vector2(290, 216), Color.White * tAlpha2);
            sb.Draw(Assets.cItem[0], new Vector2(410, 206), Color.White * tAlpha2);
            sb.Draw(Assets.cItem[1], new Vector2(460, 216), Color.White * tAlpha2);
            sb.Draw(Assets.cItem[2], new Vector2(500, 216), Color.White * tAlpha2);
            sb.Draw(Assets.cItem[3], new Vector2(540, 216), Color.White * tAlpha2);

            sb.DrawString(Assets.font_big, "Survive!", new Vector2(290, 176), Color.White * tAlpha3);
        }

        private void Intro2Draw(SpriteBatch sb)
        {
            sb.DrawString(Assets.font_semi, "Shoot ", new Vector2(320, 190), Color.White * tAlpha1);
            mHelp.Draw(sb, Assets.btnHelpZ, new Vector2(420, 206), 0.0f);
            mHelp.SetAlpha(tAlpha1);

            sb.DrawString(Assets.font_semi, "Enemies shoot too!", new Vector2(290, 186), Color.White * tAlpha2);
        }
    }
}
