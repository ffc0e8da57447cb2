// Stand-in declaration until the issue of its job brings Repositories/Inventory/AnalyseInventoryDetailRepository.cs into the build, and deletes this file:
// the inventory service's other jobs call it, and its body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public static partial class AnalyseInventoryDetailRepository
    {
        public static IEnumerable<IRptAnalyseInventoryDetail> GetAnalyseInventoryDetail(IAdapterContext context)
        {
            throw new NotImplementedException();
        }
    }
}
