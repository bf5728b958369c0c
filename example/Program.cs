/*
 * Builds configuration from appsettings.json in the executable's folder and wires the services by
 * hand around one shared UnitOfWork. It then runs schema.sql and signs up a customer whose name
 * and login are args[0] and whose password is args[1]. It signs that customer in, and only when
 * sign-in returns data does it issue a JWT and validate it back.
 */
using CYRAREL.SELNOVIA.Infrastructure.Implementations;
using CYRAREL.SELNOVIA.Infrastructure.Implementations.Business;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using Microsoft.Extensions.Configuration;

var configuration = new ConfigurationBuilder().SetBasePath(AppContext.BaseDirectory).AddJsonFile("appsettings.json").Build();
var logger = new NLogger();
var utility = new UtilityFunctionsService(configuration, logger);
var jwt = new JWTService(configuration, logger);
using var unitOfWork = new UnitOfWork(configuration);
var administration = new AdministrationService(unitOfWork, utility, configuration);
var site = new SiteService(unitOfWork, utility, configuration);
var core = new CoreService(unitOfWork, utility);
var catalogue = new CatalogueService(unitOfWork, utility);
// The schema script runs through the shared unit of work before any service call touches a table.
unitOfWork.MenuRepository.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));

// On a repeat run with the same login, sign-up reports Conflict, but sign-in can still succeed if
// the password matches.
var signUp = site.SignUp(new CustomerSignupRequest { Name = args[0], LoginId = args[0], Password = args[1] });
Console.WriteLine($"Sign-up: {signUp.StatusCode} {signUp.Data?.LoginId}");
var signIn = site.SignIn(new CustomerSignInRequest { LoginId = args[0], Password = args[1] });
Console.WriteLine($"Sign-in: {signIn.StatusCode} {signIn.Data?.Name}");
// A failed sign-in leaves Data null, so the program ends here without building a token.
if (signIn.Data == null)
{
    return;
}
var token = jwt.BuildToken(new UserInfoResponse { Name = signIn.Data.Name, LoginId = signIn.Data.LoginId, Type = "Customer", Designation = string.Empty });
Console.WriteLine($"Token: {token.Token} (expires {token.Expiry})");
var user = jwt.ValidateToken(token.Token);
Console.WriteLine($"Validated: {user.LoginId} {user.Name} {user.Type}");
