/*
 * Fills Config with one fixed run and checks what GameEnd.Initialize makes of it. That is the
 * total in mTotalScore, and whether the total enters the high score list held in
 * HighScoreHandler's static mScores.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GalreZo.Tests
{
    public class EndTests : GameTest
    {
        public EndTests()
        {
            // The list is static, so it is emptied before every test.
            Field<List<HighScoreHandler.Entry>>(typeof(HighScoreHandler), "mScores").Clear();
            Config.mModifier = 50;
            Config.mPower = 100;
            Config.mItems = 3;
            Config.mLevel = 1;
            Config.mScore = 500;
            Config.mLanding = 1000;
        }

        // 1.5 * (100 * 50 + 500 + 3 * 200 * 1.5 + 1000)
        private const int Total = 11100;

        [Fact]
        public void TheEndScreenTotalsTheRunAndItsButtonsWork()
        {
            // Ten entries of 20000 fill the list with scores above the total, so this run is not a
            // new high score.
            for (int i = 0; i < 10; i++)
                HighScoreHandler.CheckScore(20000, "TOP");
            var end = new GameEnd();
            end.Initialize();
            Assert.Equal(Total, Field<int>(end, "mTotalScore"));
            Assert.False(Field<bool>(end, "mNew"));

            Idle(end, 1);
            Click(end, Keys.Enter);
            // Without a new high score, Enter leads to a new run.
            Assert.Equal(Screen.SwitchTo.ToGame, end.swapScreen);
        }

        [Fact]
        public void ANewHighScoreIsKeptUnderTheTypedName()
        {
            var end = new GameEnd();
            end.Initialize();
            Assert.True(Field<bool>(end, "mNew"));
            // A qualifying total is written to the file at once, under a placeholder name.
            Assert.Contains("<Name>+++</Name>", File.ReadAllText("highscore.xml"));

            Idle(end, 1);
            // Back erases B, and once three letters are typed E is not taken, so the name reads
            // ACD.
            Click(end, Keys.A, Keys.B, Keys.Back, Keys.C, Keys.D, Keys.E, Keys.Enter);
            string file = File.ReadAllText("highscore.xml");
            Assert.Contains("<Name>ACD</Name>", file);
            Assert.Contains("<Score>" + Total + "</Score>", file);
        }
    }
}
