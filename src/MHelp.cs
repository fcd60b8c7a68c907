/*
 * Static helpers for angle conversion, for aligning strings around an anchor, and for random
 * integers from one shared Random.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalreZo
{
    static class MHelp
    {
        public static Random random = new Random();

        public static float Radians(float degree)
        {
            return degree * ((float)Math.PI / 180);
        }

        public static float Degrees(float radian)
        {
            return radian * (180 / (float)Math.PI);
        }

        public static Vector2 DegreeToVector2(float degree)
        {
            float rDegree = Radians(degree);
            // Both components are negated, so 0 degrees gives (-1, 0) and 90 gives (0, -1).
            // Vector2ToDegree of (-1, 0) returns 180, so the two methods are not inverses.
            return Vector2.Normalize(new Vector2((-(float)Math.Cos(rDegree)), (-(float)Math.Sin(rDegree))));
        }

        public static float Vector2ToDegree(Vector2 vector)
        {
            return Degrees((float)Math.Atan2(vector.Y, vector.X));
        }

        /// <summary>
        /// The three string helpers centre text vertically on position and differ only in X: the
        /// left edge, the middle or the right edge lands at position.X.
        /// </summary>
        public static Vector2 GetLeftString(SpriteFont font, string text, Vector2 position)
        {
            return new Vector2(position.X, position.Y - (font.MeasureString(text).Y / 2));
        }

        public static Vector2 GetCenteredString(SpriteFont font, string text, Vector2 position)
        {
            return new Vector2(position.X - (font.MeasureString(text).X / 2), position.Y - (font.MeasureString(text).Y / 2));
        }

        public static Vector2 GetRightString(SpriteFont font, string text, Vector2 position)
        {
            return new Vector2(position.X - font.MeasureString(text).X, position.Y - (font.MeasureString(text).Y / 2));
        }

        /// <summary>
        /// Generates a random number but never the same as blocked.
        /// </summary>
        /// <param name="range">Range like "rand() % 10".</param>
        /// <param name="blocked">The blocked number.</param>
        /// <returns>The resulted int</returns>
        public static int GenerateRandomNumber(int range, int blocked = -1)
        {
            int result = blocked;
            // Starting from blocked forces at least one draw. Next(range) yields 0 to range - 1,
            // so the default of -1 is never drawn and the loop runs once.
            while (result == blocked)
            {
                result = random.Next(range);
            }
            return result;
        }
    } 
}
