/*
 * Locates an input by screen plus optional field ID, row and column; ToString renders it as JSON.
 */
using Newtonsoft.Json;

namespace obderio.Models.Session
{
    public struct InputIdentifier
    {
        public ScreenType Screen;
        public int? FieldID;
        public int? Row;
        public int? Column;

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
