/*
 * Base class for game screens. A screen asks for a change by setting swapScreen, and Game1 acts on
 * it once the screen's transition has ended.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class Screen
    {
        /// <summary>
        /// ToMenu, ToGame and ToEnd equal indices into Game1's screen list; None is -1, meaning no
        /// change.
        /// </summary>
        public enum SwitchTo { None = -1, ToMenu = 0, ToGame, ToEnd };
        public SwitchTo swapScreen;
        public Transition transition;
        public Screen()
        {

        }

        public virtual void Initialize()
        {
            swapScreen = SwitchTo.None;
            // A fresh Transition is created on every entry; it starts active, so the screen
            // appears from black.
            transition = new Transition();
        }
        public virtual void DeInitialize() { swapScreen = SwitchTo.None; }
        public virtual void Update(float deltaTime) { }

        public virtual void UpdateTransition(float deltaTime)
        {
            transition.Update(deltaTime);
        }
        public virtual void Draw(SpriteBatch sb)
        {
            // The transition is drawn only while it is active.
            if (transition.active) { transition.Draw(sb); }
        }
    }
}
