/*
 * Stored permission row for a role on a menu, with separate view, delete, update and new flags.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class RolePermissions : BaseModel
    {
        /// <summary>
        /// RoleId and MenuId are int, while BaseModel.Id is long.
        /// </summary>
        public int RoleId { get; set; }
        public int MenuId { get; set; }
        public bool AllowView { get; set; }
        public bool AllowDelete { get; set; }
        public bool AllowUpdate { get; set; }
        public bool AllowNew { get; set; }
    }
}
