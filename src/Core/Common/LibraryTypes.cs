/*
 * Library kinds with fixed numbers: Country 1, State 2, City 3.
 */
namespace CYRAREL.SELNOVIA.Core.Common
{
    public enum LibraryTypes
    {
        Country = 1,
        State = 2,
        City = 3
    }
}
