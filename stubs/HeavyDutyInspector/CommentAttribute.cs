// Stand-in for HeavyDutyInspector's CommentAttribute: an inspector note on a field; it holds the text and its kind.
using UnityEngine;

namespace HeavyDutyInspector
{
    public class CommentAttribute : PropertyAttribute
    {
        public readonly string comment;
        public readonly CommentType messageType;

        public CommentAttribute(string comment, CommentType messageType = CommentType.Info, int order = 0)
        {
            this.comment = comment; this.messageType = messageType; this.order = order;
        }
    }
}
