/*
 * Declares the helper operations implemented by UtilityFunctionsService: string encryption, email
 * sending, file upload and file reading.
 */
using CYRAREL.SELNOVIA.Core.Common;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using System.Collections.Generic;

namespace CYRAREL.SELNOVIA.Infrastructure.Interfaces
{
    public interface IUtilityFunctions
    {
        string Encrypt(string key, string plainText);
        string Decrypt(string key, string cipherText);
        bool SendEmail(string toEmail, string emailSubject, string emailBody, string fromName, string fromEmail);
        /// <summary>
        /// UploadFiles returns nothing. It reports where each file was saved by setting Destination
        /// on the FileRequest objects passed in.
        /// </summary>
        void UploadFiles(List<FileRequest> files, FileDestination destination, string rootPath);
        FileResponse ReadFile(string filePath, string rootPath);
    }
}
