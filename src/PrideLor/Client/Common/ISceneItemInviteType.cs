namespace PrideLor.Client.Common
{
    /// <summary>
    /// Who may be invited onto a scene item (ISceneItem.InviteType, a byte): nobody, anyone, one
    /// player of the same sex, one of the other sex; the values of DeviceInviteType.
    /// </summary>
    public static class ISceneItemInviteType
    {
        public const byte INVITE_TYPE_NONE = 0;
        public const byte INVITE_TYPE_MIXED = 1;
        public const byte INVITE_TYPE_SOLO_SAME_SEX = 2;
        public const byte INVITE_TYPE_SOLO_DIFF_SEX = 3;
    }
}
