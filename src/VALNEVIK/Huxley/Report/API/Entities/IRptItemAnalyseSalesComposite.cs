/*
 * Item sales analysis composite whose Records holds IRptItemAnalyseSales rows; it adds nothing.
 */
namespace VALNEVIK.Huxley.Report.API.Entities
{
    public interface IRptItemAnalyseSalesComposite : IRptComposite<IRptItemAnalyseSales>
    {
    }
}
