/*
 * Kinds of query option: auto, set, form, file, macro or connection.
 */
namespace obderio.Web
{
    public enum QueryType
    {
        Auto,
        Set,
        Form,
        File,
        Macro,
        Connection
    }
}
