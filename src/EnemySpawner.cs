/*
 * Spawns enemies on per-level countdown timers and owns the list of enemy bullets. Update is
 * called each frame with the current level and the player position. It counts the timers down by
 * the frame time, and when one reaches zero it re-arms it with a random delay and adds one enemy
 * or a group to the list given to the constructor. Every enemy gets mBullets by reference, and
 * EnemySpace4 keeps it as its own bullet list, so its shots land here. UpdateBullets then moves,
 * tests and prunes those bullets, and Draw renders them. Reset sets each level's starting timer
 * values; without it, timers carry over from the previous level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class EnemySpawner
    {
        /// <summary>
        /// The constructor replaces this with the caller's list, so enemies added here appear in
        /// that list. The spawner only adds to it and never updates or removes enemies.
        /// </summary>
        List<GameObject> mList = new List<GameObject>();
        public List<Bullet> mBullets = new List<Bullet>();
        /// <summary>
        /// Seconds left until each timer's next spawn. Which enemy kind a timer controls depends on
        /// the level.
        /// </summary>
        float tEnemySpawn1;
        float tEnemySpawn2;
        float tEnemySpawn3;

        public EnemySpawner(ref List<GameObject> list)
        {
            // A new spawner starts with the level 0 delays: the first single enemy after 1 second,
            // the first line of three after 2 and the first arrowhead after 3.
            Reset(0);
            mList = list;
        }
        /// <summary>
        /// Sets the first delay of each timer for the given level. A level outside 0 to 3 matches
        /// no case and leaves the timers as they were. In levels 2 and 3 the third timer starts at
        /// 0, so its enemy appears on the first Update.
        /// </summary>
        public void Reset(int level)
        {
            switch(level)
            {
                case 0:
                    tEnemySpawn1 = 1;
                    tEnemySpawn2 = 2;
                    tEnemySpawn3 = 3;
                    break;
                case 1:
                    tEnemySpawn1 = 1;
                    tEnemySpawn2 = 2;
                    tEnemySpawn3 = 3;
                    break;
                case 2:
                    tEnemySpawn1 = 1;
                    tEnemySpawn2 = 2;
                    tEnemySpawn3 = 0;
                    break;
                case 3:
                    tEnemySpawn1 = 1;
                    tEnemySpawn2 = 2;
                    tEnemySpawn3 = 0;
                    break;
            }
        }
        public void Draw(SpriteBatch sb)
        {
            for (int i = mBullets.Count, a = 0; a < i; a++)
            {
                mBullets[a].Draw(sb);
            }
        }
        /// <summary>
        /// Each level has its own timer set, and a level outside 0 to 3 spawns nothing. An expired
        /// timer is reset to a fresh delay and the overshoot is not carried over, so a long frame
        /// spawns at most one batch per timer.
        /// </summary>
        public void Update(float deltaTime, int level, Vector2 pPosition)
        {
            #region LEVEL 0
            switch(level)
            {
                case 0:
                    #region Spawn Timer
                    tEnemySpawn1 -= deltaTime;
                    if (tEnemySpawn1 <= 0)
                    {
                        // Each timer is re-armed with a random delay. Here that is
                        // GenerateRandomNumber(2) + 1 seconds, so 1 or 2.
                        tEnemySpawn1 = (MHelp.GenerateRandomNumber(2) + 1);

                        #region Space Enemy 1
                        // Kind 1 starts 20 pixels above the top edge at an X of 100 plus
                        // GenerateRandomNumber(600). It is aimed at the player's position at the
                        // moment of spawning, and the spawner does not change that direction
                        // later.
                        Vector2 mSpawnPosition = new Vector2(MHelp.GenerateRandomNumber(600) + 100, -20);
                        Vector2 mSpawnDirection = Vector2.Normalize(pPosition - mSpawnPosition);
                        int mSpawnSpeed = MHelp.GenerateRandomNumber(70) + 80;
                        mList.Add(new Enemy(mSpawnPosition, mSpawnDirection, mSpawnSpeed, ref mBullets));
                        #endregion
                    }
                    tEnemySpawn2 -= deltaTime;
                    if (tEnemySpawn2 <= 0)
                    {
                        int sSide = MHelp.GenerateRandomNumber(2);
                        tEnemySpawn2 = (MHelp.GenerateRandomNumber(4) + 2);

                        #region Space Enemy 2
                        // 700 * sSide puts the group at X 0 when sSide is 0 and at X 700 when it
                        // is 1. Y is GenerateRandomNumber(100) - 70, which places it near the top
                        // edge.
                        Vector2 mSpawnPosition = new Vector2(700 * sSide, MHelp.GenerateRandomNumber(100) - 70);
                        // The aim point is 20 pixels below the player.
                        Vector2 mSpawnDirection = Vector2.Normalize((pPosition + new Vector2(0, 20)) - mSpawnPosition);
                        int mSpawnSpeed = MHelp.GenerateRandomNumber(70) + 80;
                        // (-d.Y, d.X) is the direction turned 90 degrees, so the three enemies
                        // stand in a line across their path, 40 pixels apart, and travel side by
                        // side. For example, with direction (0, 1) the offset is (-1, 0), and they
                        // start at X + 40, X and X - 40.
                        mList.Add(new Enemy(mSpawnPosition - new Vector2(-mSpawnDirection.Y, mSpawnDirection.X) * 40, mSpawnDirection, mSpawnSpeed, ref mBullets));
                        mList.Add(new Enemy(mSpawnPosition, mSpawnDirection, mSpawnSpeed, ref mBullets));
                        mList.Add(new Enemy(mSpawnPosition + new Vector2(-mSpawnDirection.Y, mSpawnDirection.X) * 40, mSpawnDirection, mSpawnSpeed, ref mBullets));
                        #endregion
                    }
                    tEnemySpawn3 -= deltaTime;
                    if (tEnemySpawn3 <= 0)
                    {
                        tEnemySpawn3 = (MHelp.GenerateRandomNumber(5) + 3);

                        #region Space Enemy 3
                        Vector2 mSpawnPosition = new Vector2(MHelp.GenerateRandomNumber(600) + 100, -20);
                        Vector2 mSpawnDirection = Vector2.Normalize((pPosition + new Vector2(0, 20)) - mSpawnPosition);
                        int mSpawnSpeed = MHelp.GenerateRandomNumber(30) + 40;
                        mList.Add(new Enemy(mSpawnPosition - new Vector2(-mSpawnDirection.Y, mSpawnDirection.X) * 20, mSpawnDirection, mSpawnSpeed, ref mBullets));
                        // The middle enemy is pushed 20 pixels ahead along the direction and the
                        // outer two sit 20 pixels to each side, forming an arrowhead pointing at
                        // the player. This group is slower, at 40 plus GenerateRandomNumber(30).
                        mList.Add(new Enemy(mSpawnPosition + mSpawnDirection * 20, mSpawnDirection, mSpawnSpeed, ref mBullets));
                        mList.Add(new Enemy(mSpawnPosition + new Vector2(-mSpawnDirection.Y, mSpawnDirection.X) * 20, mSpawnDirection, mSpawnSpeed, ref mBullets));
                        #endregion
                    }
                    #endregion
                    break;

                #endregion

                #region LEVEL 1
                case 1:
                    #region Spawn Timer
                    tEnemySpawn1 -= deltaTime;
                    if (tEnemySpawn1 <= 0)
                    {
                        tEnemySpawn1 = (MHelp.GenerateRandomNumber(2) + 1);

                        #region Space Enemy 1
                        Vector2 mSpawnPosition = new Vector2(MHelp.GenerateRandomNumber(600) + 100, -20);
                        Vector2 mSpawnDirection = Vector2.Normalize(pPosition - mSpawnPosition);
                        int mSpawnSpeed = MHelp.GenerateRandomNumber(70) + 40;
                        mList.Add(new EnemySpace1(mSpawnPosition, mSpawnDirection, mSpawnSpeed, ref mBullets));
                        #endregion
                    }
                    tEnemySpawn2 -= deltaTime;
                    if (tEnemySpawn2 <= 0)
                    {
                        // Later levels lengthen the gap for kind 2, with 5 to 7 seconds here and 7
                        // to 9 in level 2.
                        tEnemySpawn2 = (MHelp.GenerateRandomNumber(3) + 5);

                        #region Space Enemy 2
                        // From level 1 on, the enemies on timers 2 and 3 are built from a speed
                        // alone. Their start position and path come from their own constructors,
                        // not from this spawner.
                        int mSpawnSpeed = MHelp.GenerateRandomNumber(70) + 80;
                        mList.Add(new EnemySpace2(mSpawnSpeed, ref mBullets));
                        #endregion
                    }
                    #endregion
                    break;

                #endregion

                #region LEVEL 2
                case 2:
                    #region Spawn Timer
                    tEnemySpawn1 -= deltaTime;
                    if (tEnemySpawn1 <= 0)
                    {
                        // The delay here is GenerateRandomNumber(2) + 3, against + 1 in levels 0
                        // and 1 and + 2 in level 3, so kind 1 comes least often in level 2.
                        tEnemySpawn1 = (MHelp.GenerateRandomNumber(2) + 3);

                        #region Space Enemy 1
                        Vector2 mSpawnPosition = new Vector2(MHelp.GenerateRandomNumber(600) + 100, -20);
                        Vector2 mSpawnDirection = Vector2.Normalize(pPosition - mSpawnPosition);
                        int mSpawnSpeed = MHelp.GenerateRandomNumber(70) + 40;
                        mList.Add(new EnemySpace1(mSpawnPosition, mSpawnDirection, mSpawnSpeed, ref mBullets));
                        #endregion
                    }
                    tEnemySpawn2 -= deltaTime;
                    if (tEnemySpawn2 <= 0)
                    {
                        tEnemySpawn2 = (MHelp.GenerateRandomNumber(3) + 7);

                        #region Space Enemy 2
                        int mSpawnSpeed = MHelp.GenerateRandomNumber(70) + 80;
                        mList.Add(new EnemySpace2(mSpawnSpeed, ref mBullets));
                        #endregion
                    }
                    tEnemySpawn3 -= deltaTime;
                    if (tEnemySpawn3 <= 0)
                    {
                        // Kind 3 appears on the first Update of level 2 because Reset set this
                        // timer to 0. After that it comes every 5 plus GenerateRandomNumber(5)
                        // seconds.
                        tEnemySpawn3 = (MHelp.GenerateRandomNumber(5) + 5);
                        #region Space Enemy 3
                        int mSpawnSpeed = MHelp.GenerateRandomNumber(70) + 50;
                        mList.Add(new EnemySpace3(mSpawnSpeed, ref mBullets));
                        #endregion
                    }
                    #endregion
                    break;

                #endregion

                #region LEVEL 3
                case 3:
                    #region Spawn Timer
                    tEnemySpawn1 -= deltaTime;
                    if (tEnemySpawn1 <= 0)
                    {
                        tEnemySpawn1 = (MHelp.GenerateRandomNumber(2) + 2);

                        #region Space Enemy 1
                        Vector2 mSpawnPosition = new Vector2(MHelp.GenerateRandomNumber(600) + 100, -20);
                        Vector2 mSpawnDirection = Vector2.Normalize(pPosition - mSpawnPosition);
                        int mSpawnSpeed = MHelp.GenerateRandomNumber(70) + 40;
                        mList.Add(new EnemySpace1(mSpawnPosition, mSpawnDirection, mSpawnSpeed, ref mBullets));
                        #endregion
                    }
                    tEnemySpawn2 -= deltaTime;
                    if (tEnemySpawn2 <= 0)
                    {
                        // In level 3 the second timer drives EnemySpace3 instead, and EnemySpace2
                        // no longer appears.
                        tEnemySpawn2 = (MHelp.GenerateRandomNumber(4) + 4);

                        #region Space Enemy 3
                        int mSpawnSpeed = MHelp.GenerateRandomNumber(70) + 50;
                        mList.Add(new EnemySpace3(mSpawnSpeed, ref mBullets));
                        #endregion
                    }
                    tEnemySpawn3 -= deltaTime;
                    if (tEnemySpawn3 <= 0)
                    {
                        // EnemySpace4 is the rarest spawn, 10 plus GenerateRandomNumber(4) seconds
                        // apart. The first one appears as soon as Update runs after Reset(3) has
                        // set this timer to 0.
                        tEnemySpawn3 = (MHelp.GenerateRandomNumber(4) + 10);

                        #region Space Enemy 4
                        mList.Add(new EnemySpace4(ref mBullets));
                        #endregion
                    }
                    #endregion
                    break;

                #endregion
            }
        }
        /// <summary>
        /// Advances every enemy bullet, applies hits on the player and removes dead bullets in one
        /// pass. i holds the count and a the index; after RemoveAt both drop by one, so the bullet
        /// that slid into slot a is handled next and the loop stops at the new end. A hitting
        /// bullet takes its tDmgBullet off player.mHP, puts three particles at the player and plays
        /// the hit sound. It is marked with SetDead before the Dead check below, so it can be
        /// removed in the same frame.
        /// </summary>
        public void UpdateBullets(float deltaTime, ref Player player)
        {
            for (int i = mBullets.Count, a = 0; a < i; a++)
            {
                mBullets[a].Update(deltaTime);
                if (mBullets[a].Collide(player.hitbox))
                {
                    player.mHP -= mBullets[a].tDmgBullet;
                    player.mEmitter.SpawnMuch(3, player.mPosition);
                    mBullets[a].SetDead();
                    AudioHandler.PlaySFX(Assets.sfxHit);
                }
                if (mBullets[a].Dead())
                {
                    mBullets.RemoveAt(a);
                    a--;
                    i--;
                    continue;
                }
            }
        }
    }
}
