using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalreZo
{
    /// <summary>
    /// A "+score" text that rises from where it was made and fades out over a second; mHP holds
    /// what is left of that second, so Dead() is true once it has faded.
    /// </summary>
    class ScrollingText : GameObject
    {
        private string mText;

        public ScrollingText(string text, Vector2 position)
        {
            mText = text;
            mPosition = position;
            mDirection = new Vector2(0, -1);
            mSpeed = 40;
            mHP = 1;
        }

        public override void Update(float deltaTime)
        {
            mPosition += mDirection * mSpeed * deltaTime;
            mHP -= deltaTime;
        }

        public override void Draw(SpriteBatch sb)
        {
            sb.DrawString(Assets.font_normal, mText, MHelp.GetCenteredString(Assets.font_normal, mText, mPosition), Color.White * mHP);
        }
    }
}
