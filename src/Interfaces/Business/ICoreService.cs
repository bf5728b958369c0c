/*
 * Declares the business-service contract for libraries, menus, contacts, appointments, blog posts,
 * customers and estimates, and every member wraps its result in Response<T>.
 */
using CYRAREL.SELNOVIA.Core.Common;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;

namespace CYRAREL.SELNOVIA.Infrastructure.Interfaces.Business;

public interface ICoreService
{
    #region Library

    Response<bool> CreateOrUpdateLibrary(LibraryRequest request);

    Response<bool> DeleteLibrary(long id);

    Response<IList<LibraryResponse>> GetLibraries(LibraryTypes libraryType);

    /// <summary>
    /// Overload of the method above that takes an extra parentId besides the LibraryTypes value.
    /// </summary>
    Response<IList<LibraryResponse>> GetLibraries(LibraryTypes libraryType, long parentId);

    Response<IList<Menus>> GetMenus();

    #endregion

    #region Contact

    /// <summary>
    /// Unlike the other CreateOrUpdate members, which return bool, this one returns a long.
    /// </summary>
    Response<long> CreateOrUpdateContact(ContactRequest request);

    Response<bool> DeleteContact(long id);

    Response<IList<Contacts>> GetContacts(long entityId);

    #endregion

    #region Appointment

    Response<bool> CreateOrUpdateAppointment(AppointmentRequest request);

    Response<IList<AppointmentResponse>> GetAppointments(DateTime dtFrom, DateTime dtTo);

    /// <summary>
    /// Overload keyed by two long ids instead of the DateTime pair above.
    /// </summary>
    Response<IList<AppointmentResponse>> GetAppointments(long patientId, long physicianId);

    #endregion

    #region Blog

    Response<bool> CreateOrUpdateBlogPost(BlogPostRequest request);

    /// <summary>
    /// Takes the web root path as a plain string.
    /// </summary>
    Response<IList<BlogPostResponse>> GetBlogPosts(string webRootPath);

    #endregion

   
   

    Response<IList<Customers>> GetCustomers();

    Response<IList<EstimateResponse>> GetCustomerEstimates(string userId);

    Response<IList<EstimateResponse>> GetEstimates();
    /// <summary>
    /// The new status is passed as a free string, not a typed value.
    /// </summary>
    Response<bool> UpdateEstimateStatus(long estimateId,string estimateStatus);
}
