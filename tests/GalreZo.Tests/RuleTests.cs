/*
 * Checks single game rules without a full stage: enemy bullets against the player through
 * EnemySpawner, and how a Bullet moves with and without turning. It also checks when an Explosion
 * counts as done, and how HighScoreHandler keeps, saves and reloads its ten best entries.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Xunit;

namespace GalreZo.Tests
{
    public class RuleTests : GameTest
    {
        [Fact]
        public void EnemyBulletsCostThePlayerPowerOrLeaveTheScreen()
        {
            Config.mPower = 50;
            var player = new Player(null, new Vector2(400, 300));
            var enemies = new List<GameObject>();
            var spawner = new EnemySpawner(ref enemies);
            // All three bullets head 270, down the screen, at 200 pixels a second.
            spawner.mBullets.Add(new Bullet(1, new Vector2(400, 290), 270, 0, 5, 200));
            spawner.mBullets.Add(new Bullet(2, new Vector2(200, 530), 270, 0, 5, 200));
            spawner.mBullets.Add(new Bullet(3, new Vector2(200, 100), 270, 0, 5, 200));

            // In 0.1 s each bullet moves 20 pixels. The first meets the player 10 pixels below it,
            // the second goes from y 530 to 550, past the 540 bound, and the third ends at (200,
            // 120).
            spawner.UpdateBullets(0.1f, ref player);

            // The hit costs the bullet's 5 damage: 50 - 5 = 45.
            Assert.Equal(45, player.mHP);
            Assert.Single(spawner.mBullets);
            Assert.Equal(new Vector2(200, 120), spawner.mBullets[0].mPosition);
        }

        [Fact]
        public void OnlyATurningBulletChangesItsHeading()
        {
            var straight = new Bullet(4, new Vector2(400, 100), 270, 0, 5, 170);
            // Turns at 0.5 radians a second.
            var turning = new Bullet(4, new Vector2(400, 100), 270, 0.5f, 5, 170);
            for (int i = 0; i < 30; i++)
            {
                straight.Update(Dt);
                turning.Update(Dt);
            }

            Assert.Equal(400, straight.mPosition.X, 3);
            // The turning bullet drifts sideways, while the straight one keeps x 400.
            Assert.NotEqual(400, turning.mPosition.X, 0);
            // The hitbox stays centred on the bullet: its X is the position's X minus half the
            // 10-pixel width.
            Assert.Equal(straight.mPosition.X - straight.hitbox.Width / 2, straight.hitbox.X, 1);
        }

        [Fact]
        public void AnExplosionIsDoneOnlyAfterItsDelayAndOneCycle()
        {
            var explosion = new Explosion(new Vector2(300, 200), 0.2f, 20);
            // The position may differ from the point given, but by no more than 20.
            Assert.True(Vector2.Distance(explosion.mPosition, new Vector2(300, 200)) <= 20);

            // 0.25 s covers the 0.2 delay.
            explosion.Update(0.25f);
            for (int frame = 0; frame < 5; frame++)
            {
                explosion.Update(0.1f);
                // Five more 0.1 s steps are not a full cycle; the sixth completes it.
                Assert.False(explosion.AnimationDone());
            }
            explosion.Update(0.1f);
            Assert.True(explosion.AnimationDone());
        }

        [Fact]
        public void TheHighScoreListKeepsTheTenBestAndSurvivesSaveAndLoad()
        {
            var scores = Field<List<HighScoreHandler.Entry>>(typeof(HighScoreHandler), "mScores");
            scores.Clear();
            for (int i = 1; i <= 10; i++)
                Assert.True(HighScoreHandler.CheckScore(i * 100, "N" + i));
            HighScoreHandler.Save();

            // With the list full and 100 last, an equal score does not get in.
            Assert.False(HighScoreHandler.CheckScore(100, "LOW"));
            Assert.Equal(10, scores.Count);
            Assert.Equal(100, scores[9].Score);

            // 550 goes between 600 and 500 at index 5 and pushes out 100, leaving 200 last.
            Assert.True(HighScoreHandler.CheckScore(550, "MID"));
            Assert.Equal(10, scores.Count);
            Assert.Equal("MID", scores[5].Name);
            Assert.Equal(200, scores[9].Score);

            HighScoreHandler.Load();
            // Read again in case Load put a new list in the field.
            scores = Field<List<HighScoreHandler.Entry>>(typeof(HighScoreHandler), "mScores");
            Assert.Equal(1000, scores[0].Score);
            Assert.Equal(100, scores[9].Score);
            // Load brings back the saved list, so MID is gone and N1 with 100 is last again.
            Assert.Equal("N1", scores[9].Name);
        }
    }
}
