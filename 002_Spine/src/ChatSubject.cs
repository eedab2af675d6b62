using UnityEngine;

/// <summary>
/// Holds the chat notification codes and one lazily built shared ChatSubject; Msg and NotifyAction
/// give some of those codes a second name.
/// </summary>
public class ChatSubject : Subject
{
    /// <summary>
    /// Msg names are plain int aliases: newMessageShine is 1001 and chatSetting is 1000.
    /// </summary>
    public class Msg
    {
        public const int newMessageShine = NotifyKind_Say;
        public const int chatSetting = NotifyKind_ChatClose;
    }
    /// <summary>
    /// ChatSettingChanged is also 1000, but because it is an enum member it needs an (int) cast
    /// before it can be compared with the int constants.
    /// </summary>
    public enum NotifyAction
    {
        ChatSettingChanged = NotifyKind_ChatClose,
    }

    public ChatSubject() : base("ChatSubject")
    {
    }

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.CHAT;
    }

    public static ChatSubject Instance
    {
        get
        {
            return Soloist.instance;
        }
    }

    public const int NotifyKind_ChatClose           = 1000;
    public const int NotifyKind_Say                 = 1001;
    public const int NotifyKind_ChgChannel          = 1002;
    public const int NotifyKind_ChannelState        = 1003;
    public const int NotifyKind_SilentTime          = 1004;
    public const int NotifyKind_RecvClubID          = 1005;
    public const int NotifyKind_LeaveClub           = 1006;
   
    private class Soloist
    {
        static Soloist() { }
        public Soloist() { }

        internal static readonly ChatSubject instance = new ChatSubject();
    }
}
