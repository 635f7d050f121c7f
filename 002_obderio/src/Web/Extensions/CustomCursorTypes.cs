/*
 * Two cursor kinds, pointer and arrow, for the web extensions.
 */
namespace obderio.Web.Extensions
{
    public enum CustomCursorTypes
    {
        POINTER, ARROW
    }
}
