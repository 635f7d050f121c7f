/*
 * Plain holder for a response's text body and numeric HTTP status code.
 */
namespace Meldator.HelperClasses
{
    public class CHttpResponse
    {
        public string Body { get; set; }
        public int StatusCode { get; set; }
        public CHttpResponse()
        {
        }
    }
}
