/*
 * Tests the core service for libraries, menus, contacts, appointments, blog posts, customers and
 * estimates against a fresh TestBackEnd per test. Rows are created through the service or seeded
 * straight through repositories, then read back through its listing calls. Ids are taken to start
 * at 1 in each new database.
 */
using CYRAREL.SELNOVIA.Core.Common;
using CYRAREL.SELNOVIA.Infrastructure.Implementations.Business;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using System.Net;

namespace CYRAREL.SELNOVIA.Infrastructure.Tests
{
    public class CoreServiceTests : IDisposable
    {
        private readonly TestBackEnd _backEnd = new TestBackEnd();

        public void Dispose() => _backEnd.Dispose();

        private CoreService Service => new CoreService(_backEnd.UnitOfWork, _backEnd.Utility);

        [Fact]
        public void LibrariesListTheirAncestorsAndAreUpdatedAndDeleted()
        {
            var names = new[] { "Land", "Shire", "Town", "Village" };
            for (var i = 0; i < names.Length; i++)
            {
                // Creates ids 1 to 4, each the child of the one before. Types are i + 1 capped at
                // 3, so Town and Village share a type.
                Service.CreateOrUpdateLibrary(new LibraryRequest { LibraryType = (LibraryTypes)Math.Min(i + 1, 3), Name = names[i], ParentId = i });
            }
            // Filtering by parent 3 leaves only Village. Ancestors come nearest first, and a
            // missing fourth ancestor is an empty string.
            Assert.Equal(("Village", "Town", "Shire", "Land", ""), Service.GetLibraries(LibraryTypes.City, 3).Data.Select(l => (l.Name, l.Parent1, l.Parent2, l.Parent3, l.Parent4)).Single());

            // Renames entry 3 and keeps it under Shire; after Village is deleted it is the only
            // row of its type.
            Service.CreateOrUpdateLibrary(new LibraryRequest { Id = 3, LibraryType = LibraryTypes.City, Name = "City", ParentId = 2 });
            Assert.True(Service.DeleteLibrary(4).Data);

            Assert.Equal(("City", "Shire", "Land"), Service.GetLibraries(LibraryTypes.City).Data.Select(l => (l.Name, l.Parent1, l.Parent2)).Single());
        }

        [Fact]
        public void MenusComeBySortOrder()
        {
            // Inserted out of order, so the listing must sort by SortOrder.
            _backEnd.UnitOfWork.MenuRepository.Add(new Menus { Name = "Second", SortOrder = 2 });
            _backEnd.UnitOfWork.MenuRepository.Add(new Menus { Name = "First", SortOrder = 1 });

            Assert.Equal(new[] { "First", "Second" }, Service.GetMenus().Data.Select(m => m.Name));
        }

        [Fact]
        public void ContactsOfAnEntityAreCreatedUpdatedAndDeleted()
        {
            var id = Service.CreateOrUpdateContact(new ContactRequest { EntityId = 7, Name = "Ann" }).Data;
            // Bob is deleted and Cid belongs to another entity, so only Ann's record remains for
            // entity 7.
            Service.DeleteContact(Service.CreateOrUpdateContact(new ContactRequest { EntityId = 7, Name = "Bob" }).Data);
            Service.CreateOrUpdateContact(new ContactRequest { EntityId = 8, Name = "Cid" });

            Assert.Equal(id, Service.CreateOrUpdateContact(new ContactRequest { Id = id, EntityId = 7, Name = "Anna" }).Data);

            Assert.Equal("Anna", Service.GetContacts(7).Data.Single().Name);
        }

        [Fact]
        public void AppointmentsAreListedByRangeAndByPeopleWithTheirNames()
        {
            // Physician and patient names are resolved from Users and Customers rows.
            var physicianId = _backEnd.UnitOfWork.UsersRepository.Add(new Users { Name = "Dr Who" });
            var patientId = _backEnd.UnitOfWork.CustomersRepository.Add(new Customers { Name = "Pat" });
            var day = new DateTime(2026, 12, 20, 9, 0, 0);
            Service.CreateOrUpdateAppointment(new AppointmentRequest { PhysicianId = physicianId, PatientId = patientId, AppointmentTime = day });
            // Patient 9 has no customer row, yet the appointment is still listed below.
            Service.CreateOrUpdateAppointment(new AppointmentRequest { PhysicianId = physicianId, PatientId = 9, AppointmentTime = day.AddDays(2) });

            // Id 1 updates the first appointment in place and sets its status.
            Service.CreateOrUpdateAppointment(new AppointmentRequest { Id = 1, PhysicianId = physicianId, PatientId = patientId, AppointmentTime = day, Status = "Seen" });

            Assert.Equal(("Seen", "Dr Who", "Pat"), Service.GetAppointments(day, day.AddDays(1)).Data.Select(a => (a.Status, a.PhysicianName, a.PatientName)).Single());
            // Two days later is included, so the upper bound of the range is inclusive.
            Assert.Equal(2, Service.GetAppointments(day, day.AddDays(2)).Data.Count);
            // The two-argument form filters by patient and physician; AppointmentTime comes back
            // as AppointmentAt.
            Assert.Equal(day.AddDays(2), Service.GetAppointments(9, physicianId).Data.Single().AppointmentAt);
        }

        [Fact]
        public void BlogPostsComeBySortOrderWithTagsAndTheirImage()
        {
            File.WriteAllBytes(Path.Combine(_backEnd.Folder, "sky.png"), new byte[] { 9, 8 });
            Service.CreateOrUpdateBlogPost(new BlogPostRequest { Title = "Later", SortOrder = 2 });
            Service.CreateOrUpdateBlogPost(new BlogPostRequest { Title = "Draft", SortOrder = 3 });

            // Id 2 is the Draft post; renumbered to SortOrder 1, it lists first.
            Service.CreateOrUpdateBlogPost(new BlogPostRequest { Id = 2, Title = "First", Tags = "news, ,tips ", SortOrder = 1, BackgroundImage = "/sky.png" });

            var posts = Service.GetBlogPosts(_backEnd.Folder).Data;
            // The image path stays in BackgroundImageRelativeUrl, and bytes 9, 8 come back as
            // CQg=.
            Assert.Equal(("First", "/sky.png", "CQg="), (posts[0].Title, posts[0].BackgroundImageRelativeUrl, posts[0].BackgroundImage));
            // Tags are split on commas, with the blank entry dropped and the trailing space
            // trimmed.
            Assert.Equal(new[] { "news", "tips" }, posts[0].TagsList);
        }

        [Fact]
        public void CustomersAndEstimatesAreListedAndAStatusUpdated()
        {
            var site = new SiteService(_backEnd.UnitOfWork, _backEnd.Utility, _backEnd.Configuration);
            site.SignUp(new CustomerSignupRequest { Name = "Cleo", LoginId = "cleo@example.com", Password = "pw" });
            var groupId = _backEnd.UnitOfWork.CategoryGroupRepository.Add(new CategoryGroups { Name = "Kitchens" });
            site.Estimates(new EstimateRequest { LoginId = "cleo@example.com", CategoryGroupId = groupId });
            // Estimates come from two different logins: GetEstimates lists both, and
            // GetCustomerEstimates lists only Cleo's.
            site.Estimates(new EstimateRequest { LoginId = "other@example.com", CategoryGroupId = groupId });

            // Estimate 1 is Cleo's, so her listing shows the new status.
            Assert.True(Service.UpdateEstimateStatus(1, "Quoted").Data);

            Assert.Equal("Cleo", Service.GetCustomers().Data.Single().Name);
            Assert.Equal(2, Service.GetEstimates().Data.Count);
            Assert.Equal(("Quoted", "Kitchens"), Service.GetCustomerEstimates("cleo@example.com").Data.Select(e => (e.Status, e.CategoryGroupName)).Single());
        }

        [Fact]
        public void UnknownLibraryOrEstimateIsNotFound()
        {
            // On an empty database, id 5 matches nothing.
            Assert.Equal(HttpStatusCode.NotFound, Service.DeleteLibrary(5).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Service.UpdateEstimateStatus(5, "Quoted").StatusCode);
        }
    }
}
