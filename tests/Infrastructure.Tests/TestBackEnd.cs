/*
 * Builds a throwaway back end for tests. It has its own temp folder holding a SQLite file created
 * from schema.sql, plus a fake SMTP server on a random port. Its configuration points the services
 * at both of them. Dispose tears everything down so the folder can be deleted.
 */
using CYRAREL.SELNOVIA.Infrastructure.Implementations;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using netDumbster.smtp;

namespace CYRAREL.SELNOVIA.Infrastructure.Tests
{
    public sealed class TestBackEnd : IDisposable
    {
        public const string Secret = "a-test-secret-of-forty-characters-long!!";

        public string Folder { get; } = Directory.CreateTempSubdirectory().FullName;
        public SimpleSmtpServer Smtp { get; } = netDumbster.smtp.Configuration.Configure().WithRandomPort().Build();
        public IConfiguration Configuration { get; }
        public UnitOfWork UnitOfWork { get; }
        public UtilityFunctionsService Utility { get; }

        public TestBackEnd()
        {
            Configuration = Settings(("ConnectionStrings:DefaultConnection", $"Data Source={Path.Combine(Folder, "test.db")}"), ("SMTP:SMTP_PORT", Smtp.Configuration.Port.ToString()));
            UnitOfWork = new UnitOfWork(Configuration);
            UnitOfWork.MenuRepository.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
            Utility = new UtilityFunctionsService(Configuration, new NLogger());
        }

        /// <summary>
        /// Starts from fixed defaults and lets each override replace or add one key, so
        /// Settings(("SMTP:SMTP_PORT", "1")) changes only the port and keeps every other default.
        /// </summary>
        public static IConfiguration Settings(params (string Key, string Value)[] overrides)
        {
            var settings = new Dictionary<string, string>
            {
                ["JWT:Secret"] = Secret, ["JWT:ValidIssuer"] = "tests", ["JWT:EXPIRY_MINUTES"] = "5", ["SMTP:SMTP_SERVER"] = "localhost",
                ["SMTP:SMTP_ENABLE_SSL"] = "false", ["SMTP:FROM_NAME"] = "Back end", ["SMTP:FROM_EMAIL"] = "noreply@example.com"
            };
            foreach (var (key, value) in overrides)
            {
                settings[key] = value;
            }
            return new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
        }

        /// <summary>
        /// Waits up to ten seconds for any mail, then returns the last space-separated word of the
        /// newest mail's first body part. For example, "Your code is 4821" gives "4821". If nothing
        /// arrived, Last throws.
        /// </summary>
        public string LastMailWord()
        {
            SpinWait.SpinUntil(() => Smtp.ReceivedEmailCount > 0, 10000);
            return Smtp.ReceivedEmail.Last().MessageParts[0].BodyData.Trim().Split(' ').Last();
        }

        public void Dispose()
        {
            UnitOfWork.Dispose();
            Smtp.Dispose();
            // Pooled SQLite connections can keep test.db open, so the pools are cleared before the
            // folder is deleted.
            SqliteConnection.ClearAllPools();
            Directory.Delete(Folder, true);
        }
    }
}
