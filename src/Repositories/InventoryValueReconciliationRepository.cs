using VALNEVIK.Huxley.API.Core.WorkingParameter;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Query.AdvanceFilters;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Interfaces.Repositories;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Utilities.Extensions;
using VALNEVIK.Huxley.Utilities.Parser.Expression;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// The inventory value reconciliation repository.
    /// </summary>
    internal class InventoryValueReconciliationRepository
    {
    }
}
