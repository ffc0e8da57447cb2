/*
 * Computes per-card transaction amounts for customers and suppliers and builds card summary rows.
 * For the amounts it runs one event-level query and two event-line queries, then merges the three
 * results into one sum per card id. For the summaries, optional lookups for tags, custom lists,
 * custom fields and addresses are fetched first into in-memory dictionaries, which the main card
 * projection then reads. Static formatters turn a card's name parts and payment terms into display
 * text.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Cards;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using Utilities = VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using FieldFactory = VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses.CardFields;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static partial class CardHelper
    {
        #region Private
        /// <summary>
        /// One card-id and amount pair; several pairs may share an Id until GetCombinedTotals
        /// merges them.
        /// </summary>
        internal class CardTotal
        {
            public int Id { get; set; }
            public decimal Total { get; set; }
        }

        /// <summary>
        /// Each flag enables one extra lookup query in GetCardSummary; a false flag leaves the
        /// matching summary fields null or empty.
        /// </summary>
        internal class CardSummaryOptions
        {
            public bool IncludeCardTag { get; set; }
            public bool IncludeCustomListValue { get; set; }
            public bool IncludeCustomFieldValue { get; set; }
            public bool IncludeAddress { get; set; }
        }

        /// <summary>
        /// Concatenates both lists and sums by Id, so a card that appears in several rows ends up
        /// with one entry. Example: {5:100} and {5:-20, 7:30} give {5:80, 7:30}. Empty inputs give
        /// an empty dictionary.
        /// </summary>
        private static Dictionary<int, decimal> GetCombinedTotals(IEnumerable<CardTotal> eventTotals, IEnumerable<CardTotal> eventLineTotals)
        {
            // Combines results of eventTotals and eventLineTotals into a single summed table
            return eventTotals.Concat(eventLineTotals)
                .GroupBy(r => r.Id, r => r.Total)
                .Select(grp => new { CardId = grp.Key, Total = grp.Sum() })
                .ToDictionary(x => x.CardId, x => x.Total);
        }
        #endregion

        #region Repository
        public static IDictionary<int, decimal> GetCustomerTransactionAmount(
            IDataAccessAdapter adapter,
            QueryFactory factory,
            IPredicate datePredicate)
        {
            // Limits the line queries to customer invoice and credit note card-account line types.
            var predicateCustFilter = new PredicateExpression();
            predicateCustFilter.Add(
                (BusinessEventLineFields.Type == BusinessEventLineTypes.CustomerInvoiceCardAccount |
                  BusinessEventLineFields.Type == BusinessEventLineTypes.CustomerCreditNoteCardAccount));

            // Event-level totals for invoices and credit notes; receipts and general receipts are
            // read at line level below, with the flag true for receipts and false for general
            // receipts.
            var eventTotals = GetEventTotals(adapter, factory, datePredicate, BusinessEventOfType.CustomerInvoice, BusinessEventOfType.CustomerCreditNote);
            var cashEventLineTotals = GetEventLineTotals(adapter, factory, datePredicate, predicateCustFilter, BusinessEventOfType.CustomerReceipt, true);
            var nonCashEventLineTotals = GetEventLineTotals(adapter, factory, datePredicate, predicateCustFilter, BusinessEventOfType.CustomerGeneralReceipt, false);

            // Both line-level sets are merged and then summed with the event totals, so each card
            // gets one figure.
            var combinedTotals = cashEventLineTotals.Concat(nonCashEventLineTotals);
            return GetCombinedTotals(eventTotals, combinedTotals);
        }

        /// <summary>
        /// Mirrors the customer version, using supplier invoice, debit note, payment and general
        /// payment types.
        /// </summary>
        public static IDictionary<int, decimal> GetSupplierTransactionAmount(
            IDataAccessAdapter adapter,
            QueryFactory factory,
            IPredicate datePredicate)
        {
            var predicateSupplierFilter = new PredicateExpression();
            predicateSupplierFilter.Add(
                (BusinessEventLineFields.Type == BusinessEventLineTypes.SupplierInvoiceCardAccount |
                  BusinessEventLineFields.Type == BusinessEventLineTypes.SupplierDebitNoteCardAccount));

            var eventTotals = GetEventTotals(adapter, factory, datePredicate, BusinessEventOfType.SupplierInvoice, BusinessEventOfType.SupplierDebitNote);
            var cashEventLineTotals = GetEventLineTotals(adapter, factory, datePredicate, predicateSupplierFilter, BusinessEventOfType.SupplierPayment, true);
            var nonCashEventLineTotals = GetEventLineTotals(adapter, factory, datePredicate, predicateSupplierFilter, BusinessEventOfType.SupplierGeneralPayment, false);

            var combinedTotals = cashEventLineTotals.Concat(nonCashEventLineTotals);
            return GetCombinedTotals(eventTotals, combinedTotals);
        }

        /// <summary>
        /// Runs up to four lookup queries before the main query, because the projector reads them
        /// from memory for each row. A disabled option leaves its dictionary empty, so every lookup
        /// misses.
        /// </summary>
        public static IDictionary<int, IRptCardSummary> GetCardSummary(IDataAccessAdapter adapter,
            QueryFactory factory,
            DynamicQuery<int> cardIdQuery,
            CardSummaryOptions options) 
        {
            var tags = new Dictionary<int, string>();
            if (options.IncludeCardTag)
            {
                tags = GetCardTags(adapter, factory, cardIdQuery);
            }

            IDictionary<int, Dictionary<int, string>> customLists = new Dictionary<int, Dictionary<int, string>>();
            if (options.IncludeCustomListValue)
            {
                customLists = GetCardCustomListValues(adapter, factory, cardIdQuery);
            }

            IDictionary<int, Dictionary<int, string>> customFields = new Dictionary<int, Dictionary<int, string>>();
            if (options.IncludeCustomFieldValue)
            {
                customFields = GetCardCustomFields(adapter, factory, cardIdQuery);
            }

            IDictionary<int, Dictionary<int, IRptAddresses>> addresses = new Dictionary<int, Dictionary<int, IRptAddresses>>();
            if (options.IncludeAddress)
            {
                addresses = GetCardAddresses(adapter, factory, cardIdQuery);
            }

            // When cardIdQuery is null, predicateCard stays null and is passed to Where as is.
            IPredicate predicateCard = null;
            if (cardIdQuery != null)
            {
                var predicateCardExpression = new PredicateExpression();
                predicateCardExpression.Add(
                    CardFields.RecordId.In(cardIdQuery));

                predicateCard = predicateCardExpression;
            }
            // Get indexes in the projector follow the Select order (0 RecordId through 7 Notes),
            // so reordering or inserting a field means updating every index. Custom list and field
            // slots 0, 1 and 2 map to the 1, 2 and 3 properties, and a missing slot yields null.
            var dynamicCardSummaryQuery = factory.Create()
                .Where(predicateCard)
                .Select(FieldFactory.RecordId,
                    FieldFactory.CardType,
                    FieldFactory.CardIdentifier,
                    FieldFactory.Name,
                    FieldFactory.Name2,
                    FieldFactory.CompanyName,
                    FieldFactory.IsIndividual,
                    FieldFactory.Notes)
                .WithProjector(f => new RptCardSummary
                {
                    Id = f.Get<int>(0),
                    Ctype = f.Get<int>(1),
                    CardIdentifier = f.Get<string>(2),
                    Name = f.Get<string>(3),
                    Name2 = f.Get<string>(4),
                    CompanyName = f.Get<string>(5),
                    IsIndividual = f.Get<bool>(6),
                    Notes = f.Get<string>(7),
                    CardAddresses = addresses.ContainsKey(f.Get<int>(0))
                            ? addresses[f.Get<int>(0)]
                            : new Dictionary<int, IRptAddresses>(),
                    CustomList1 = customLists.ContainsKey(f.Get<int>(0)) && customLists[f.Get<int>(0)].ContainsKey(0) ? customLists[f.Get<int>(0)][0] : null,
                    CustomList2 = customLists.ContainsKey(f.Get<int>(0)) && customLists[f.Get<int>(0)].ContainsKey(1) ? customLists[f.Get<int>(0)][1] : null,
                    CustomList3 = customLists.ContainsKey(f.Get<int>(0)) && customLists[f.Get<int>(0)].ContainsKey(2) ? customLists[f.Get<int>(0)][2] : null,
                    CustomField1 = customFields.ContainsKey(f.Get<int>(0)) && customFields[f.Get<int>(0)].ContainsKey(0) ? customFields[f.Get<int>(0)][0] : null,
                    CustomField2 = customFields.ContainsKey(f.Get<int>(0)) && customFields[f.Get<int>(0)].ContainsKey(1) ? customFields[f.Get<int>(0)][1] : null,
                    CustomField3 = customFields.ContainsKey(f.Get<int>(0)) && customFields[f.Get<int>(0)].ContainsKey(2) ? customFields[f.Get<int>(0)][2] : null,
                    Identifier = tags.ContainsKey(f.Get<int>(0)) ? tags[f.Get<int>(0)] : null,
                });

            // Keyed by card RecordId; ToDictionary throws if two rows share an Id.
            return adapter.FetchQuery(dynamicCardSummaryQuery).ToDictionary(k => k.Id, k => (IRptCardSummary)k);
        }

        /// <summary>
        /// Null isIndividual gives an empty string, and false returns companyName unchanged. For
        /// individuals the result is name then name2, with ", " only when both are non-empty.
        /// Example: "B" and "A" give "B, A"; an empty name with "A" gives "A".
        /// </summary>
        public static string GetCardName(bool? isIndividual, string companyName, string name, string name2)
        {
            if(!isIndividual.HasValue) return string.Empty;

            if (isIndividual.Value == false)
            {
                return companyName;
            }

            var comma = !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(name2) ? ", " : string.Empty;

            return string.Format("{0}{1}{2}", name.DefaultWhenBlank(string.Empty), comma, name2.DefaultWhenBlank(string.Empty));
        }

        /// <summary>
        /// Form variant puts name2 first, joined by a single space with no comma. Example: name "B"
        /// and name2 "A" give "A B". An empty name2 falls back to name alone.
        /// </summary>
        public static string GetCardNameInForms(bool? isIndividual, string companyName, string name, string name2)
        {
            if(!isIndividual.HasValue) return string.Empty;

            if (isIndividual.Value == false)
            {
                return companyName;
            }

            if (!string.IsNullOrEmpty(name2))
            {
                return name2 + " " + name.DefaultWhenBlank(string.Empty);
            }

            return name.DefaultWhenBlank(string.Empty);
        }

        /// <summary>
        /// Payment types not listed in the switch return an empty string. Discount and
        /// NumberOfDaysEom render days as day-of-month ordinals, while DiscountEom and NumberOfDays
        /// print raw day counts.
        /// </summary>
        public static string GetCardTerms(TermsPaymentType paymentType,
            double discountForEarlyPayment,
            int numberOfDaysForDiscount,
            int numberOfDaysForBalanceDue)
        {
            var result = string.Empty;

            switch (paymentType)
            {
                case TermsPaymentType.Prepaid:
                    result = "Prepaid";
                    break;
                case TermsPaymentType.Discount:
                    // The format ####0.## drops trailing zeros and rounds to two decimals.
                    // Example: 2.5, 10, 30 give "2.5% 10th Net 30th", and 2.456 prints as "2.46".
                    result = string.Format("{0:####0.##}% {1} Net {2}",
                        discountForEarlyPayment,
                        GetTermsDateOfMonth(numberOfDaysForDiscount),
                        GetTermsDateOfMonth(numberOfDaysForBalanceDue));
                    break;
                case TermsPaymentType.DiscountEom:
                    result = string.Format("{0:####0.##}% {1} Net {2} after EOM",
                        discountForEarlyPayment,
                        (numberOfDaysForDiscount.ToString() == "0") ? "" : numberOfDaysForDiscount.ToString(),
                        (numberOfDaysForBalanceDue.ToString() == "0") ? "" : numberOfDaysForBalanceDue.ToString());
                    break;
                case TermsPaymentType.NumberOfDays:
                    result = string.Format("{0:####0.##}% {1} Net {2}",
                        discountForEarlyPayment,
                        (numberOfDaysForDiscount.ToString() == "0") ? "" : numberOfDaysForDiscount.ToString(),
                        (numberOfDaysForBalanceDue.ToString() == "0") ? "" : numberOfDaysForBalanceDue.ToString());
                    break;
                case TermsPaymentType.NumberOfDaysEom:
                    result = string.Format("{0:####0.##}% {1} Net {2} after EOM",
                        discountForEarlyPayment,
                        GetTermsDateOfMonth(numberOfDaysForDiscount),
                        GetTermsDateOfMonth(numberOfDaysForBalanceDue));
                    break;
                case TermsPaymentType.Cod:
                    result = "C.O.D.";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Values outside 1 to 31 give an empty string, and 31 is shown as "EOM".
        /// </summary>
        internal static string GetTermsDateOfMonth(int numberOfDays)
        {
            if (numberOfDays < 1 || numberOfDays > 31)
                return string.Empty;
            if (numberOfDays == 31)
                return "EOM";
            // The 11 to 13 check must come before the modulo switch; otherwise 11 % 10 = 1 would
            // produce "11st". Example: 22 gives "22nd", 23 gives "23rd" and 12 gives "12th".
            if (numberOfDays >= 11 && numberOfDays <= 13)
                return string.Format("{0}th", numberOfDays);
            switch (numberOfDays % 10)
            {
                case 1:
                    return string.Format("{0}st", numberOfDays);
                case 2:
                    return string.Format("{0}nd", numberOfDays);
                case 3:
                    return string.Format("{0}rd", numberOfDays);
                default:
                    return string.Format("{0}th", numberOfDays);
            }
        }
        #endregion
    }
}
