/*
 * Holds an HTTP status code and its description as read-only values. The HttpStatusCode
 * constructor casts the enum to its number, so HttpStatusCode.NotFound is stored as 404.
 */
using System.Net;

namespace Commander.Managed
{
    public class SendHttpRequestResult
    {
        private int statusCode;
        private string statusDescription;

        public SendHttpRequestResult(HttpStatusCode code, string description)
            : this((int)code, description)
        { }

        public SendHttpRequestResult(int code, string description)
        {
            statusCode = code;
            statusDescription = description;

        }

        public int StatusCode { get { return statusCode; } }
        public string Description { get { return statusDescription; } }
    }
}
