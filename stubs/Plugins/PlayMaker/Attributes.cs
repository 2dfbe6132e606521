// Stand-in for PlayMaker's action attributes (HutongGames.PlayMaker): editor metadata that the
// actions carry (ActionCategory, RequiredField, CheckForComponent). Tooltip is the engine's
// UnityEngine.TooltipAttribute, which the same files see.
using System;

namespace HutongGames.PlayMaker
{
    public enum ActionCategory
    {
        Text,
        Tween,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public readonly ActionCategory Category;

        public ActionCategoryAttribute(ActionCategory category)
        {
            Category = category;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CheckForComponentAttribute : Attribute
    {
        public readonly Type Type;

        public CheckForComponentAttribute(Type type)
        {
            Type = type;
        }
    }
}
