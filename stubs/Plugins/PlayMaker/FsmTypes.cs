// Stand-in for PlayMaker's variable types (HutongGames.PlayMaker): named values an FSM and its
// actions share (FsmBool, FsmInt, FsmFloat, FsmString, FsmColor, FsmVector3, FsmGameObject), and
// FsmOwnerDefault, an action's target: the FSM's own object unless a GameObject is given.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class NamedVariable
    {
        public string Name;
        public bool IsNone;
    }

    public class FsmBool : NamedVariable
    {
        public bool Value;
    }

    public class FsmInt : NamedVariable
    {
        public int Value;
    }

    public class FsmFloat : NamedVariable
    {
        public float Value;

        public static implicit operator FsmFloat(float value)
        {
            return new FsmFloat { Value = value };
        }
    }

    public class FsmString : NamedVariable
    {
        public string Value;
    }

    public class FsmColor : NamedVariable
    {
        public Color Value;

        public static implicit operator FsmColor(Color value)
        {
            return new FsmColor { Value = value };
        }
    }

    public class FsmVector3 : NamedVariable
    {
        public Vector3 Value;
    }

    public class FsmGameObject : NamedVariable
    {
        public GameObject Value;
    }

    public class FsmOwnerDefault
    {
        public FsmGameObject GameObject;
    }
}
