// Stand-in declaration until the issue of its job writes the price analysis repository, and deletes this file:
// the inventory service's price analysis job calls it, and its body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public static class PriceAnalysisRepository
    {
        public static IEnumerable<IRptPriceAnalysis> GetPriceAnalysis(IAdapterContext context, RfPriceAnalysisFilterProperties filter)
        {
            throw new NotImplementedException();
        }
    }
}
