/*
 * Result of an authentication attempt: an HTTP status with a message, and on success a token with
 * its expiry and the user's details.
 */
using System;
using System.Net;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class AuthenticationResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public string Message { get; set; }
        public string Token { get; set; }
        public DateTime Expiry { get; set; }
        public UserInfoResponse UserInfo { get; set; }
    }
}
