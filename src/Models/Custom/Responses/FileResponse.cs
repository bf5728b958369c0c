/*
 * File data as returned, with the file's content added as a Base64 string.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class FileResponse : FileRequest
    {
        public string FileBase64 { get; set; } = string.Empty;
    }
}
