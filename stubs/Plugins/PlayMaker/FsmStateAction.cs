// Stand-in for PlayMaker's FsmStateAction (HutongGames.PlayMaker): the base of an action that a
// state runs; OnEnter on entering the state, OnUpdate and OnLateUpdate each frame until the action
// calls Finish.

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; internal set; }

        internal bool Finished { get; set; }

        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnLateUpdate()
        {
        }

        public void Finish()
        {
            Finished = true;
        }
    }
}
