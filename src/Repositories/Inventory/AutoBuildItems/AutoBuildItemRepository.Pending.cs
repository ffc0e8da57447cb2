// Stand-in declaration until the issue of its job brings Repositories/Inventory/AutoBuildItems/AutoBuildItemRepository.cs into the build, and deletes this file:
// the inventory service's other jobs call it, and its body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.Items;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory.AutoBuildItems
{
    public class AutoBuildItemRepository
    {
        public IEnumerable<IRptAutoBuildItem> GetAutoBuildItemList(IAdapterContext context, ComplianceRegion region)
        {
            throw new NotImplementedException();
        }
    }
}
