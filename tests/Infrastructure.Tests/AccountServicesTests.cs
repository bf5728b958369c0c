using CYRAREL.SELNOVIA.Infrastructure.Implementations;
using CYRAREL.SELNOVIA.Infrastructure.Implementations.Business;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using System.Net;

namespace CYRAREL.SELNOVIA.Infrastructure.Tests
{
    public class AccountServicesTests : IDisposable
    {
        private const string Staff = "staff@example.com";
        private const string Customer = "cleo@example.com";
        private readonly TestBackEnd _backEnd = new TestBackEnd();
        private readonly AdministrationService _admin;
        private readonly SiteService _site;

        public AccountServicesTests()
        {
            _admin = new AdministrationService(_backEnd.UnitOfWork, _backEnd.Utility, _backEnd.Configuration);
            _site = new SiteService(_backEnd.UnitOfWork, _backEnd.Utility, _backEnd.Configuration);
            var salt = Guid.NewGuid().ToString("N");
            _backEnd.UnitOfWork.UsersRepository.Add(new Users { LoginId = Staff, Name = "Sam", Designation = "Manager", RoleId = 1, Type = "Staff", PasswordSalt = salt, Password = _backEnd.Utility.Encrypt(salt, "pass1") });
        }

        public void Dispose() => _backEnd.Dispose();

        private Response<UserInfoResponse> StaffSignIn(string password, string loginId = Staff) =>
            _admin.SignIn(new SignInRequest { LoginId = loginId, Password = password });

        private Response<CustomerInfoResponse> CustomerSignIn(string password, string loginId = Customer) =>
            _site.SignIn(new CustomerSignInRequest { LoginId = loginId, Password = password });

        private long SignUp() => _site.SignUp(new CustomerSignupRequest { Name = "Cleo", LoginId = Customer, Phone = "123", Password = "pw" }).Data.Id;

        private string MailedWord() => _backEnd.LastMailBody().Trim().Split(' ').Last();

        [Fact]
        public void SignedInStaffGetsAToken()
        {
            var jwt = new JWTService(_backEnd.Configuration, new NLogger());

            var user = jwt.ValidateToken(jwt.BuildToken(StaffSignIn("pass1").Data).Token);

            Assert.Equal((Staff, "Sam", "Manager", "Staff"), (user.LoginId, user.Name, user.Designation, user.Type));
        }

        [Fact]
        public void MailedResetKeySetsANewStaffPassword()
        {
            Assert.True(_admin.ForgotPassword(Staff).Data);

            Assert.True(_admin.ForgotPassword(new ForgotPasswordRequest { LoginId = Staff, Password = "pass2", PasswordResetKey = MailedWord() }).Data);

            Assert.Equal(HttpStatusCode.OK, StaffSignIn("pass2").StatusCode);
        }

        [Fact]
        public void StaffProfileUpdateChangesNameAndDesignation()
        {
            _admin.UpdateUserProfile(new UserInfoRequest { LoginId = Staff, Name = "Samuel", Designation = "Director" });

            var user = StaffSignIn("pass1").Data;
            Assert.Equal(("Samuel", "Director"), (user.Name, user.Designation));
        }

        [Fact]
        public void RolesAreCreatedUpdatedAndListed()
        {
            _admin.CreateUpdateRole(new RoleRequest { Name = "Editor", Status = true });
            var id = _admin.GetRoles().Data.Single().Id;

            _admin.CreateUpdateRole(new RoleRequest { Id = id, Name = "Chief editor", Status = true });

            Assert.Equal("Chief editor", _admin.GetRoles().Data.Single().Name);
        }

        [Fact]
        public void SettingPermissionsReplacesOnlyThatRolesOldOnes()
        {
            _admin.CreateRolePermissions(new List<RolePermissionRequest> { new() { RoleId = 1, MenuId = 1 }, new() { RoleId = 2, MenuId = 1 } });

            _admin.CreateRolePermissions(new List<RolePermissionRequest> { new() { RoleId = 1, MenuId = 2, AllowView = true } });

            var permission = _admin.GetRolePermissions(1).Data.Single();
            Assert.Equal((2, true), (permission.MenuId, permission.AllowView));
            Assert.Single(_admin.GetRolePermissions(2).Data);
        }

        [Fact]
        public void CustomerSignsUpSignsInAndUpdatesTheProfile()
        {
            var id = SignUp();
            Assert.Equal("Cleo", CustomerSignIn("pw").Data.Name);

            _site.UpdateProfile(new CustomerSignupRequest { Name = "Cleo B", Phone = "456" }, id);

            var profile = _site.GetProfile(Customer).Data;
            Assert.Equal(("Cleo B", "456", null), (profile.Name, profile.Phone, profile.Password));
        }

        [Fact]
        public void CustomerListsOwnEstimatesWithTheGroup()
        {
            var groupId = _backEnd.UnitOfWork.CategoryGroupRepository.Add(new CategoryGroups { Name = "Kitchens", Logo = "/CategoryGroups/k.png" });
            _site.Estimates(new EstimateRequest { LoginId = Customer, CategoryGroupId = groupId, Description = "New kitchen", Status = "New" });
            _site.Estimates(new EstimateRequest { LoginId = "other@example.com", CategoryGroupId = groupId, Description = "Other" });

            var estimate = _site.Estimates(Customer).Data.Single();

            Assert.Equal(("New kitchen", "New", "Kitchens", "/CategoryGroups/k.png"), (estimate.Description, estimate.Status, estimate.CategoryGroupName, estimate.CategoryGroupRelativeUrl));
        }

        [Fact]
        public void MailedCustomerPasswordSignsInAndAGivenSaltIsUsed()
        {
            SignUp();

            _site.ForgotPassword(Customer);
            Assert.Equal(HttpStatusCode.OK, CustomerSignIn(MailedWord()).StatusCode);

            _site.UpdatePassword(Customer, "pw3", Guid.NewGuid().ToString("N"));
            Assert.Equal(HttpStatusCode.OK, CustomerSignIn("pw3").StatusCode);
        }

        [Fact]
        public void ErrorPathsAnswerWithTheirStatus()
        {
            var id = SignUp();
            _admin.ForgotPassword(Staff);

            Assert.Equal(HttpStatusCode.Unauthorized, StaffSignIn("wrong").StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, CustomerSignIn("pw", "nobody@example.com").StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, _admin.ForgotPassword(new ForgotPasswordRequest { LoginId = Staff, Password = "x", PasswordResetKey = "wrong" }).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, _admin.UpdateUserProfile(new UserInfoRequest { LoginId = "nobody@example.com" }).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, _site.UpdateProfile(new CustomerSignupRequest(), id + 1).StatusCode);
            Assert.Equal(HttpStatusCode.Conflict, _site.SignUp(new CustomerSignupRequest { LoginId = Customer, Password = "pw" }).StatusCode);
        }
    }
}
