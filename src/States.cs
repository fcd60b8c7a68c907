using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalreZo
{
    /// <summary>
    /// Base of the launch, fly and drop stages. mGo tells InGame where the run goes next; a stage
    /// may own a transition, and while it is active InGame updates only the transition.
    /// </summary>
    class States
    {
        public enum Phases { Intro, Game, Outro };
        public enum GoState { None, ToFly, ToDrop, ToScore };

        public Phases mPhase;
        public GoState mGo;
        public Transition transition;

        public States()
        {
        }

        public virtual void Initialize()
        {
            mPhase = Phases.Intro;
            mGo = GoState.None;
            transition = null;
        }

        public virtual void DeInitialize() { }
        public virtual void Update(float deltaTime) { }

        /// <summary>
        /// true appears from black, as a new Transition does; false fades to black.
        /// </summary>
        public void SetUpTransition(bool appear)
        {
            transition = new Transition();
            if (!appear)
            {
                transition.ConvertAlpha(0);
                transition.state = Transition.TransitionState.Fade;
            }
        }

        public bool TransitionActive()
        {
            return transition != null && transition.active;
        }

        public virtual void Draw(SpriteBatch sb)
        {
            if (TransitionActive()) { transition.Draw(sb); }
        }
    }
}
