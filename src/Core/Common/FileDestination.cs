/*
 * Five named values, Blogs through Variants, numbered from zero by default.
 */
namespace CYRAREL.SELNOVIA.Core.Common
{
    public enum FileDestination
    {
        Blogs,
        Categories,
        CategoryGroups,
        Products,
        Variants
    }
}
