/*
 * An HttpResponseMessage that also carries a typed payload in Data.
 */
using System.Net.Http;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    /// <summary>
    /// Inherits IDisposable and the status code, headers and content from HttpResponseMessage.
    /// </summary>
    public class Response<T> : HttpResponseMessage
    {
        public T Data { get; set; }
    }
}
