using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Mappings;
using VALNEVIK.Huxley.Report.Services.Entities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// Declares no members, so instances carry no state or behaviour.
    /// </summary>
    public class ProfitAndLossAccrualRepository
    {
    }
}
