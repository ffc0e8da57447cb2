/*
 * Item sale summary composite whose Records holds IRptItemSaleSummary rows; it adds nothing.
 */
namespace VALNEVIK.Huxley.Report.API.Entities
{
    public interface IRptItemSaleSummaryComposite : IRptComposite<IRptItemSaleSummary>
    {
    }
}
