/*
 * Covers the screen with a grid of 40-pixel black tiles that switch on or off in a diagonal wave.
 * Update flips each tile whose index mTimer has passed toward the target alpha. Once the timer
 * passes 1, the state toggles between Appear and Fade and the transition deactivates. It starts
 * active in Appear with every tile opaque.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalreZo
{
    class Transition
    {
        private struct Node
        {
            public Rectangle area;
            public float alpha;
            public float index;

            public Node(float tileCount, Rectangle _area, float _alpha)
            {
                area = _area;
                alpha = _alpha;
                // Integer division gives the column and row, and their sum is scaled by tileCount.
                // In a 20 by 12 grid, tileCount is 32, so the tile at column 10, row 6 gets 0.5.
                index = ((area.X / area.Width) + (area.Y / area.Width)) / tileCount;
            }
        }

        public enum TransitionState { Appear, Fade };

        public bool active;
        public TransitionState state;

        private List<Node> nodes;
        private float mTimer;

        public Transition()
            : base()
        {
            mTimer = 0;
            nodes = new List<Node>();

            int offset = 40;
            Vector2 amounts = Config.mScreenSize / offset;
            for (int i = 0; i < amounts.X * amounts.Y; i++)
            {
                nodes.Add(new Node(amounts.X + amounts.Y, new Rectangle(((int)(i % amounts.X) * offset), ((int)(i / amounts.X) * offset), offset, offset), 1));
            }
            state = TransitionState.Appear;
            Activate();
        }

        public void Activate()
        {
            active = true;
        }

        public void DeActivate()
        {
            active = false;
        }

        public void ConvertAlpha(float alpha)
        {
            for (int i = 0, maxIndex = nodes.Count; i < maxIndex; i++)
            {
                // List indexing returns a copy of the struct, so each node is copied, changed and
                // stored back.
                Node newNode = nodes[i];
                newNode.alpha = alpha;
                nodes[i] = newNode;
            }
        }

        public void Update(float deltaTime)
        {
            // Appear clears tiles to reveal the screen, and Fade fills them to cover it.
            float targetAlpha = state == TransitionState.Appear ? 0 : 1;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].alpha != targetAlpha && nodes[i].index <= mTimer)
                {
                    Node newNode = nodes[i];
                    newNode.alpha = targetAlpha;
                    nodes[i] = newNode;
                }
            }
            // At 2.5 per second the wave takes 0.4 s, so a tile with index 0.5 switches about 0.2
            // s in.
            mTimer += deltaTime * 2.5f;
            if (mTimer > 1)
            {
                state = state == TransitionState.Appear ? TransitionState.Fade : TransitionState.Appear;
                DeActivate();
                mTimer = 0;
            }
        }

        public void Draw(SpriteBatch sb)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].alpha > 0)
                {
                    sb.Draw(Assets.pixel, nodes[i].area, Color.Black * nodes[i].alpha);
                }
            }
        }
    }
}
