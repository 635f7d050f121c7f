/*
 * Page record that also carries panel options built from its page ID.
 */
namespace Meldator
{
    public class CPrestoPanel : CPrestoPage
    {
        public PanelOptions Options { get; set; }

        public CPrestoPanel(CPageID PageId)
        {
            PageID = PageId;
            Options = new PanelOptions(PageId);
        }  
    }
}
