/*
 * Exercises staff and customer account flows end to end against a fresh TestBackEnd per test,
 * since xUnit creates a new instance of the class for every test and calls Dispose after it. Each
 * test builds services over the same unit of work and drives sign-in, password reset, profile,
 * role, permission and estimate calls. Results are checked mostly through later service calls.
 */
using CYRAREL.SELNOVIA.Infrastructure.Implementations;
using CYRAREL.SELNOVIA.Infrastructure.Implementations.Business;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using System.Net;

namespace CYRAREL.SELNOVIA.Infrastructure.Tests
{
    public class AccountServicesTests : IDisposable
    {
        private const string Staff = "staff@example.com";
        private const string Customer = "cleo@example.com";
        private readonly TestBackEnd _backEnd = new TestBackEnd();

        public AccountServicesTests()
        {
            var salt = Guid.NewGuid().ToString("N");
            // Seeds one staff user whose stored password is Encrypt(salt, "pass1") with a random
            // salt, so SignIn with pass1 succeeds and any other password fails.
            _backEnd.UnitOfWork.UsersRepository.Add(new Users { LoginId = Staff, Name = "Sam", Designation = "Manager", Type = "Staff", PasswordSalt = salt, Password = _backEnd.Utility.Encrypt(salt, "pass1") });
        }

        public void Dispose() => _backEnd.Dispose();

        /// <summary>
        /// A new service is built on every read, all sharing the backend's unit of work, so state
        /// carries over between calls.
        /// </summary>
        private AdministrationService Admin => new AdministrationService(_backEnd.UnitOfWork, _backEnd.Utility, _backEnd.Configuration);

        private SiteService Site => new SiteService(_backEnd.UnitOfWork, _backEnd.Utility, _backEnd.Configuration);

        private HttpStatusCode StaffSignIn(string password) => Admin.SignIn(new SignInRequest { LoginId = Staff, Password = password }).StatusCode;

        private HttpStatusCode CustomerSignIn(string password, string loginId = Customer) =>
            Site.SignIn(new CustomerSignInRequest { LoginId = loginId, Password = password }).StatusCode;

        /// <summary>
        /// Signs up the fixed customer with password pw and returns the new customer's Id.
        /// </summary>
        private long SignUp() => Site.SignUp(new CustomerSignupRequest { Name = "Cleo", LoginId = Customer, Phone = "1", Password = "pw" }).Data.Id;

        [Fact]
        public void SignedInStaffGetsAToken()
        {
            var jwt = new JWTService(_backEnd.Configuration, new NLogger());

            // The token built from the sign-in result must decode back to the same login, name,
            // designation and type.
            var user = jwt.ValidateToken(jwt.BuildToken(Admin.SignIn(new SignInRequest { LoginId = Staff, Password = "pass1" }).Data).Token);

            Assert.Equal((Staff, "Sam", "Manager", "Staff"), (user.LoginId, user.Name, user.Designation, user.Type));
        }

        [Fact]
        public void MailedResetKeySetsANewStaffPassword()
        {
            // The first call issues a reset key; the test reads it back with LastMailWord and uses
            // it to set pass2.
            Admin.ForgotPassword(Staff);

            Assert.True(Admin.ForgotPassword(new ForgotPasswordRequest { LoginId = Staff, Password = "pass2", PasswordResetKey = _backEnd.LastMailWord() }).Data);
            Assert.Equal(HttpStatusCode.OK, StaffSignIn("pass2"));
        }

        [Fact]
        public void StaffProfileUpdateChangesNameAndDesignation()
        {
            Admin.UpdateUserProfile(new UserInfoRequest { LoginId = Staff, Name = "Samuel", Designation = "Director" });

            var user = Admin.SignIn(new SignInRequest { LoginId = Staff, Password = "pass1" }).Data;
            Assert.Equal(("Samuel", "Director"), (user.Name, user.Designation));
        }

        [Fact]
        public void RolesAreCreatedUpdatedAndListed()
        {
            Admin.CreateUpdateRole(new RoleRequest { Name = "Editor" });

            // Passing the existing Id updates the role in place; Single would throw if a second
            // role had been created.
            Admin.CreateUpdateRole(new RoleRequest { Id = Admin.GetRoles().Data.Single().Id, Name = "Chief editor" });

            Assert.Equal("Chief editor", Admin.GetRoles().Data.Single().Name);
        }

        [Fact]
        public void SettingPermissionsReplacesOnlyThatRolesOldOnes()
        {
            Admin.CreateRolePermissions(new List<RolePermissionRequest> { new() { RoleId = 1, MenuId = 1 }, new() { RoleId = 2, MenuId = 1 } });

            // Only role 1's earlier row (menu 1) is replaced; role 2's row from the first call
            // must survive.
            Admin.CreateRolePermissions(new List<RolePermissionRequest> { new() { RoleId = 1, MenuId = 2, AllowView = true } });

            Assert.Equal((2, true), Admin.GetRolePermissions(1).Data.Select(p => (p.MenuId, p.AllowView)).Single());
            Assert.Single(Admin.GetRolePermissions(2).Data);
        }

        [Fact]
        public void CustomerSignsUpSignsInAndUpdatesTheProfile()
        {
            var id = SignUp();
            Assert.Equal(HttpStatusCode.OK, CustomerSignIn("pw"));

            // The request carries no LoginId, so the customer is found by the id argument; the
            // later profile returns a null Password.
            Site.UpdateProfile(new CustomerSignupRequest { Name = "Cleo B", Phone = "2" }, id);

            var profile = Site.GetProfile(Customer).Data;
            Assert.Equal(("Cleo B", "2", null), (profile.Name, profile.Phone, profile.Password));
        }

        [Fact]
        public void CustomerListsOwnEstimatesWithTheGroup()
        {
            var groupId = _backEnd.UnitOfWork.CategoryGroupRepository.Add(new CategoryGroups { Name = "Kitchens", Logo = "/k.png" });
            Site.Estimates(new EstimateRequest { LoginId = Customer, CategoryGroupId = groupId, Description = "Sink", Status = "New" });
            // An estimate under another login must not show up in this customer's list.
            Site.Estimates(new EstimateRequest { LoginId = "other@example.com", CategoryGroupId = groupId });

            var estimate = Site.Estimates(Customer).Data.Single();

            // The group's Logo path comes back as CategoryGroupRelativeUrl.
            Assert.Equal(("Sink", "New", "Kitchens", "/k.png"), (estimate.Description, estimate.Status, estimate.CategoryGroupName, estimate.CategoryGroupRelativeUrl));
        }

        [Fact]
        public void MailedCustomerPasswordSignsInAndAGivenSaltIsUsed()
        {
            SignUp();

            Site.ForgotPassword(Customer);
            // The mailed word works directly as the new password.
            Assert.Equal(HttpStatusCode.OK, CustomerSignIn(_backEnd.LastMailWord()));

            // The third argument supplies the salt instead of letting the service choose one.
            Site.UpdatePassword(Customer, "pw3", Guid.NewGuid().ToString("N"));
            Assert.Equal(HttpStatusCode.OK, CustomerSignIn("pw3"));
        }

        [Fact]
        public void ErrorPathsAnswerWithTheirStatus()
        {
            var id = SignUp();
            // A reset key is issued first, so the wrong-key check below tests a mismatch rather
            // than a missing key.
            Admin.ForgotPassword(Staff);

            Assert.Equal(HttpStatusCode.Unauthorized, StaffSignIn("wrong"));
            // An unknown login answers Unauthorized, the same as a wrong password.
            Assert.Equal(HttpStatusCode.Unauthorized, CustomerSignIn("pw", "nobody@example.com"));
            Assert.Equal(HttpStatusCode.Unauthorized, Admin.ForgotPassword(new ForgotPasswordRequest { LoginId = Staff, PasswordResetKey = "wrong" }).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Admin.UpdateUserProfile(new UserInfoRequest { LoginId = "nobody@example.com" }).StatusCode);
            // Only one customer exists, so id + 1 matches none.
            Assert.Equal(HttpStatusCode.NotFound, Site.UpdateProfile(new CustomerSignupRequest(), id + 1).StatusCode);
            // Signing up an existing LoginId again answers Conflict.
            Assert.Equal(HttpStatusCode.Conflict, Site.SignUp(new CustomerSignupRequest { LoginId = Customer, Password = "pw" }).StatusCode);
        }
    }
}
