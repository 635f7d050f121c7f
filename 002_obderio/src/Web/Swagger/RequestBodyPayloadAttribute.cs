/*
 * Attribute whose fixed values describe a required string parameter named "requestBody" that is
 * read from the request body.
 */
using System;

namespace obderio.Web.Swagger
{
    public class RequestBodyPayloadAttribute : Attribute
    {
        public string DefaultType => "string";

        public string Input => "body";

        public string ParameterName => "requestBody";

        public bool Required => true;
    }
}
