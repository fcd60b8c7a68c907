/*
 * Drives InGame frame by frame through the private mStage, which it reads by reflection.
 * PlayLaunch waits for the launch's Game phase and clicks Down and Up in turn the given number of
 * times. It then plays frames until the stage is no longer StateLaunch. Power comes out at 4 per
 * counted press, so 10 presses give 40 and 1 gives 4.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GalreZo.Tests
{
    /// <summary>
    /// A run through InGame as Game1 drives it: launch, fly, drop, and the pause over them.
    /// </summary>
    public class RunTests : GameTest
    {
        private static InGame StartRun()
        {
            var run = new InGame();
            run.Initialize();
            return run;
        }

        private static States Stage(InGame run)
        {
            return Field<States>(run, "mStage");
        }

        private static void PlayLaunch(InGame run, int presses)
        {
            while (Stage(run).mPhase != States.Phases.Game)
                Frame(run);
            // Starts on Down, so each click is the key the launch expects next.
            Keys[] keys = { Keys.Down, Keys.Up };
            for (int i = 0; i < presses; i++)
                Click(run, keys[i % 2]);
            while (Stage(run) is StateLaunch)
                Frame(run);
        }

        [Fact]
        public void LaunchCountsAlternatePressesIntoPowerAndScrollsIntoTheFlight()
        {
            InGame run = StartRun();
            while (Stage(run).mPhase != States.Phases.Game)
                Frame(run);
            // A repeated key counts once: only the key expected next adds power.
            Click(run, Keys.Down, Keys.Down);
            for (int i = 1; i < 30; i++)
                Click(run, i % 2 == 0 ? Keys.Down : Keys.Up);
            while (Stage(run) is StateLaunch)
                Frame(run);

            Assert.IsType<StateFly>(Stage(run));
            Assert.Equal(30, Config.mModifier);
            Assert.Equal(24 * 4 + 6, Config.mPower);
        }

        [Fact]
        public void ARunWithNothingPressedEndsOnTheScore()
        {
            // Set to -1 so the last assertion shows the drop wrote a landing value.
            Config.mLanding = -1;
            InGame run = StartRun();
            // Runs at most 7200 frames, stopping once swapScreen is set.
            for (int frame = 0; frame < 60 * 120 && run.swapScreen == Screen.SwitchTo.None; frame++)
                Frame(run);

            Assert.Equal(Screen.SwitchTo.ToEnd, run.swapScreen);
            Assert.IsType<StateDrop>(Stage(run));
            // With nothing pressed, the run ends with no power and level 0.
            Assert.Equal(0, Config.mPower);
            Assert.Equal(0, Config.mLevel);
            Assert.NotEqual(-1, Config.mLanding);
        }

        [Fact]
        public void EscapePausesAFrozenStageAndResumeGoesOn()
        {
            InGame run = StartRun();
            PlayLaunch(run, 0);
            Click(run, Keys.Escape);
            Assert.True(Field<bool>(run, "mPaused"));

            float timer = Field<float>(Stage(run), "mTimer");
            Idle(run, 1);
            // The stage's mTimer does not move while the game is paused.
            Assert.Equal(timer, Field<float>(Stage(run), "mTimer"));

            Click(run, Keys.Enter);
            Assert.False(Field<bool>(run, "mPaused"));
        }

        [Fact]
        public void PauseButtonsLeadToTheMenuARetryOrQuit()
        {
            InGame run = StartRun();
            Idle(run, 1);
            // The first Escape pauses, and the next two lead out to the menu.
            Click(run, Keys.Escape, Keys.Escape, Keys.Escape);
            Assert.Equal(Screen.SwitchTo.ToMenu, run.swapScreen);

            // Reinitializing starts a fresh run on the same screen.
            run.DeInitialize();
            run.Initialize();
            Idle(run, 1);
            // Two Downs select the exit to Windows.
            Click(run, Keys.Escape, Keys.Down, Keys.Down, Keys.Enter);
            Assert.True(Config.mExit);
        }

        [Fact]
        public void ARetryStartsTheLaunchWithNoPower()
        {
            InGame run = StartRun();
            PlayLaunch(run, 10);
            Assert.Equal(40, Config.mPower);

            // One Down selects Retry.
            Click(run, Keys.Escape, Keys.Down, Keys.Enter);
            Assert.Equal(Screen.SwitchTo.ToGame, run.swapScreen);
            // Game1 swaps once the transition has played.
            Idle(run, 1);
            run.DeInitialize();
            run.Initialize();
            // The run starts over at launch.
            Assert.IsType<StateLaunch>(Stage(run));

            PlayLaunch(run, 1);
            // One press now gives 4, so the earlier 40 was not carried into the retry.
            Assert.Equal(4, Config.mPower);
        }
    }
}
