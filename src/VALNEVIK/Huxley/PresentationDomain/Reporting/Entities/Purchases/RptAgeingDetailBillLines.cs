/*
 * A memberless serializable type, used as the element of the payables ageing bill line list.
 */
using System;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases
{
    [Serializable]
    public class RptAgeingDetailBillLines
    {
    }
}
