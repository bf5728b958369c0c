/*
 * Holds one role's view, delete, update and create flags for one menu. CreateRolePermissions takes
 * a list of these.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class RolePermissionRequest
    {
        public int RoleId { get; set; }
        public int MenuId { get; set; }
        public bool AllowView { get; set; }
        public bool AllowDelete { get; set; }
        public bool AllowUpdate { get; set; }
        public bool AllowNew { get; set; }
    }
}
