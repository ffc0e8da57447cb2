// Stand-in declaration until the issue of its job brings Repositories/InventoryValueReconciliationRepository.cs into the build, and deletes this file:
// the inventory service's other jobs call it, and its body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal class InventoryValueReconciliationRepository
    {
        public static IEnumerable<IRptInventoryValueReconciliation> GetInventoryValueReconciliation(IAdapterContext context, DateTime asOf)
        {
            throw new NotImplementedException();
        }
    }
}
