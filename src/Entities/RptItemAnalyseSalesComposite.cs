/*
 * RptComposite specialised to item sales analysis rows; it adds nothing beyond its marker
 * interface.
 */
using System;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptItemAnalyseSalesComposite : RptComposite<IRptItemAnalyseSales>, IRptItemAnalyseSalesComposite
    {
    }
}
