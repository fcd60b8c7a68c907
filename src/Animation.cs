/*
 * Steps through a sprite sheet laid out as a grid, where columns are frames and rows are picked
 * with SetRow. Update adds elapsed time and, once secondsPerFrame is reached, moves one column on,
 * wrapping to column 0 and raising the done flag. SetFrame then turns the column and row into the
 * source rectangle that Draw cuts from the texture. Draw centers the sprite on its position and
 * tints it white scaled by alpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GalreZo
{
    class Animation
    {
        public bool animated;
        public SpriteEffects effect;

        private Color color;
        /// <summary>
        /// Source rectangle. Its width and height are the fixed cell size, and SetFrame rewrites
        /// only its X and Y.
        /// </summary>
        private Rectangle frame;
        private Vector2 origin;
        private float alpha;

        private float secondsPerFrame;

        private float timer;

        private int totalFrames;

        /// <summary>
        /// Frame x y. y contains the row number. 
        /// </summary>
        private Vector2 currentFrame;
        /// <summary>
        /// Only X is used: it shifts the column, so with an offset of 2, column 0 reads the third
        /// cell.
        /// </summary>
        private Vector2 mFrameOffset;
        private bool tDone;

        public Animation(Rectangle _frame, float _secondsPerFrame, int _totalFrames)
        {
            animated = _totalFrames > 1;
            color = Color.White;
            effect = SpriteEffects.None;
            alpha = 1;
            timer = 0.0f;
            currentFrame.X = 0;
            currentFrame.Y = 0;
            frame = _frame;
            origin = new Vector2(frame.Width / 2, frame.Height / 2);
            secondsPerFrame = _secondsPerFrame;
            totalFrames = _totalFrames;
            mFrameOffset = Vector2.Zero;
            tDone = false;
        }

        public void Update(float deltaTime)
        {
            timer += deltaTime;

            if (timer >= secondsPerFrame)
            {
                // Time beyond secondsPerFrame is dropped, so at most one frame advances per call.
                // With secondsPerFrame 0 and totalFrames 0, every call moves X to 1, wraps it back
                // to 0 and sets tDone.
                timer = 0f;
                currentFrame.X++;
                if (currentFrame.X >= totalFrames)
                {
                    currentFrame.X = 0;
                    tDone = true;
                }
                SetFrame();
            }
        }
        public void SetAlpha(float _alpha) { alpha = _alpha; }
        public void SetX(int value) { currentFrame.X = value; SetFrame(); }
        public void SetRow(int value) { currentFrame.Y = value; SetFrame(); }
        public void SetSecondsPerFrame(float value) { secondsPerFrame = value; }
        public Rectangle GetFrame() { return frame; }
        public int GetFrameX() { return (int)currentFrame.X; }
        public int GetFrameY() { return (int)currentFrame.Y; }
        /// <summary>
        /// Takes the rectangle as given, X and Y included, without calling SetFrame, so the cell
        /// follows currentFrame again only after the next SetFrame.
        /// </summary>
        public void SetFrame(Rectangle _frame) { frame = _frame; origin = new Vector2(frame.Width / 2, frame.Height / 2); }
        public void SetOffset(Vector2 offset) { mFrameOffset = offset; }

        public void SetTotalFrames(int frames) { totalFrames = frames; animated = totalFrames > 1; }

        public void Reset() { timer = 0f; currentFrame.X = 0; tDone = false; SetFrame(); }
        public bool Done() { return tDone; }

        public void SetFrame()
        {
            // Example: a 48-wide cell on column 1 with no offset gives X = 48.
            frame.X = frame.Width * (int)(currentFrame.X + mFrameOffset.X);
            frame.Y = frame.Height * (int)(currentFrame.Y);
        }

        public void Draw(SpriteBatch sb, Texture2D sprite, Vector2 position, float rotation)
        {
            sb.Draw(sprite, position, frame, color * alpha, rotation, origin, 1f, effect, 0);
        }
    }
}
