/*
 * Plays StateFly from its Game phase with 40 power. Collected items upgrade the ship, held fire
 * destroys an enemy, and with no input the flight ends once power runs out. The private lists are
 * read by reflection and changed in place, so items and enemies added here take part in the
 * stage's next Update.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GalreZo.Tests
{
    public class FlyTests : GameTest
    {
        [Fact]
        public void ItemsUpgradeTheShipThatShootsEnemiesUntilPowerRunsOut()
        {
            Config.mPower = 40;
            Config.mShowTutorials = false;
            var fly = new StateFly();
            fly.Initialize();
            // Skips whatever phases come before Game.
            fly.mPhase = States.Phases.Game;
            Player player = Field<Player>(fly, "mPlayer");
            var items = Field<List<GameObject>>(fly, "mItems");
            var enemies = Field<List<GameObject>>(fly, "mEnemies");
            var texts = Field<List<GameObject>>(fly, "mTexts");

            for (int i = 0; i < 8; i++)
                items.Add(new Item(0, player.mPosition, Vector2.Zero, 0));
            // All eight items lie on the ship, so one Update picks them all up, adding eight texts
            // and starting the upgrade.
            fly.Update(Dt);
            Assert.Equal(8, texts.Count);
            Assert.True(Field<bool>(fly, "tTransition"));

            while (Field<bool>(fly, "tTransition"))
                fly.Update(Dt);
            // Once the upgrade transition ends, tLevel is 1.
            Assert.Equal(1, Field<int>(fly, "tLevel"));

            // An enemy of 8 HP straight above the ship: each shot takes 2 until it is destroyed.
            List<Bullet> shots = player.mBullets;
            // The enemy is given the player's bullet list by ref.
            var target = new EnemySpace1(player.mPosition - new Vector2(0, 150), Vector2.Zero, 0, ref shots);
            enemies.Add(target);
            float hp = target.mHP;
            int frames = 0;
            // Fires for at most 120 frames with Z held.
            while (enemies.Contains(target) && frames++ < 120)
            {
                Press(Keys.Z);
                fly.Update(Dt);
                Assert.True(target.mHP <= hp);
                hp = target.mHP;
                // Dead must turn true exactly when HP reaches zero or below.
                Assert.True(target.Dead() == hp <= 0);
            }
            Assert.DoesNotContain(target, enemies);
            Assert.True(Field<List<GameObject>>(fly, "mExplosions").Count(e => e is Explosion) >= 2);

            Press();
            // Press() with no keys releases Z. The loop runs at most 3600 frames.
            for (int frame = 0; frame < 60 * 60 && fly.mGo == States.GoState.None; frame++)
                fly.Update(Dt);
            Assert.Equal(States.GoState.ToDrop, fly.mGo);
            Assert.True(fly.TransitionActive());
            Assert.Equal(1, Config.mLevel);
            // Expects at least 8 * 100 + 40 = 840 points.
            Assert.True(Config.mScore >= 8 * 100 + 40);
        }
    }
}
