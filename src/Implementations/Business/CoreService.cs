/*
 * Serves shared back-office data: the Libraries hierarchy, menus, contacts, appointments, blog
 * posts, customers and estimates. Single-table writes go straight to the repositories, treating Id
 * 0 as an insert. Joined reads build SQL from the constant fragments and run it through List,
 * which wraps GetCustomList in a Response. The estimate reads reuse SiteService's query so that
 * both services return the same shape.
 */
using CYRAREL.SELNOVIA.Core.Common;
using CYRAREL.SELNOVIA.Infrastructure.Interfaces;
using CYRAREL.SELNOVIA.Infrastructure.Interfaces.Business;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using Dapper;
using System.Net;

namespace CYRAREL.SELNOVIA.Infrastructure.Implementations.Business
{
    public class CoreService : ICoreService
    {
        /// <summary>
        /// Self-joins up to five ancestor levels, and IFNULL turns a missing ancestor into an empty
        /// string. For a city under a state under a country, Parent1 is the state name, Parent2 the
        /// country name, and Parent3 to Parent5 are empty. Ancestors beyond five levels are not
        /// returned. Callers may append further AND conditions.
        /// </summary>
        private const string LibrariesSql = "SELECT l.*, IFNULL(p1.Name, '') AS Parent1, IFNULL(p2.Name, '') AS Parent2, IFNULL(p3.Name, '') AS Parent3, "
            + "IFNULL(p4.Name, '') AS Parent4, IFNULL(p5.Name, '') AS Parent5 FROM Libraries l LEFT JOIN Libraries p1 ON p1.Id = l.ParentId "
            + "LEFT JOIN Libraries p2 ON p2.Id = p1.ParentId LEFT JOIN Libraries p3 ON p3.Id = p2.ParentId "
            + "LEFT JOIN Libraries p4 ON p4.Id = p3.ParentId LEFT JOIN Libraries p5 ON p5.Id = p4.ParentId WHERE l.LibraryType = @libraryType";
        /// <summary>
        /// Ends in "WHERE ", so every caller must append a condition. LEFT JOINs keep appointments
        /// whose physician or patient row is missing, with null names.
        /// </summary>
        private const string AppointmentsSql = "SELECT a.*, u.Name AS PhysicianName, c.Name AS PatientName FROM Appointments a "
            + "LEFT JOIN Users u ON u.Id = a.PhysicianId LEFT JOIN Customers c ON c.Id = a.PatientId WHERE ";

        private readonly IUnitOfWork _unitOfWork;
        private readonly IUtilityFunctions _utility;

        public CoreService(IUnitOfWork unitOfWork, IUtilityFunctions utility)
        {
            _unitOfWork = unitOfWork;
            _utility = utility;
        }

        public Response<bool> CreateOrUpdateLibrary(LibraryRequest request)
        {
            var library = new Libraries { Id = request.Id, LibraryType = request.LibraryType, Name = request.Name, ParentId = request.ParentId, Status = request.Status };
            // A positive result from Add counts as success on insert; otherwise Update's result is
            // returned.
            return new Response<bool> { Data = request.Id == 0 ? _unitOfWork.LibraryRepository.Add(library) > 0 : _unitOfWork.LibraryRepository.Update(library) };
        }

        public Response<bool> DeleteLibrary(long id)
        {
            // Loads the row first, so an unknown id gives NotFound instead of a delete call.
            var library = _unitOfWork.LibraryRepository.Get(id);
            if (library == null)
            {
                return new Response<bool> { StatusCode = HttpStatusCode.NotFound };
            }
            _unitOfWork.LibraryRepository.Delete(library);
            return new Response<bool> { Data = true };
        }

        public Response<IList<LibraryResponse>> GetLibraries(LibraryTypes libraryType) =>
            List<LibraryResponse>(LibrariesSql, new { libraryType });

        /// <summary>
        /// Narrows the same query to direct children of parentId within the given type.
        /// </summary>
        public Response<IList<LibraryResponse>> GetLibraries(LibraryTypes libraryType, long parentId) =>
            List<LibraryResponse>(LibrariesSql + " AND l.ParentId = @parentId", new { libraryType, parentId });

        public Response<IList<Menus>> GetMenus() =>
            new Response<IList<Menus>> { Data = _unitOfWork.MenuRepository.GetAll().OrderBy(m => m.SortOrder).ToList() };

        public Response<long> CreateOrUpdateContact(ContactRequest request)
        {
            var contact = new Contacts { Id = request.Id, EntityId = request.EntityId, Name = request.Name, Email = request.Email, Phone = request.Phone, Status = request.Status };
            // Insert returns the new id from Add. Update returns the request's Id, without using
            // Update's result.
            if (request.Id == 0)
            {
                return new Response<long> { Data = _unitOfWork.ContactsRepository.Add(contact) };
            }
            _unitOfWork.ContactsRepository.Update(contact);
            return new Response<long> { Data = request.Id };
        }

        public Response<bool> DeleteContact(long id)
        {
            // Only the Id is set on the row passed to Delete. True is returned without checking
            // that a row existed.
            _unitOfWork.ContactsRepository.Delete(new Contacts { Id = id });
            return new Response<bool> { Data = true };
        }

        public Response<IList<Contacts>> GetContacts(long entityId) =>
            new Response<IList<Contacts>> { Data = _unitOfWork.ContactsRepository.GetAll(c => c.EntityId == entityId).ToList() };

        public Response<bool> CreateOrUpdateAppointment(AppointmentRequest request)
        {
            var appointment = new Appointments { Id = request.Id, PhysicianId = request.PhysicianId, PatientId = request.PatientId, AppointmentAt = request.AppointmentTime, Instructions = request.Instructions, Status = request.Status };
            return new Response<bool> { Data = request.Id == 0 ? _unitOfWork.AppointmentsRepository.Add(appointment) > 0 : _unitOfWork.AppointmentsRepository.Update(appointment) };
        }

        /// <summary>
        /// BETWEEN includes both ends, so appointments exactly at dtFrom or dtTo are returned.
        /// </summary>
        public Response<IList<AppointmentResponse>> GetAppointments(DateTime dtFrom, DateTime dtTo) =>
            List<AppointmentResponse>(AppointmentsSql + "a.AppointmentAt BETWEEN @dtFrom AND @dtTo", new { dtFrom, dtTo });

        /// <summary>
        /// Both ids must match; this returns one patient's appointments with one physician.
        /// </summary>
        public Response<IList<AppointmentResponse>> GetAppointments(long patientId, long physicianId) =>
            List<AppointmentResponse>(AppointmentsSql + "a.PatientId = @patientId AND a.PhysicianId = @physicianId", new { patientId, physicianId });

        public Response<bool> CreateOrUpdateBlogPost(BlogPostRequest request)
        {
            var post = new BlogPosts
            {
                Id = request.Id, Title = request.Title, Link = request.Link, ContentDetail = request.ContentDetail, CategoryGroupId = request.CategoryGroupId,
                Tags = request.Tags, IsPublished = request.IsPublished, Author = request.Author, Status = request.Status, PostDate = request.PostDate,
                SortOrder = request.SortOrder, BackgroundImage = request.BackgroundImage
            };
            return new Response<bool> { Data = request.Id == 0 ? _unitOfWork.BlogPostsRepository.Add(post) > 0 : _unitOfWork.BlogPostsRepository.Update(post) };
        }

        public Response<IList<BlogPostResponse>> GetBlogPosts(string webRootPath)
        {
            var posts = _unitOfWork.GetCustomList<BlogPostResponse>("SELECT * FROM BlogPosts ORDER BY SortOrder").ToList();
            foreach (var post in posts)
            {
                // Tags are split on commas into trimmed, non-empty entries; a null Tags gives an
                // empty list.
                post.TagsList = (post.Tags ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
                // The stored path is kept before BackgroundImage is overwritten with the file's
                // base64 content.
                post.BackgroundImageRelativeUrl = post.BackgroundImage;
                post.BackgroundImage = _utility.ReadFile(post.BackgroundImage, webRootPath).FileBase64;
            }
            return new Response<IList<BlogPostResponse>> { Data = posts };
        }

        public Response<IList<Customers>> GetCustomers() =>
            new Response<IList<Customers>> { Data = _unitOfWork.CustomersRepository.GetAll().ToList() };

        /// <summary>
        /// userId is compared with the estimate's LoginId column.
        /// </summary>
        public Response<IList<EstimateResponse>> GetCustomerEstimates(string userId) =>
            List<EstimateResponse>(SiteService.EstimatesSql + " WHERE e.LoginId = @userId", new { userId });

        /// <summary>
        /// A null parameter object with no WHERE clause returns every estimate.
        /// </summary>
        public Response<IList<EstimateResponse>> GetEstimates() => List<EstimateResponse>(SiteService.EstimatesSql, null);

        public Response<bool> UpdateEstimateStatus(long estimateId, string estimateStatus)
        {
            var estimate = _unitOfWork.EstimatesRepository.Get(estimateId);
            if (estimate == null)
            {
                return new Response<bool> { StatusCode = HttpStatusCode.NotFound };
            }
            estimate.Status = estimateStatus;
            // The status string is stored as given, with no check against a set of allowed values.
            return new Response<bool> { Data = _unitOfWork.EstimatesRepository.Update(estimate) };
        }

        private Response<IList<T>> List<T>(string sql, object parameters) where T : class =>
            new Response<IList<T>> { Data = _unitOfWork.GetCustomList<T>(new CommandDefinition(sql, parameters)).ToList() };
    }
}
