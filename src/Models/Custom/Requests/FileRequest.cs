/*
 * Carries a file's name and raw bytes together with a Destination string.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class FileRequest
    {
        public string FileName { get; set; }
        public byte[] FileBytes { get; set; }
        public string Destination { get; set; }
    }
}
