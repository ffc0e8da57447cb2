/*
 * Declares no members, so implementers share only this type.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    public interface IRptItemDetail
    {
    }
}
