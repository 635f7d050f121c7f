/*
 * Kinds of push update, with Session as the only member.
 */
namespace obderio.Web
{
    public enum PushUpdateType
    {
        Session
    }
}
