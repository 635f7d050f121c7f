/*
 * Callback that fills a popup screen for an icon field at given offsets.
 */
using ixrinia.Fields;

namespace obderio.Web
{
    public delegate void CreatePopupContentDelegate(IScreen popup, IField iconfield, int xOffset, int yOffset);
}
