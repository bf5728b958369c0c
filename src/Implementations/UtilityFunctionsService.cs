/*
 * Groups helper operations used by other services: AES encryption and decryption of strings to and
 * from Base64, reading a file into Base64, sending HTML email with SMTP settings taken from
 * configuration, and saving uploaded files under random names. The methods share no state beyond
 * the injected configuration and logger, so they can be called in any order. Encrypt and Decrypt
 * round-trip only when given the same key.
 */
using CYRAREL.SELNOVIA.Core.Common;
using CYRAREL.SELNOVIA.Infrastructure;
using CYRAREL.SELNOVIA.Infrastructure.Interfaces;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace CYRAREL.SELNOVIA.Infrastructure.Implementations
{
    public class UtilityFunctionsService : IUtilityFunctions
    {
        private readonly IConfiguration _configuration;
        private readonly ILogger _logger;
        public UtilityFunctionsService(IConfiguration configuration, ILogger logger)
        {
            _configuration = configuration;
            _logger = logger;
        }


        public string Decrypt(string key, string cipherText)
        {
            // A fresh 16-byte array is used as the IV, the same as in Encrypt, so output from
            // Encrypt decrypts with the key alone.
            byte[] iv = new byte[16];
            byte[] buffer = Convert.FromBase64String(cipherText);

            using (Aes aes = Aes.Create())
            {
                aes.IV = iv;
                // The key is the UTF-8 bytes of the string, so it must encode to 16, 24 or 32
                // bytes. Any other length makes the Key setter throw.
                aes.Key = Encoding.UTF8.GetBytes(key);
                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                using (MemoryStream memoryStream = new MemoryStream(buffer))
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                using (StreamReader streamReader = new StreamReader(cryptoStream))
                    return streamReader.ReadToEnd();
            }
        }


        public string Encrypt(string key, string plainText)
        {
            byte[] iv = new byte[16];
            byte[] array;

            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = iv;

                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                            streamWriter.Write(plainText);
                        // The array is taken only after the StreamWriter is disposed. Disposing it
                        // flushes the writer and the CryptoStream's final padded block into the
                        // memory stream, and reading earlier would miss that last block.
                        array = memoryStream.ToArray();
                    }
                }
            }

            return Convert.ToBase64String(array);
        }

        public FileResponse ReadFile(string filePath, string rootPath)
        {
            // An empty FileResponse, with FileBase64 unset, is returned when filePath is null or
            // empty or when the file does not exist.
            var file = new FileResponse();
            if (!string.IsNullOrEmpty(filePath))
            {
                string filePathOnly = string.Empty;

                // A root of a single backslash is replaced by the directory of the executing
                // assembly.
                if(rootPath == "\\")
                {
                    rootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                }

                _logger.Debug("Root Path: " + rootPath + " File path: " + filePath);

                // Path.Combine would discard rootPath when filePath is rooted, so Join is used to
                // keep it. For example, root C:\app with \docs\a.pdf gives C:\app\docs\a.pdf.
                if (Path.IsPathRooted(filePath))
                {
                    filePathOnly = Path.Join(rootPath, filePath);
                }
                else
                {
                    filePathOnly = Path.Combine(rootPath, filePath);
                }

                _logger.Debug("Checking file from " + filePathOnly + " FQP: " + Path.IsPathFullyQualified(filePathOnly).ToString());

                if (File.Exists(filePathOnly))

                {
                    // The whole file is read into memory and Base64 encoded in one step.
                    file.FileBase64 = Convert.ToBase64String(File.ReadAllBytes(filePathOnly));
                    _logger.Debug("File found from " + filePathOnly);
                }
            }

            return file;
        }



        public bool SendEmail(string toEmail, string emailSubject, string emailBody, string fromName, string fromEmail)
        {
            using MailMessage message = new MailMessage();
            message.Subject = emailSubject;
            message.From = new MailAddress(fromEmail, fromName);

            _logger.Debug("Sending email " + emailSubject + " - to " + toEmail);

            string[] tos = new string[] { toEmail };

            _logger.Debug(toEmail);

            if (toEmail.Contains(","))
            {
                tos = toEmail.Split(",");
            }
            else if (toEmail.Contains(";"))
            {
                tos = toEmail.Split(";");
            }

            foreach (var email in tos)
            {
                message.To.Add(email.Trim());
                _logger.Debug("Adding email in mail list " + email.Trim());

            }

            message.Body = emailBody;
            message.IsBodyHtml = true;

            using SmtpClient smtpClient = new SmtpClient(_configuration.GetSection("SMTP:SMTP_SERVER").Value, int.Parse(_configuration.GetSection("SMTP:SMTP_PORT").Value));

            // bool.Parse and the int.Parse above throw on missing or malformed SMTP settings. Both
            // run before the try block, so such errors propagate instead of returning false.
            smtpClient.EnableSsl = bool.Parse(_configuration.GetSection("SMTP:SMTP_ENABLE_SSL").Value);

            NetworkCredential networkCredential = new NetworkCredential(_configuration.GetSection("SMTP:USER_NAME").Value, _configuration.GetSection("SMTP:USER_PASSWORD").Value);

            smtpClient.Credentials = networkCredential;

            // Only the send is guarded. A send failure is logged and reported as false, while a
            // bad address has already thrown from MailAddress or To.Add.
            try
            {
                smtpClient.Send(message);
                _logger.Info("Email " + emailSubject + " successfully sent to " + toEmail);
            }
            catch (Exception ex)
            {
                _logger.Error("Error in sending email. " + ex.Message, ex);
                _logger.Error(ex);
                return false;
            }

            return true;
        }



        public void UploadFiles(List<FileRequest> files, FileDestination destination, string rootPath)
        {
            // Files go into a subfolder of rootPath named after the destination enum value, which
            // is created if absent.
            string filesFolder = Path.Combine(rootPath, destination.ToString());

            if (!Directory.Exists(filesFolder))
            {
                Directory.CreateDirectory(filesFolder);
            }

            foreach (FileRequest file in files)
            {
                // The stored name is a random name plus the original extension, so photo.png
                // becomes something like k3j2x9qa.w1e.png and uploads with the same name do not
                // collide.
                string filename = Path.GetRandomFileName() + Path.GetExtension(file.FileName);

                string filePath = Path.Combine(filesFolder, filename);

                // Destination becomes the path with rootPath removed, which gives the caller a
                // location relative to the root.
                file.Destination = filePath.Replace(rootPath,"");

                var buffer = file.FileBytes;

                // The bytes are cleared from the request before the write, so after the call each
                // FileRequest holds only its destination.
                file.FileBytes = null;

                File.WriteAllBytes(filePath, buffer);



            }
        }

    }
}
