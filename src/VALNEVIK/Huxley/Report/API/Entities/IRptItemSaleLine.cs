/*
 * One item sale line that exposes only its amount, as an IAmount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    public interface IRptItemSaleLine
    {
        IAmount Amount { get; }
    }
}
