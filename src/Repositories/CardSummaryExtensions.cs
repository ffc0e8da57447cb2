using Harmony.Data.BrightSword.DataAccess;
using Harmony.Library.Framework.Content;
using Huxley.Core.Metadata;
using Huxley.DataAccessLayer.IODataSource;
using VALNEVIK.Huxley.API.BankTransaction;
using VALNEVIK.Huxley.API.Contacts;
using VALNEVIK.Huxley.API.Core.Entities;
using VALNEVIK.Huxley.API.Inventory;
using VALNEVIK.Huxley.API.Reporting.Entities;
using VALNEVIK.Huxley.API.Sale;
using VALNEVIK.Huxley.Common.Utility.Logger;
using VALNEVIK.Huxley.Companyfile.Services.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.CollectionClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.Persistence.CustomRelationship;
using VALNEVIK.Huxley.Presentation.API.Reporting;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.Reports;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Reports;
using VALNEVIK.Huxley.Services.Reporting;
using VALNEVIK.Huxley.Utility;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using SD.LLBLGen.Pro.QuerySpec.SelectExpressions.Aggregates;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using SD.LLBLGen.Pro.QuerySpec.SelectExpressions;
using VALNEVIK.Huxley.API.Reporting.Entities.ItemList;
using VALNEVIK.Huxley.API.Reporting.Entities.PriceList;
using VALNEVIK.Huxley.API.Inventory.Entities;
using VALNEVIK.Huxley.API.BankTransaction.Entities;
using VALNEVIK.Huxley.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.API.Reporting.Reports.Inventory.PriceList;
using VALNEVIK.Huxley.API.Sale.Entities;
using VALNEVIK.Huxley.API.Reporting.Reports.Sales.TaxCodeSummary;
using VALNEVIK.Huxley.API.Reporting.Reports.Employee.CommandManager.Pay;
using VALNEVIK.Huxley.API.Reporting.Reports.Employee;
using VALNEVIK.Huxley.API.Reporting.Reports.ExpenseCategory.CommandManager.AnalyseExpenseCategory;
using VALNEVIK.Huxley.API.Reporting.Reports.ExpenseAccount.CommandManager;
using VALNEVIK.Huxley.API.Reporting.Sales.RecurringInvoices;
using VALNEVIK.Huxley.API.Reporting.Reports.CommandManager.Cards;
using VALNEVIK.Huxley.API.Reporting.Reports.Inventory.CommandManager.Reorder;
using VALNEVIK.Huxley.API.Reporting.Reports.Sales.CommandManager.Invoice;
using VALNEVIK.Huxley.API.Reporting.Reports.Project;
using VALNEVIK.Huxley.API.Print;
using VALNEVIK.Huxley.API.Sale.Entities.Sale;
using VALNEVIK.Huxley.API.Reporting.Reports.Sales.CommandManager;
using VALNEVIK.Huxley.API.Reporting.Reports.Purchase;
using VALNEVIK.Huxley.API.Reporting.Reports.Contacts;
using VALNEVIK.Huxley.API.Reporting.Reports.CommandManager.Company;
using VALNEVIK.Huxley.Report.API.Reports.FilterProperties;
using VALNEVIK.Huxley.API.Contacts.Entities;
using VALNEVIK.Huxley.API.Reporting.Reports.ExpenseAccount;
using VALNEVIK.Huxley.API.Reporting.Reports.ExpenseCategory;
using VALNEVIK.Huxley.API.Reporting.Reports.ExpenseCategory.CommandManager;
using VALNEVIK.Huxley.Domain.LLBLGen.CollectionClasses.Partials;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using VALNEVIK.Huxley.Domain.CommonLedger.Dtos;
using Huxley.Core.Services.Logging;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Cards;
using VALNEVIK.Huxley.Presentation.DomainAlias.Company;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// In-place fix-ups applied to card summary lists after they are fetched.
    /// </summary>
    static class CardSummaryExtensions
    {
        /// <summary>
        /// Overwrites Identifier only for cards whose id is in cardTags. The others keep their
        /// existing value. The cast assumes every matching entry is a concrete RptCardSummary, and
        /// it throws InvalidCastException otherwise.
        /// </summary>
        public static IList<IRptCardSummary> FixupCardTypeIdentifiers(this IList<IRptCardSummary> result, Dictionary<int, string> cardTags)
        {
            foreach (var card in result.Where(a => cardTags.ContainsKey(a.Id)))
            {
                ((RptCardSummary)card).Identifier = cardTags[card.Id];
            }

            // The same list is returned after being changed in place, so calls can be chained.
            return result;
        }

        /// <summary>
        /// Inner keys 0, 1 and 2 fill CustomList1, 2 and 3. Unlike the item projector, a missing
        /// slot keeps the card's current value instead of setting it to null.
        /// </summary>
        public static IList<IRptCardSummary> FixupCustomListValues(this IList<IRptCardSummary> result, IDictionary<int, Dictionary<int, string>> customListValues)
        {
            // Cards with no entry in customListValues are left untouched.
            foreach (var card in result.Where(a => customListValues.ContainsKey(a.Id)))
            {
                var i = card.Id;
                if (customListValues[i].ContainsKey(0))
                {
                    card.CustomList1 = customListValues[i][0];
                }
                if (customListValues[i].ContainsKey(1))
                {
                    card.CustomList2 = customListValues[i][1];
                }
                if (customListValues[i].ContainsKey(2))
                {
                    card.CustomList3 = customListValues[i][2];
                }
            }
            return result;
        }
    }
}
