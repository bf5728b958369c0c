using Microsoft.Extensions.Configuration;

namespace CYRAREL.SELNOVIA.Infrastructure.Tests
{
    public static class TestSetup
    {
        public const string Secret = "a-test-secret-of-forty-characters-long!!";

        public static IConfiguration Configuration(params (string Key, string Value)[] overrides)
        {
            var settings = new Dictionary<string, string>
            {
                ["JWT:Secret"] = Secret,
                ["JWT:ValidIssuer"] = "tests",
                ["JWT:EXPIRY_MINUTES"] = "5",
                ["SMTP:SMTP_SERVER"] = "localhost",
                ["SMTP:SMTP_ENABLE_SSL"] = "false",
                ["SMTP:FROM_NAME"] = "Back end",
                ["SMTP:FROM_EMAIL"] = "noreply@example.com"
            };
            foreach (var (key, value) in overrides)
            {
                settings[key] = value;
            }
            return new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
        }
    }
}
