using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.DatabaseSpecific;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Item;
using VALNEVIK.Huxley.Report.API.FilterProperties.Form;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Base;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Item;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Forms.Invoices.Item
{
    internal static partial class ItemInvoiceRepository
    {
        public static IEnumerable<IFrmItemInvoiceHeader> GetInvoiceHeaders(IAdapterContext context, IFormFilterParameters parameters)
        {
            var formType = parameters.InvoiceFormType;
            var formIds = parameters.FormIds;
            var companyInfo = parameters.CompanyInfo;

            // The adapter must outlive every query, so everything is materialised with ToList
            // inside the using block.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                var headerList = new List<IFrmItemInvoiceHeader>();
                var invoiceTax = new List<IFrmInvoiceTaxLine>();
                var cards = CardHelper.GetCardSummary(adapter, factory, null, new CardHelper.CardSummaryOptions
                {
                    IncludeCardTag = false,
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true,
                    IncludeAddress = true
                });

                // Only tax invoices produce headers here. Any other form type returns an empty
                // list.
                if (formType == InvoiceFormType.TaxInvoice)
                {
                    headerList = GetInvoiceHeader<IFrmItemInvoiceHeader, FrmItemInvoiceHeader>(adapter, factory, formIds, companyInfo, cards)
                        .ToList();
                }
                return headerList;
            }
        }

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

                // Card and item summaries are loaded once, before the header and line queries, and
                // shared by them.
                var cards = CardHelper.GetCardSummary(adapter, factory, null, new CardHelper.CardSummaryOptions
                {
                    IncludeCardTag = false,
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true,
                    IncludeAddress = true
                });
                var items = ItemHelper.GetItemSummary(adapter, factory, null, new ItemHelper.ItemSummaryOptions
                {
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true
                });
                
                // Each form type reads its header, tax lines and item lines from its own queries.
                // For any other type the lists stay empty, and the result is an empty sequence.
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

                foreach (var trx in headerList)
                {
                    // The cast needs every header to be a FrmItemInvoiceHeader. The header queries
                    // are built with that concrete type, so this holds.
                    var frmInvoice = (FrmItemInvoiceHeader)trx;
                    // Tax lines and item lines are matched to their header by the shared document
                    // Id.
                    frmInvoice.InvoiceTaxLines = taxLineList.Where(i => i.Id == frmInvoice.Id).ToList();
                    frmInvoice.ItemInvoiceLines = iteminvoiceLines.Where(i => i.Id == frmInvoice.Id).ToList();
                    // Quantities are counted only on lines that have an exclusive amount, so lines
                    // without one add nothing.
                    frmInvoice.TotalQty_Units = frmInvoice.ItemInvoiceLines.Where(s => s.ExAmount.HasValue).Sum(s => s.Qty_Units);
                    frmInvoice.TotalInvQty_Units = frmInvoice.ItemInvoiceLines.Where(s => s.ExAmount.HasValue).Sum(s => s.Inv_Qty_Units);
                    // Only item-type lines make up the exclusive subtotal.
                    frmInvoice.ExSubtotal = frmInvoice.ItemInvoiceLines.Where(s => s.LineType == InvLineType.Item).Sum(s => s.ExAmount);
                    frmInvoice.ExSubtotalForeign = frmInvoice.ItemInvoiceLines.Where(s => s.LineType == InvLineType.Item).Sum(s => s.ExAmountForeign);
                    // The tax-inclusive subtotal is the document total less inclusive freight. Tax
                    // is then taken as the difference from the tax-exclusive item subtotal.
                    // Example: total 121, freight 11, items ex 100 gives inc subtotal 110 and tax
                    // 10.
                    frmInvoice.IncSubtotal = frmInvoice.Total - frmInvoice.IncFreight;
                    frmInvoice.IncSubtotalForeign = frmInvoice.TotalForeign - frmInvoice.IncFreightForeign;
                    frmInvoice.TaxSubtotal = frmInvoice.IncSubtotal - frmInvoice.ExSubtotal;
                    frmInvoice.TaxSubtotalForeign = frmInvoice.IncSubtotalForeign - frmInvoice.ExSubtotalForeign;
                    itemInvoiceHeaders.Add(frmInvoice);
                }
            }
            return itemInvoiceHeaders;
        }

        private static FunctionMappingExpression BuildIncAmountQuery(bool isForeignAmount)
        {
            var amountField = isForeignAmount ? BusinessEventLineFields.AmountForeign : BusinessEventLineFields.Amount;
            var taxComponentAmountField = isForeignAmount ? TaxTransactionComponentFields.AmountForeign : TaxTransactionComponentFields.Amount;

            // Addition components add to the line amount and other component types subtract from
            // it. Coalesce turns a line with no tax components into zero tax, so the inclusive
            // amount stays non-null.
            var taxAmount = Functions.Coalesce(Functions.IIF(TaxTransactionComponentFields.Type == TaxTransactionComponentType.Addition, taxComponentAmountField, -1 * taxComponentAmountField).Sum(), 0);

            // Group headings and group subtotals carry no inclusive amount of their own. A null
            // here keeps them out of any sum over the lines.
            return Functions.IIF(BusinessEventLineFields.Type == BusinessEventLineType.GroupHeading | BusinessEventLineFields.Type == BusinessEventLineType.GroupSubtotal,
                null,
                amountField + taxAmount
            );
        }

        private static ExpressionDefinition BuildIncPriceQuery(bool isForeignAmount)
        {
            var amountField = isForeignAmount ? BusinessEventLineFields.AmountForeign : BusinessEventLineFields.Amount;
            var taxComponentAmountField = isForeignAmount ? TaxTransactionComponentFields.AmountForeign : TaxTransactionComponentFields.Amount;
            var unitAmountInclusive = isForeignAmount ? BusinessEventLineFields.UnitAmountInclusiveForeign : BusinessEventLineFields.UnitAmountInclusive;

            // Unlike the inclusive amount query, there is no coalesce here. This branch is only
            // reached when tax components exist.
            var taxAmount = Functions.IIF(TaxTransactionComponentFields.Type == TaxTransactionComponentType.Addition, taxComponentAmountField, -1 * taxComponentAmountField).Sum();
            // Undiscounted unit price including tax: (amount + tax) scaled back up by the
            // discount, then divided by units. Example: amount 90, tax 9, discount 10%, 3 units
            // gives 99 * 100 / 90 / 3 = 36.67.
            var unitPrice = (amountField + taxAmount) * 100M / (100M - BusinessEventLineFields.PercentDiscount) / BusinessEventLineFields.UnitCount;

            // A stored inclusive unit amount always wins. Otherwise the price is derived only when
            // tax components exist and an amount is present. A zero unit count or a 100% discount
            // falls back to the stored inclusive amount, so neither divisor can be zero. A null
            // discount skips the discount step.
            var price = Functions.IIF(unitAmountInclusive != null, unitAmountInclusive,
                Functions.IIF(TaxTransactionComponentFields.Type != TaxTransactionComponentType.None & amountField != null,
                    Functions.IIF(BusinessEventLineFields.UnitCount != 0M & BusinessEventLineFields.PercentDiscount != 100M,
                        Functions.IIF(BusinessEventLineFields.PercentDiscount == null, ((amountField + taxAmount) / BusinessEventLineFields.UnitCount), unitPrice),
                        unitAmountInclusive),
                    amountField));

            return price.As(isForeignAmount ? "IncPriceForeign" : "IncPrice");
        }
    }
}
