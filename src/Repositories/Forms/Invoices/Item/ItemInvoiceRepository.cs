/*
 * Builds the data for printed item invoices, sale orders and sale quotes. Each public entry point
 * opens a HuxleyAdapter on the context's connection, loads card summaries and, for the full form,
 * item summaries, then picks readers by InvoiceFormType. Every header reader passes its rows
 * through WithCompany; the line readers yield InvoiceLineRow records that ToItemLine turns into
 * form lines. GetPrePrintedItemInvoice then attaches tax lines and item lines to their header by
 * document id and works out the header's quantity totals and subtotals.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.Services.Repositories;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.DatabaseSpecific;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Item;
using VALNEVIK.Huxley.Report.API.FilterProperties.Form;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Base;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Item;
using IFrmInvoiceTaxLine = VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base.IFrmInvoiceTaxLine;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Forms.Invoices.Item
{
    internal static partial class ItemInvoiceRepository
    {
        /// <summary>
        /// Returns headers only for TaxInvoice forms; any other form type gives an empty list.
        /// </summary>
        public static IEnumerable<IFrmItemInvoiceHeader> GetInvoiceHeaders(IAdapterContext context, IFormFilterParameters parameters)
        {
            var formType = parameters.InvoiceFormType;
            var formIds = parameters.FormIds;
            var companyInfo = parameters.CompanyInfo;

            // The adapter is disposed when this block ends, so every query result is materialised
            // with ToList before leaving it.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                var headerList = new List<IFrmItemInvoiceHeader>();
                // A null filter passes no restriction to the card summary, which becomes the
                // lookup the header reader uses for each document's card.
                var cards = CardHelper.GetCardSummary(adapter, factory, null, new CardHelper.CardSummaryOptions
                {
                    IncludeCardTag = false,
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true,
                    IncludeAddress = true
                });

                if (formType == InvoiceFormType.TaxInvoice)
                {
                    headerList = GetInvoiceHeader<IFrmItemInvoiceHeader, FrmItemInvoiceHeader>(adapter, factory, formIds, companyInfo, cards)
                        .ToList();
                }
                // headerList is already a List, so nothing is read lazily after the adapter is
                // disposed.
                return headerList;
            }
        }

        /// <summary>
        /// Returns full forms: headers with their tax lines, item lines and computed totals, for
        /// tax invoices, sale orders or sale quotes. Any other form type leaves all three lists
        /// empty and returns no headers.
        /// </summary>
        public static IEnumerable<IFrmItemInvoiceHeader> GetPrePrintedItemInvoice(IAdapterContext context, IFormFilterParameters parameters)
        {
            var formType = parameters.InvoiceFormType;
            var formIds = parameters.FormIds;
            var companyInfo = parameters.CompanyInfo;
            var itemInvoiceHeaders = new List<IFrmItemInvoiceHeader>();
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();

                var headerList = new List<IFrmItemInvoiceHeader>();
                var taxLineList = new List<IFrmInvoiceTaxLine>();
                var iteminvoiceLines = new List<IFrmItemInvoiceLines>();

                var cards = CardHelper.GetCardSummary(adapter, factory, null, new CardHelper.CardSummaryOptions
                {
                    IncludeCardTag = false,
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true,
                    IncludeAddress = true
                });
                // ToItemLine looks up each line's item id in this dictionary, so every item a line
                // refers to must appear in this summary.
                var items = ItemHelper.GetItemSummary(adapter, factory, null, new ItemHelper.ItemSummaryOptions
                {
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true
                });
                
                // Each branch reads headers, tax lines and item lines from the same kind of
                // document, so their Id values match and can be joined below.
                if (formType == InvoiceFormType.TaxInvoice)
                {
                    headerList = GetInvoiceHeader<IFrmItemInvoiceHeader, FrmItemInvoiceHeader>(adapter, factory, formIds, companyInfo, cards).ToList();
                    taxLineList = GetInvoiceTaxLine(adapter, factory, formIds).ToList();
                    iteminvoiceLines = GetPrePrintedItemLine(adapter, factory, formIds, items).ToList();
                }
                else if (formType == InvoiceFormType.SaleOrder)
                {
                    headerList = GetSaleOrderHeader<IFrmItemInvoiceHeader, FrmItemInvoiceHeader>(adapter, factory, formIds, companyInfo, cards).ToList();
                    taxLineList = GetSaleOrderTaxLine(adapter, factory, formIds).ToList();
                    iteminvoiceLines = GetSaleOrderItemLines(adapter, factory, formIds, items).ToList();
                }
                else if (formType == InvoiceFormType.SaleQuote)
                {
                    headerList = GetSaleQuoteHeader<IFrmItemInvoiceHeader, FrmItemInvoiceHeader>(adapter, factory, formIds, companyInfo, cards).ToList();
                    taxLineList = GetSaleQuoteTaxLine(adapter, factory, formIds).ToList();
                    iteminvoiceLines = GetSaleQuoteItemLines(adapter, factory, formIds, items).ToList();
                }

                // Headers, tax lines and item lines are joined in memory by document id. A header
                // with no matching lines gets empty lists and zero sums.
                foreach (var trx in headerList)
                {
                    // The cast holds because each header reader is called with
                    // FrmItemInvoiceHeader as its concrete type.
                    var frmInvoice = (FrmItemInvoiceHeader)trx;
                    frmInvoice.InvoiceTaxLines = taxLineList.Where(i => i.Id == frmInvoice.Id).ToList();
                    frmInvoice.ItemInvoiceLines = iteminvoiceLines.Where(i => i.Id == frmInvoice.Id).ToList();
                    // Lines without an ex-tax amount, such as headings, are left out of the
                    // quantity totals, and null quantities add nothing to the sum.
                    frmInvoice.TotalQty_Units = frmInvoice.ItemInvoiceLines.Where(s => s.ExAmount.HasValue).Sum(s => s.Qty_Units);
                    frmInvoice.TotalInvQty_Units = frmInvoice.ItemInvoiceLines.Where(s => s.ExAmount.HasValue).Sum(s => s.Inv_Qty_Units);
                    // Only Item lines count, so heading and subtotal lines cannot add to the
                    // subtotal. Example: item lines of 100 and 50 plus a subtotal line of 150 give
                    // 150, not 300.
                    frmInvoice.ExSubtotal = frmInvoice.ItemInvoiceLines.Where(s => s.LineType == InvLineType.Item).Sum(s => s.ExAmount);
                    frmInvoice.ExSubtotalForeign = frmInvoice.ItemInvoiceLines.Where(s => s.LineType == InvLineType.Item).Sum(s => s.ExAmountForeign);
                    // The inclusive subtotal is the document total minus inclusive freight. A null
                    // on either side gives null.
                    frmInvoice.IncSubtotal = frmInvoice.Total - frmInvoice.IncFreight;
                    frmInvoice.IncSubtotalForeign = frmInvoice.TotalForeign - frmInvoice.IncFreightForeign;
                    // Tax is the inclusive subtotal minus the ex-tax subtotal. Example: Total 121,
                    // IncFreight 11 and ExSubtotal 100 give IncSubtotal 110 and TaxSubtotal 10.
                    frmInvoice.TaxSubtotal = frmInvoice.IncSubtotal - frmInvoice.ExSubtotal;
                    frmInvoice.TaxSubtotalForeign = frmInvoice.IncSubtotalForeign - frmInvoice.ExSubtotalForeign;
                    itemInvoiceHeaders.Add(frmInvoice);
                }
            }
            return itemInvoiceHeaders;
        }

        /// <summary>
        /// One line of a sale document with its amounts including tax.
        /// </summary>
        internal class InvoiceLineRow
        {
            /// <summary>
            /// DocumentId is the id of the owning invoice, order or quote and matches the header's
            /// Id. LineId is the line's record id, which also sets the print order.
            /// </summary>
            public int DocumentId { get; set; }
            public int LineId { get; set; }
            public BusinessEventLineTypes? Type { get; set; }
            public string Description { get; set; }
            /// <summary>
            /// The order and quote reader never fills the foreign amounts, UnitAmount or
            /// PercentDiscount, so on those documents they stay null.
            /// </summary>
            public decimal? Amount { get; set; }
            public decimal? AmountForeign { get; set; }
            public decimal? UnitAmount { get; set; }
            public decimal? UnitCount { get; set; }
            public decimal? PercentDiscount { get; set; }
            public int? ItemId { get; set; }
            public string TaxCode { get; set; }
            public decimal? IncAmount { get; set; }
            public decimal? IncAmountForeign { get; set; }
            public decimal? IncPrice { get; set; }
            public decimal? IncPriceForeign { get; set; }

            /// <summary>
            /// Heading maps to Heading and TotalLabel to SubTotal. Every other value, including a
            /// null Type, counts as an Item line and so enters the subtotals.
            /// </summary>
            public InvLineType LineType
            {
                get
                {
                    return Type == BusinessEventLineTypes.Heading ? InvLineType.Heading
                        : Type == BusinessEventLineTypes.TotalLabel ? InvLineType.SubTotal : InvLineType.Item;
                }
            }
        }

        /// <summary>
        /// TC must derive from FrmInvoiceHeader and implement TI, so the headers WithCompany
        /// receives can be cast to IFrmItemInvoiceHeader.
        /// </summary>
        private static IEnumerable<IFrmItemInvoiceHeader> GetInvoiceHeader<TI, TC>(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> formIds,
            ICompany companyInfo, IDictionary<int, IRptCardSummary> cards) where TC : FrmInvoiceHeader, TI, new() where TI : IFrmItemInvoiceHeader
        {
            // The three header readers differ only in the SaleLines source they pass to
            // ReadHeaders: invoices here, orders and quotes below.
            return WithCompany(InvoiceRepository.ReadHeaders<TC>(adapter, factory, SaleLines.Invoices(factory), formIds, cards), companyInfo, adapter, factory);
        }

        private static IEnumerable<IFrmItemInvoiceHeader> GetSaleOrderHeader<TI, TC>(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> formIds,
            ICompany companyInfo, IDictionary<int, IRptCardSummary> cards) where TC : FrmInvoiceHeader, TI, new() where TI : IFrmItemInvoiceHeader
        {
            return WithCompany(InvoiceRepository.ReadHeaders<TC>(adapter, factory, SaleLines.Orders(factory), formIds, cards), companyInfo, adapter, factory);
        }

        private static IEnumerable<IFrmItemInvoiceHeader> GetSaleQuoteHeader<TI, TC>(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> formIds,
            ICompany companyInfo, IDictionary<int, IRptCardSummary> cards) where TC : FrmInvoiceHeader, TI, new() where TI : IFrmItemInvoiceHeader
        {
            return WithCompany(InvoiceRepository.ReadHeaders<TC>(adapter, factory, SaleLines.Quotes(factory), formIds, cards), companyInfo, adapter, factory);
        }

        /// <summary>
        /// The headers with the company's details, when given, and its tax reporting frequency.
        /// </summary>
        private static IEnumerable<IFrmItemInvoiceHeader> WithCompany<TC>(IList<TC> headers, ICompany company, IDataAccessAdapter adapter, QueryFactory factory)
            where TC : FrmInvoiceHeader
        {
            // The GST reporting frequency is read even when no company is given, although it is
            // only stored on headers when a company is present.
            var basGstFreq = InvoiceRepository.GetGSTReportingFreq(adapter, factory);
            // The filter does not depend on h: when company is null no header is changed,
            // otherwise every header gets all the company fields.
            foreach (var header in headers.Where(h => company != null))
            {
                header.ABN = company.ABN;
                header.ACN = company.ACN;
                header.ABNBranch = company.ABNBranch;
                header.CompanyAddress = company.Address;
                header.CompanyEmail = company.Email;
                header.CompanyFax = company.FaxNumber;
                header.CompanyName = company.CompanyName;
                header.CompanyPhone = company.PhoneNumber;
                header.Customerreference = company.PayeeNumber;
                header.SalesTaxNumber = company.SalesTaxNO;
                header.BASGSTFreq = basGstFreq;
            }
            // The headers were changed in place. The cast succeeds because each caller constrains
            // TC to IFrmItemInvoiceHeader, and it runs lazily until the caller calls ToList.
            return headers.Cast<IFrmItemInvoiceHeader>();
        }

        private static IEnumerable<IFrmInvoiceTaxLine> GetInvoiceTaxLine(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> formIds)
        {
            return InvoiceRepository.GetSaleEventTaxLines(adapter, factory, formIds);
        }

        private static IEnumerable<IFrmInvoiceTaxLine> GetSaleOrderTaxLine(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> formIds)
        {
            return InvoiceRepository.GetSaleOrderTaxLines(adapter, factory, formIds);
        }

        private static IEnumerable<IFrmInvoiceTaxLine> GetSaleQuoteTaxLine(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> formIds)
        {
            return InvoiceRepository.GetSaleQuoteTaxLines(adapter, factory, formIds);
        }

        /// <summary>
        /// The line readers for invoices, orders and quotes all map through ToItemLine, so a line's
        /// shape does not depend on its document type.
        /// </summary>
        private static IEnumerable<IFrmItemInvoiceLines> GetPrePrintedItemLine(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> formIds, IDictionary<int, IRptItemSummary> items)
        {
            return ReadSaleEventLines(adapter, factory, formIds).Select(l => ToItemLine(l, items)).ToList();
        }

        private static IEnumerable<IFrmItemInvoiceLines> GetSaleOrderItemLines(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> formIds, IDictionary<int, IRptItemSummary> items)
        {
            return ReadSaleOrderLines(adapter, factory, formIds).Select(l => ToItemLine(l, items)).ToList();
        }

        private static IEnumerable<IFrmItemInvoiceLines> GetSaleQuoteItemLines(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> formIds, IDictionary<int, IRptItemSummary> items)
        {
            return ReadSaleQuoteLines(adapter, factory, formIds).Select(l => ToItemLine(l, items)).ToList();
        }

        /// <summary>
        /// Maps one line row to a form line. Tax is the inclusive amount minus the ex-tax amount.
        /// Example: Amount 100 and IncAmount 110 give LineTax 10, and a null on either side gives
        /// null.
        /// </summary>
        private static IFrmItemInvoiceLines ToItemLine(InvoiceLineRow line, IDictionary<int, IRptItemSummary> items)
        {
            // A line without an item gets null for Item, ItemNo and ItemDescription. An item id
            // missing from the dictionary makes the indexer throw.
            var item = line.ItemId.HasValue ? items[line.ItemId.Value] : null;
            return new FrmPrePrintedItemLineInvoice
            {
                Id = line.DocumentId,
                LineNumber = line.LineId,
                LineType = line.LineType,
                Description = line.Description,
                ExAmount = line.Amount,
                ExAmountForeign = line.AmountForeign,
                ExPrice = line.UnitAmount,
                Qty_Units = line.UnitCount,
                Inv_Qty_Units = line.UnitCount,
                DiscPercentage = line.PercentDiscount,
                IncAmount = line.IncAmount,
                IncAmountForeign = line.IncAmountForeign,
                IncPrice = line.IncPrice,
                IncPriceForeign = line.IncPriceForeign,
                LineTax = line.IncAmount - line.Amount,
                LineTaxForeign = line.IncAmountForeign - line.AmountForeign,
                TaxCode = line.TaxCode,
                Item = item,
                ItemNo = item?.ItemNumber,
                ItemDescription = item?.Description
            };
        }

        /// <summary>
        /// The lines of the sale invoices among the ids, in line order, each with the tax of its tax
        /// components.
        /// </summary>
        internal static List<InvoiceLineRow> ReadSaleEventLines(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> ids)
        {
            // Joins each invoice line to its tax components and tax code. Grouping by the line's
            // record id folds the component rows back into one row per line, and the tax amounts
            // are summed in the Inc expressions. The projector reads columns by position, so the
            // Get indexes must follow the Select order.
            var query = factory.Create()
                .From(factory.BusinessEventLine
                    .LeftJoin(factory.TaxTransactionComponent).On(TaxTransactionComponentFields.BusinessEventLineId == BusinessEventLineFields.RecordId)
                    .LeftJoin(factory.TaxCode).On(BusinessEventLineFields.TaxCodeId == TaxCodeFields.RecordId))
                .Where(BusinessEventLineFields.BusinessEventId.In(ids))
                .GroupBy(BusinessEventLineFields.RecordId)
                .Select(BusinessEventLineFields.BusinessEventId, BusinessEventLineFields.RecordId, BusinessEventLineFields.Type, BusinessEventLineFields.Description,
                    BusinessEventLineFields.Amount, BusinessEventLineFields.AmountForeign, BusinessEventLineFields.UnitAmount, BusinessEventLineFields.UnitCount,
                    BusinessEventLineFields.PercentDiscount, BusinessEventLineFields.ItemId, TaxCodeFields.Code,
                    BuildIncAmountQuery(false), BuildIncAmountQuery(true), BuildIncPriceQuery(false), BuildIncPriceQuery(true))
                .WithProjector(f => new InvoiceLineRow
                {
                    DocumentId = f.Get<int>(0),
                    LineId = f.Get<int>(1),
                    Type = f.Get<BusinessEventLineTypes?>(2),
                    Description = f.Get<string>(3),
                    Amount = f.Get<decimal?>(4),
                    AmountForeign = f.Get<decimal?>(5),
                    UnitAmount = f.Get<decimal?>(6),
                    UnitCount = f.Get<decimal?>(7),
                    PercentDiscount = f.Get<decimal?>(8),
                    ItemId = f.Get<int?>(9),
                    TaxCode = f.Get<string>(10),
                    IncAmount = f.Get<decimal?>(11),
                    IncAmountForeign = f.Get<decimal?>(12),
                    IncPrice = f.Get<decimal?>(13),
                    IncPriceForeign = f.Get<decimal?>(14)
                });
            // Rows are ordered in memory by record id after the fetch, because the query itself
            // has no ordering.
            return adapter.FetchQuery(query).OrderBy(l => l.LineId).ToList();
        }

        /// <summary>
        /// The fields are passed in the positional order that ReadDocumentLines reads: document id,
        /// line id, type, description, amount, unit count, item id, tax code id, tax amount.
        /// </summary>
        internal static List<InvoiceLineRow> ReadSaleOrderLines(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> ids)
        {
            return ReadDocumentLines(adapter, factory, factory.SaleOrderLine, ids, SaleOrderLineFields.SaleOrderId, SaleOrderLineFields.RecordId,
                SaleOrderLineFields.Type, SaleOrderLineFields.Description, SaleOrderLineFields.Amount, SaleOrderLineFields.UnitCount, SaleOrderLineFields.ItemId,
                SaleOrderLineFields.TaxCodeId, SaleOrderLineFields.TaxAmount);
        }

        internal static List<InvoiceLineRow> ReadSaleQuoteLines(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> ids)
        {
            return ReadDocumentLines(adapter, factory, factory.SaleQuoteLine, ids, SaleQuoteLineFields.SaleQuoteId, SaleQuoteLineFields.RecordId,
                SaleQuoteLineFields.Type, SaleQuoteLineFields.Description, SaleQuoteLineFields.Amount, SaleQuoteLineFields.UnitCount, SaleQuoteLineFields.ItemId,
                SaleQuoteLineFields.TaxCodeId, SaleQuoteLineFields.TaxAmount);
        }

        /// <summary>
        /// The lines of the orders or quotes among the ids, in line order, with the tax that each
        /// line carries; a line's price including tax is its amount including tax over its units.
        /// </summary>
        private static List<InvoiceLineRow> ReadDocumentLines(IDataAccessAdapter adapter, QueryFactory factory, IJoinOperand lines, IEnumerable<int> ids,
            params EntityField2[] fields)
        {
            // Orders and quotes store tax on the line itself, so there is no component join or
            // grouping. Only the tax code is joined for its text. Example: amount 200, tax 20 and
            // 4 units give IncAmount 220 and IncPrice 55. With a null or zero unit count the
            // comparison with 0 fails and IncPrice stays null.
            var query = factory.Create()
                .From(lines.LeftJoin(factory.TaxCode).On(fields[7] == TaxCodeFields.RecordId))
                .Where(fields[0].In(ids))
                .Select(fields[0], fields[1], fields[2], fields[3], fields[4], fields[5], fields[6], TaxCodeFields.Code, fields[8])
                .WithProjector(f => new InvoiceLineRow
                {
                    DocumentId = f.Get<int>(0),
                    LineId = f.Get<int>(1),
                    Type = f.Get<BusinessEventLineTypes?>(2),
                    Description = f.Get<string>(3),
                    Amount = f.Get<decimal?>(4),
                    UnitCount = f.Get<decimal?>(5),
                    ItemId = f.Get<int?>(6),
                    TaxCode = f.Get<string>(7),
                    IncAmount = f.Get<decimal?>(4) + f.Get<decimal>(8),
                    IncPrice = f.Get<decimal?>(5) > 0 ? (f.Get<decimal?>(4) + f.Get<decimal>(8)) / f.Get<decimal?>(5) : null
                });
            // As with invoice lines, ordering by record id is done in memory after the fetch.
            return adapter.FetchQuery(query).OrderBy(l => l.LineId).ToList();
        }

        /// <summary>
        /// Builds the SQL expression for a line's amount including tax, in base or foreign
        /// currency, for use inside the grouped invoice line query.
        /// </summary>
        private static FunctionMappingExpression BuildIncAmountQuery(bool isForeignAmount)
        {
            var amountField = isForeignAmount ? BusinessEventLineFields.AmountForeign : BusinessEventLineFields.Amount;
            var taxComponentAmountField = isForeignAmount ? TaxTransactionComponentFields.AmountForeign : TaxTransactionComponentFields.Amount;

            // Addition components add their amount and all other component types subtract it.
            // Example: an addition of 10 and another component of 3 give 7. A line with no
            // components sums to null, which Coalesce turns into 0, so its amount passes through
            // unchanged.
            var taxAmount = Functions.Coalesce(Functions.IIF(TaxTransactionComponentFields.Type == TaxTransactionComponentType.Addition, taxComponentAmountField, -1 * taxComponentAmountField).Sum(), 0);

            // Group heading and group subtotal lines get a null inclusive amount. Any other line
            // gets its amount plus the net tax, for example 100 + 7 = 107.
            return Functions.IIF(BusinessEventLineFields.Type == BusinessEventLineType.GroupHeading | BusinessEventLineFields.Type == BusinessEventLineType.GroupSubtotal,
                null,
                amountField + taxAmount
            );
        }

        /// <summary>
        /// Builds the SQL expression for a line's unit price including tax, aliased so the base and
        /// foreign columns can be told apart.
        /// </summary>
        private static ExpressionDefinition BuildIncPriceQuery(bool isForeignAmount)
        {
            var amountField = isForeignAmount ? BusinessEventLineFields.AmountForeign : BusinessEventLineFields.Amount;
            var taxComponentAmountField = isForeignAmount ? TaxTransactionComponentFields.AmountForeign : TaxTransactionComponentFields.Amount;
            var unitAmountInclusive = isForeignAmount ? BusinessEventLineFields.UnitAmountInclusiveForeign : BusinessEventLineFields.UnitAmountInclusive;

            // Unlike the inclusive amount, this sum is not coalesced, so a line without tax
            // components gives a null tax amount here.
            var taxAmount = Functions.IIF(TaxTransactionComponentFields.Type == TaxTransactionComponentType.Addition, taxComponentAmountField, -1 * taxComponentAmountField).Sum();
            // Undoes the discount before dividing by the units. Example: amount 90, tax 9,
            // discount 10% and 2 units give 99 × 100 / 90 / 2 = 55.
            var unitPrice = (amountField + taxAmount) * 100M / (100M - BusinessEventLineFields.PercentDiscount) / BusinessEventLineFields.UnitCount;

            // A stored inclusive unit amount always wins. Otherwise the price is derived only when
            // tax components exist and an amount is present. A zero unit count or a 100% discount
            // falls back to the stored inclusive amount, so neither divisor can be zero. A null
            // discount skips the discount step. A line without tax components gives its amount
            // over its units, its discount undone under the same guards.
            var price = Functions.IIF(unitAmountInclusive != null, unitAmountInclusive,
                Functions.IIF(TaxTransactionComponentFields.Type != TaxTransactionComponentType.None & amountField != null,
                    Functions.IIF(BusinessEventLineFields.UnitCount != 0M & BusinessEventLineFields.PercentDiscount != 100M,
                        Functions.IIF(BusinessEventLineFields.PercentDiscount == null, ((amountField + taxAmount) / BusinessEventLineFields.UnitCount), unitPrice),
                        unitAmountInclusive),
                    Functions.IIF(BusinessEventLineFields.UnitCount != 0M & BusinessEventLineFields.PercentDiscount != 100M,
                        Functions.IIF(BusinessEventLineFields.PercentDiscount == null, amountField / BusinessEventLineFields.UnitCount,
                            amountField * 100M / (100M - BusinessEventLineFields.PercentDiscount) / BusinessEventLineFields.UnitCount),
                        unitAmountInclusive)));

            // The alias names the selected column, while the projector still reads it by position
            // (13 for base, 14 for foreign).
            return price.As(isForeignAmount ? "IncPriceForeign" : "IncPrice");
        }
    }
}
