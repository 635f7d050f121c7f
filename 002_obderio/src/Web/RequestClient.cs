/*
 * Whether a session request comes through MVC or Web API.
 */
namespace obderio.Web
{
    public enum RequestClient
    {
        Mvc,
        WebApi
    }
}
