using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    /// <summary>
    /// Static camera class. Produces the matrix that offsets the SpriteBatch render.
    /// </summary>
    public static class CameraHandler
    {
        /// <summary>
        /// The matrix is cached and rebuilt by every setter, so reading it is cheap each frame.
        /// </summary>
        private static Matrix mMatrix;

        private static Vector2 mPosition;
        private static float mRotation;
        private static float mZoom;

        public static void Initialize()
        {
            // Centring on half the screen size makes the initial matrix the identity at zoom 1.
            mPosition = Config.mScreenSize / 2;
            mRotation = 0f;
            mZoom = 1f;

            SetTranslation();
        }

        /// <summary>
        /// Move the camera position by a given amount.
        /// </summary>
        /// <param name="amount">Vector2 distance.</param>
        public static void Move(Vector2 amount)
        {
            mPosition += amount;

            SetTranslation();
        }

        /// <summary>
        /// Construct the matrix to offset sprite position. Called after a value change.
        /// </summary>
        public static void SetTranslation()
        {
            Vector2 screenCenter = Config.mScreenSize / 2;

            // Order matters: move the camera position to the origin, rotate, zoom, then shift to
            // the screen centre. Swapping the terms rotates around the wrong point.
            mMatrix =
                Matrix.CreateTranslation(new Vector3(-mPosition, 0)) *
                Matrix.CreateRotationZ(mRotation) *
                Matrix.CreateScale(new Vector3(mZoom, mZoom, 1)) *
                Matrix.CreateTranslation(new Vector3(screenCenter, 0));
        }

        /// <summary>
        /// Produce a matrix to shift and transform the camera SpriteBatch render.
        /// Pass this param at SpriteBatch.Begin().
        /// </summary>
        /// <returns>A Matrix for shifting a sprite.</returns>
        public static Matrix GetTranslation()
        {
            return mMatrix;
        }

        ///-----------------------------------------------------------
        ///Set and Get methods for position, rotation, zoom

        public static void SetPosition(Vector2 position)
        {
            mPosition = position;

            SetTranslation();
        }
        public static Vector2 GetPosition()
        {
            return mPosition;
        }

        public static void SetRotation(float rotation)
        {
            mRotation = rotation;

            SetTranslation();
        }
        public static float GetRotation()
        {
            return mRotation;
        }

        public static void SetZoom(float zoom)
        {
            mZoom = zoom;

            SetTranslation();
        }
        public static float GetZoom()
        {
            return mZoom;
        }
    }
}
