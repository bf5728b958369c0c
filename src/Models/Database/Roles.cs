/*
 * Stored role, which has only a name.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class Roles : BaseModel
    {
        public string Name { get; set; }
    }
}
