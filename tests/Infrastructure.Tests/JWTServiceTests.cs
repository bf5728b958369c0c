/*
 * Checks that a token from BuildToken validates back to the same user's identity fields. It also
 * checks that ValidateToken throws when the signing secret differs or when the payload has been
 * swapped.
 */
using CYRAREL.SELNOVIA.Infrastructure.Implementations;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;

namespace CYRAREL.SELNOVIA.Infrastructure.Tests
{
    public class JWTServiceTests
    {
        private static JWTService Service(string secret) =>
            new JWTService(TestBackEnd.Settings(("JWT:Secret", secret)), new NLogger());

        [Fact]
        public void TokenValidatesBackToItsUserAndRefusesAnotherSecretOrAlteration()
        {
            var service = Service(TestBackEnd.Secret);
            var user = new UserInfoResponse { LoginId = "ann@example.com", Name = "Ann", Type = "Staff", Designation = "Manager", Role = 2 };
            var token = service.BuildToken(user).Token;

            var back = service.ValidateToken(token);

            Assert.Equal((user.LoginId, user.Name, user.Type, user.Designation), (back.LoginId, back.Name, back.Type, back.Designation));
            Assert.Throws<Exception>(() => Service(new string('x', 40)).ValidateToken(token));
            var other = service.BuildToken(new UserInfoResponse { LoginId = "eve@example.com", Name = "Eve", Type = "Staff", Designation = "Admin" }).Token;
            var parts = token.Split('.');
            // Splicing the other token's payload between this token's header and signature keeps
            // the token well-formed, but its signature no longer matches, so validation must
            // throw.
            Assert.Throws<Exception>(() => service.ValidateToken(parts[0] + "." + other.Split('.')[1] + "." + parts[2]));
        }
    }
}
