/*
 * Covers UtilityFunctionsService in three ways. It runs an Encrypt/Decrypt round trip and sends
 * mail through TestBackEnd's fake server, including a port that fails. It also has UploadFiles
 * write files that ReadFile then returns as Base64.
 */
using CYRAREL.SELNOVIA.Core.Common;
using CYRAREL.SELNOVIA.Infrastructure.Implementations;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;

namespace CYRAREL.SELNOVIA.Infrastructure.Tests
{
    public class UtilityFunctionsServiceTests
    {
        private readonly UtilityFunctionsService _utility = new UtilityFunctionsService(TestBackEnd.Settings(), new NLogger());

        [Fact]
        public void DecryptGivesBackWhatEncryptHid()
        {
            // Uses a fresh 32-character hex key on every run, so the round trip does not depend on
            // any particular key.
            var key = Guid.NewGuid().ToString("N");

            Assert.Equal("secret text", _utility.Decrypt(key, _utility.Encrypt(key, "secret text")));
        }

        [Fact]
        public void SendEmailDeliversToEveryAddressAndAgainFromTheSameProgram()
        {
            using var backEnd = new TestBackEnd();
            var server = backEnd.Smtp;

            // One call with a comma-separated list must produce a single message addressed to both
            // recipients. The second call checks that the service can send again.
            Assert.True(backEnd.Utility.SendEmail("a@example.com, b@example.com", "First", "<p>one</p>", "Back end", "noreply@example.com"));
            Assert.True(backEnd.Utility.SendEmail("a@example.com", "Second", "<p>two</p>", "Back end", "noreply@example.com"));

            Assert.True(SpinWait.SpinUntil(() => server.ReceivedEmailCount == 2, 10000));
            var first = server.ReceivedEmail.Single(m => m.Subject == "First");
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, first.ToAddresses.Select(a => a.Address));
            Assert.Contains(server.ReceivedEmail, m => m.Subject == "Second");
            // Port 1 is expected to have no listener, so SendEmail must report the failure by
            // returning false instead of throwing.
            Assert.False(new UtilityFunctionsService(TestBackEnd.Settings(("SMTP:SMTP_PORT", "1")), new NLogger()).SendEmail("a@example.com", "Lost", "", "Back end", "noreply@example.com"));
        }

        [Fact]
        public void UploadFilesWritesEachFileUnderItsDestinationForReadFile()
        {
            var root = Directory.CreateTempSubdirectory().FullName;
            var contents = new[] { new byte[] { 1, 2, 3 }, new byte[] { 4, 5 } };
            var files = contents.Select((bytes, i) => new FileRequest { FileName = $"f{i}.png", FileBytes = bytes }).ToList();

            _utility.UploadFiles(files, FileDestination.Blogs, root);

            for (var i = 0; i < files.Count; i++)
            {
                // UploadFiles sets each Destination to a path relative to root, inside the Blogs
                // folder. Path.Join keeps root even if Destination starts with a separator,
                // whereas Path.Combine would drop root.
                Assert.Equal(Path.Combine(root, "Blogs"), Path.GetDirectoryName(Path.Join(root, files[i].Destination)));
                Assert.Equal(Convert.ToBase64String(contents[i]), _utility.ReadFile(files[i].Destination, root).FileBase64);
            }
            Directory.Delete(root, true);
        }
    }
}
