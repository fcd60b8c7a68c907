using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalreZo.Tests
{
    /// <summary>
    /// Each test runs in a working folder of its own, muted, with a seeded random, and with the
    /// keys it names fed to InputHandler one frame at a time.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        internal const float Dt = 1 / 60f;
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private readonly string mOldFolder = Directory.GetCurrentDirectory();
        private readonly string mFolder = Directory.CreateTempSubdirectory("galrezo").FullName;

        protected GameTest()
        {
            Directory.SetCurrentDirectory(mFolder);
            MHelp.random = new Random(7);
            Config.mMuted = true;
            Config.mShowTutorials = true;
            Config.mVolume = 0.4f;
            Config.mExit = false;
            Config.mFocus = true;
            Press();
            Press();
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(mOldFolder);
            Directory.Delete(mFolder, true);
        }

        /// <summary>The keys held in this frame, as InputHandler.Update would read them.</summary>
        internal static void Press(params Keys[] keys)
        {
            Type input = typeof(InputHandler);
            input.GetField("keyboard_previous", Hidden).SetValue(null, input.GetField("keyboard_current", Hidden).GetValue(null));
            input.GetField("keyboard_current", Hidden).SetValue(null, new KeyboardState(keys));
        }

        /// <summary>One frame of Game1.Update: while the screen's transition plays, only it runs.</summary>
        internal static void Frame(Screen screen, params Keys[] keys)
        {
            Press(keys);
            if (screen.transition.active)
                screen.UpdateTransition(Dt);
            else
                screen.Update(Dt);
        }

        /// <summary>Presses and releases each key in turn.</summary>
        internal static void Click(Screen screen, params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                Frame(screen, key);
                Frame(screen);
            }
        }

        internal static void Idle(Screen screen, float seconds)
        {
            for (float t = 0; t < seconds; t += Dt)
                Frame(screen);
        }

        internal static T Field<T>(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            FieldInfo field = null;
            for (; field == null; type = type.BaseType)
                field = type.GetField(name, Hidden);
            return (T)field.GetValue(owner is Type ? null : owner);
        }
    }
}
