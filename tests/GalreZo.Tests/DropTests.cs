/*
 * Drives StateDrop on its own, holding Left or Right each frame to steer the parachute toward a
 * target x. It then checks the landing bonus stored in Config.mLanding against Bonus.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GalreZo.Tests
{
    public class DropTests : GameTest
    {
        /// <summary>Lands steering toward x, as InGame runs the stage; returns the landing x.</summary>
        private static float Land(float target)
        {
            // A fixed seed makes every landing repeatable.
            MHelp.random = new Random(3);
            var drop = new StateDrop();
            drop.Initialize();
            // Stops at the first frame in which mGo changes, or after 1800 frames.
            for (int frame = 0; frame < 60 * 30 && drop.mGo == States.GoState.None; frame++)
            {
                Press(Field<Vector2>(drop, "mPosition").X > target ? Keys.Left : Keys.Right);
                if (drop.TransitionActive())
                    drop.transition.Update(Dt);
                else
                    drop.Update(Dt);
            }
            Assert.Equal(States.GoState.ToScore, drop.mGo);
            return Field<Vector2>(drop, "mPosition").X;
        }

        private static float Bonus(float x)
        {
            // Example: x 400 gives 5000, and x 465 gives 5000 * (1 - 65 / 130) = 2500. Anything
            // below 270, or from 530 on, gives 0.
            return x < 250 || x > 536 ? 0 : (float)Math.Round(5000 * Math.Max(0, 1 - Math.Abs(400 - x) / 130), 0);
        }

        [Fact]
        public void TheParachuteIsSteeredAgainstTheWindAndTheLandingScored()
        {
            float left = Land(0);
            Assert.Equal(Bonus(left), Config.mLanding);
            float right = Land(800);
            Assert.Equal(Bonus(right), Config.mLanding);
            Assert.True(right > left);
            float edge = Land(260);
            // The landing falls where Bonus is zero.
            Assert.InRange(edge, 250, 269);
            Assert.Equal(0, Config.mLanding);
        }
    }
}
