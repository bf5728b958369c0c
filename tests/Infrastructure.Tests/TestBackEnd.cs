using CYRAREL.SELNOVIA.Infrastructure.Implementations;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using netDumbster.smtp;

namespace CYRAREL.SELNOVIA.Infrastructure.Tests
{
    public sealed class TestBackEnd : IDisposable
    {
        public string Folder { get; } = Directory.CreateTempSubdirectory().FullName;
        public SimpleSmtpServer Smtp { get; } = netDumbster.smtp.Configuration.Configure().WithRandomPort().Build();
        public IConfiguration Configuration { get; }
        public UnitOfWork UnitOfWork { get; }
        public UtilityFunctionsService Utility { get; }

        public TestBackEnd()
        {
            Configuration = TestSetup.Configuration(
                ("ConnectionStrings:DefaultConnection", $"Data Source={Path.Combine(Folder, "test.db")}"),
                ("SMTP:SMTP_PORT", Smtp.Configuration.Port.ToString()));
            UnitOfWork = new UnitOfWork(Configuration);
            UnitOfWork.MenuRepository.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
            Utility = new UtilityFunctionsService(Configuration, new NLogger());
        }

        public string LastMailBody()
        {
            SpinWait.SpinUntil(() => Smtp.ReceivedEmailCount > 0, 10000);
            return Smtp.ReceivedEmail.Last().MessageParts[0].BodyData;
        }

        public void Dispose()
        {
            UnitOfWork.Dispose();
            Smtp.Dispose();
            SqliteConnection.ClearAllPools();
            Directory.Delete(Folder, true);
        }
    }
}
