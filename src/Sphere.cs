/*
 * A circle collider with a public centre and an integer radius, tested against other circles,
 * rectangles and points. Its sprite is drawn with the sprite's corner at the corner of the
 * circle's bounding square.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalreZo
{
    class Sphere
    {
        public Vector2 mPosition;
        public int mRadius;

        #region Methods

        public Sphere(int radius, Vector2 position)
        {
            mRadius = radius;
            mPosition = position;
        }

        public void SetPosition(Vector2 position)
        {
            this.mPosition = position;
        }

        public bool Intersects(Sphere target)
        {
            // The comparison is strict, so circles that exactly touch do not count as
            // intersecting.
            if (Vector2.Distance(mPosition, target.mPosition) < mRadius + target.mRadius)
            {
                return true;
            }
            return false;
        }

        public Rectangle ConvertToRectangle()
        {
            return new Rectangle((int)mPosition.X - mRadius, (int)mPosition.Y - mRadius, mRadius * 2, mRadius * 2);
        }

        public bool Intersects(Rectangle target)
        {
            // clampPoint becomes the point of the rectangle nearest the centre on each axis.
            Vector2 clampPoint = mPosition;

            if (mPosition.X > target.Right) { clampPoint.X = target.Right; }
            if (mPosition.X < target.Left)  { clampPoint.X = target.Left; }
            if (mPosition.Y > target.Bottom) { clampPoint.Y = target.Bottom; }
            if (mPosition.Y < target.Top) { clampPoint.Y = target.Top; }

            // Hits when the centre lies inside, or when a point on any edge at the clamped
            // coordinate is within the radius. For example, centre (0, 5) with radius 3 against a
            // rectangle at (2, 0) of size 10 is distance 2 from (2, 5), so it hits.
            if (target.Contains((int)mPosition.X, (int)mPosition.Y) ||
                Vector2.Distance(mPosition, new Vector2(clampPoint.X, target.Top)) <= mRadius ||
                Vector2.Distance(mPosition, new Vector2(clampPoint.X, target.Bottom)) <= mRadius ||
                Vector2.Distance(mPosition, new Vector2(target.Left, clampPoint.Y)) <= mRadius ||
                Vector2.Distance(mPosition, new Vector2(target.Right, clampPoint.Y)) <= mRadius)
            {
                return true;
            }
            return false;
        }

        public bool Contains(Vector2 target)
        {
            // Unlike Intersects(Sphere), a point exactly on the circle counts as inside.
            if (Vector2.Distance(mPosition, target) <= mRadius)
            {
                return true;
            }
            return false;
        }

        public void Draw(SpriteBatch sb, Texture2D sprite)
        {
            sb.Draw(sprite, mPosition - Vector2.One * mRadius, Color.White * 0.9f);
        }

        #endregion
    }
}
