// Stand-in declaration until the issue of its jobs brings Entities/RptItemSaleSummary.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using System;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptItemSaleSummaryComposite : RptComposite<IRptItemSaleSummary>, IRptItemSaleSummaryComposite
    {
    }
}
