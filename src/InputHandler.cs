using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    /// <summary>
    /// Edge-triggered input works by comparing this frame's state with the last one. Call Update
    /// exactly once per frame, or clicks are missed or doubled.
    /// </summary>
    public static class InputHandler
    {
        //Catch information between frame changes
        private static KeyboardState keyboard_current, keyboard_previous;
        private static MouseState mouse_current, mouse_previous;

        //Class requirements for later methods
        public static void Initialize()
        {
            // Seeding the current state keeps the first Update from reporting held keys as new
            // clicks.
            keyboard_current = Keyboard.GetState();
            mouse_current = Mouse.GetState();
        }

        //Process frames information
        public static void Update()
        {
            keyboard_previous = keyboard_current;
            keyboard_current = Keyboard.GetState();
            mouse_previous = mouse_current;
            mouse_current = Mouse.GetState();
        }

        /// Keyboard Methods ***********************************************
        /// ****************************************************************

        //Returns true if a key has just been pressed
        public static bool KeyClicked(Keys key)
        {
            return (keyboard_current.IsKeyDown(key)
                && keyboard_previous.IsKeyUp(key));
        }

        //Returns true if a key has been held down
        public static bool KeyHold(Keys key)
        {
            return (keyboard_current.IsKeyDown(key)
                && keyboard_previous.IsKeyDown(key));
        }

        //Returns true if the key is currently held down
        public static bool KeyDown(Keys key)
        {
            return (keyboard_current.IsKeyDown(key));
        }

        //Change in index value corispond (Clamped between 0 and maxvalue)
        public static void KeyboardVerticalNavigation(ref int index, int maxValue)
        {
            if (InputHandler.KeyClicked(Keys.Up))
                index -= 1;
            if (InputHandler.KeyClicked(Keys.Down))
                index += 1;

            // If both Up and Down are clicked in the same frame, the two changes cancel out.
            if (index < 0)
            {
                index = 0;
            }
            else if (index >= maxValue)
            {
                index = maxValue - 1;
            }
        }

        /// <summary>
        /// Same clamping as vertical navigation: maxValue 3 limits the index to 0..2.
        /// </summary>
        public static void KeyboardHorizontalNavigation(ref int index, int maxValue)
        {
            if (InputHandler.KeyClicked(Keys.Left))
                index -= 1;
            if (InputHandler.KeyClicked(Keys.Right))
                index += 1;

            if (index < 0)
            {
                index = 0;
            }
            else if (index >= maxValue)
            {
                index = maxValue - 1;
            }
        }

        /// Mouse Button Methods *******************************************
        /// ****************************************************************

        //Returns true if a button has just been pressed
        public static bool MouseLeftClicked()
        {
            return (mouse_current.LeftButton == ButtonState.Pressed && mouse_previous.LeftButton == ButtonState.Released);
        }
        public static bool MouseRightClicked()
        {
            return (mouse_current.RightButton == ButtonState.Pressed && mouse_previous.RightButton == ButtonState.Released);
        }

        //Returns true if the left button has been held down
        public static bool MouseHold()
        {
            return (mouse_current.LeftButton == ButtonState.Pressed && mouse_previous.LeftButton == ButtonState.Pressed);
        }

        /// Mouse Position Methods *****************************************
        /// ****************************************************************

        //Return Values
        public static Vector2 GetMousePosition()
        {
            return new Vector2(mouse_current.X, mouse_current.Y);
        }

        public static Vector2 GetPreviousMousePosition()
        {
            return new Vector2(mouse_previous.X, mouse_previous.Y);
        }

        /// Generalized Methods ********************************************
        /// ****************************************************************

        //Change in index value corispond (Clamped between 0 and maxvalue)
        public static void MouseNavigation(ref int index, int maxValue)
        {
            if (InputHandler.MouseLeftClicked())
                index -= 1;
            if (InputHandler.MouseRightClicked())
                index += 1;

            if (index < 0)
            {
                index = 0;
            }
            else if (index >= maxValue)
            {
                index = maxValue - 1;
            }
        }
    }
}
