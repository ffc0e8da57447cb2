// Stand-in declaration until the issue of its job brings Repositories/Inventory/ItemSalesHistoryRepository.cs into the build, and deletes this file:
// the inventory service's other jobs call it, and its body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.Items;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public partial class ItemSalesHistoryRepository
    {
        public IEnumerable<IRptItemsSalesHistory> GetItemsSalesHistory(IAdapterContext context, RfItemSalesHistoryFilterProperties filterProperties)
        {
            throw new NotImplementedException();
        }
    }
}
