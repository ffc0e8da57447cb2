/*
 * Reads the data for sale invoice, order and quote forms, plus the GST reporting frequency.
 * GetSaleEvents, GetSaleOrders and GetSaleQuotes each pick a SaleLines source, load the card
 * dictionary and pass both to ReadHeaders, which projects each row into a header and returns the
 * headers sorted by id. Tax lines come from tax transaction components for invoices, but from the
 * document lines themselves for orders and quotes, through ReadLineTaxLines. Each method runs its
 * queries on the adapter it is given and shares no state apart from the two static type arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Base;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Forms.Invoices
{
	internal static class InvoiceRepository
	{
		/// <summary>
		/// Reads the compliance region from the first licence row. The value 61 selects the BASlink
		/// option's frequency; any other region, including an empty licence table, selects the NZ
		/// GST return option's frequency.
		/// </summary>
		public static short GetGSTReportingFreq(IDataAccessAdapter adapter, QueryFactory factory)
		{
			// Include restricts each query to the one named field, so only that column is fetched.
			var baslinkOption = factory.BaslinkOption.Include(BaslinkOptionFields.GstreportingFreq);
			var nzGstReturnOption = factory.NzgstreturnOption.Include(NzgstreturnOptionFields.ReportingFrequency);
			var licence = factory.Licence.Include(LicenceFields.ComplianceRegion);

			var complianceRegion = adapter.FetchQuery(licence).OfType<LicenceEntity>().Select(x => x.ComplianceRegion).FirstOrDefault();

			// The NZ value is cast to short? so that an empty option table gives null, which ??
			// turns into 0 rather than a default that could be mistaken for a stored value.
			return complianceRegion == 61
				? adapter.FetchQuery(baslinkOption).OfType<BaslinkOptionEntity>().Select(x => x.GstreportingFreq).FirstOrDefault()
				: adapter.FetchQuery(nzGstReturnOption).OfType<NzgstreturnOptionEntity>().Select(x => (short?)x.ReportingFrequency).FirstOrDefault() ?? 0;

		}

		/// <summary>
		/// The headers of the sale invoices and credit notes among the ids, with their customers.
		/// </summary>
		public static IList<T> GetSaleEvents<T>(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> ids) where T : FrmInvoiceHeader, new()
		{
			// Each call loads the card dictionary anew, and ReadHeaders looks up every header's
			// customer in it.
			return ReadHeaders<T>(adapter, factory, SaleLines.Invoices(factory), ids, GetCards(adapter, factory));
		}

		public static IList<T> GetSaleOrders<T>(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> ids) where T : FrmInvoiceHeader, new()
		{
			return ReadHeaders<T>(adapter, factory, SaleLines.Orders(factory), ids, GetCards(adapter, factory));
		}

		public static IList<T> GetSaleQuotes<T>(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> ids) where T : FrmInvoiceHeader, new()
		{
			return ReadHeaders<T>(adapter, factory, SaleLines.Quotes(factory), ids, GetCards(adapter, factory));
		}

		/// <summary>
		/// Per sale invoice among the ids and tax code, the tax of its lines' tax components and
		/// the lines' amounts, each additions less deductions.
		/// </summary>
		public static IList<FrmInvoiceTaxLine> GetSaleEventTaxLines(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> ids)
		{
			// Only addition and deduction components are joined, so freight components add
			// nothing. Rows are grouped per event and tax code, and IIF negates deductions before
			// summing. For example, an addition of 10 and a deduction of 3 on one code give a
			// TaxTotal of 7.
			var query = factory.Create()
				.From(factory.TaxTransactionComponent
					.InnerJoin(factory.BusinessEventLine).On(TaxTransactionComponentFields.BusinessEventLineId == BusinessEventLineFields.RecordId)
					.InnerJoin(factory.TaxCode).On(TaxTransactionComponentFields.TaxCodeId == TaxCodeFields.RecordId))
				.Where(BusinessEventLineFields.BusinessEventId.In(ids) & TaxTransactionComponentFields.Type.In(TaxLineComponentType))
				.GroupBy(BusinessEventLineFields.BusinessEventId, TaxTransactionComponentFields.TaxCodeId)
				.Select(BusinessEventLineFields.BusinessEventId, TaxCodeFields.Description, TaxCodeFields.Rate, TaxCodeFields.TaxCodeType,
					Functions.IIF(TaxTransactionComponentFields.Type == TaxTransactionComponentType.Addition, TaxTransactionComponentFields.Amount, -1 * TaxTransactionComponentFields.Amount).Sum(),
					Functions.IIF(TaxTransactionComponentFields.Type == TaxTransactionComponentType.Addition, TaxTransactionComponentFields.AmountForeign, -1 * TaxTransactionComponentFields.AmountForeign).Sum(),
					BusinessEventLineFields.Amount.Sum(), BusinessEventLineFields.AmountForeign.Sum())
				.WithProjector(f => new FrmInvoiceTaxLine
				{
					Id = f.Get<int>(0),
					TaxCodeDescription = f.Get<string>(1),
					TaxRate = f.Get<double?>(2),
					TaxCodeType = f.Get<short?>(3),
					TaxTotal = f.Get<decimal?>(4),
					TaxTotalForeign = f.Get<decimal?>(5),
					SalesValue = f.Get<decimal?>(6),
					SalesValueForeign = f.Get<decimal?>(7)
				});
			// Rows come back in database order; unlike the headers, they are not sorted here.
			return adapter.FetchQuery(query);
		}

		public static IList<FrmInvoiceTaxLine> GetSaleOrderTaxLines(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> ids)
		{
			// The SaleOrderLine fields are passed in the order ReadLineTaxLines expects: document
			// id, tax code id, tax amount, line amount.
			return ReadLineTaxLines(adapter, factory, factory.SaleOrderLine, SaleOrderLineFields.SaleOrderId, SaleOrderLineFields.TaxCodeId,
				SaleOrderLineFields.TaxAmount, SaleOrderLineFields.Amount, ids);
		}

		public static IList<FrmInvoiceTaxLine> GetSaleQuoteTaxLines(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> ids)
		{
			return ReadLineTaxLines(adapter, factory, factory.SaleQuoteLine, SaleQuoteLineFields.SaleQuoteId, SaleQuoteLineFields.TaxCodeId,
				SaleQuoteLineFields.TaxAmount, SaleQuoteLineFields.Amount, ids);
		}

		/// <summary>
		/// The headers of the source's documents among the ids: numbers, dates, terms, amounts and the
		/// customer. Orders and quotes carry their tax on their lines, as the documents post none.
		/// </summary>
		internal static IList<T> ReadHeaders<T>(IDataAccessAdapter adapter, QueryFactory factory, SaleLines.SaleSource source, IEnumerable<int> ids,
			IDictionary<int, IRptCardSummary> cards) where T : FrmInvoiceHeader, new()
		{
			// The filter pairs the source's first field, the document id, with source.Filter. The
			// projector reads fixed indexes: 0 is the id, 2 is the card id, 17–18 are the terms
			// and 19 is the Uid, which is appended after the first DocumentFieldCount fields.
			var query = factory.Create()
				.From(source.Documents)
				.Where(new PredicateExpression(source.Fields[0].In(ids)).AddWithAnd(source.Filter))
				.Select(source.Fields.Take(SaleLines.DocumentFieldCount).Concat(new[] { source.Uid }).ToArray())
				.WithProjector(f =>
				{
					// The term is built before the header so that DueDate can be computed from the
					// same payment type and day count.
					var term = new RptTerm { PaymentType = f.Get<TermsPaymentType>(17), NumberOfDaysForBalanceDue = f.Get<int>(18) };
					// cards[...] throws KeyNotFoundException when a card id is missing from the
					// dictionary. Applied is the difference between two amounts, e.g. 100 − 20 =
					// 80. A null Uid becomes Guid.Empty.
					return new T
					{
						Id = f.Get<int>(0),
						Card = cards[f.Get<int>(2)],
						Date = f.Get<DateTime?>(4),
						InvoiceNo = f.Get<string>(5),
						CustPONo = f.Get<string>(6),
						ShipDate = f.Get<DateTime?>(7),
						Amount = f.Get<decimal?>(8),
						Tax = f.Get<decimal?>(9),
						Applied = f.Get<decimal>(10) - f.Get<decimal>(11),
						ForeignCurrencyId = f.Get<int?>(12),
						AmountForeign = f.Get<decimal?>(13),
						TaxForeign = f.Get<decimal?>(14),
						AppliedForeign = f.Get<decimal>(15) - f.Get<decimal>(16),
						Term = term,
						DueDate = BusinessEventHelper.GetDueDate(term.PaymentType, term.NumberOfDaysForBalanceDue, f.Get<DateTime>(4)),
						IncFreight = 0,
						IncFreightForeign = 0,
						Uid = f.Get<Guid?>(19).GetValueOrDefault()
					};
				});
			// Sorting happens in memory after the fetch, so callers receive the headers in
			// ascending id order.
			return adapter.FetchQuery(query).OrderBy(h => h.Id).ToList();
		}

		/// <summary>
		/// Every card with its custom values and addresses.
		/// </summary>
		internal static IDictionary<int, IRptCardSummary> GetCards(IDataAccessAdapter adapter, QueryFactory factory)
		{
			// The null argument places no restriction on which cards are read. ReadHeaders relies
			// on the result being keyed by the card id that the header rows carry.
			return CardHelper.GetCardSummary(adapter, factory, null, new CardHelper.CardSummaryOptions
			{
				IncludeCustomListValue = true,
				IncludeCustomFieldValue = true,
				IncludeAddress = true
			});
		}

		/// <summary>
		/// Per document among the ids and tax code, its lines' tax and amounts.
		/// </summary>
		private static IList<FrmInvoiceTaxLine> ReadLineTaxLines(IDataAccessAdapter adapter, QueryFactory factory, IJoinOperand lines, EntityField2 documentId,
			EntityField2 taxCodeId, EntityField2 taxAmount, EntityField2 amount, IEnumerable<int> ids)
		{
			// Joins the lines to their tax codes and sums tax and amount per document and tax
			// code. For example, two lines of order 5 on one code, with tax 1 and 2 and amounts 10
			// and 20, give one row with TaxTotal 3 and SalesValue 30. The foreign-currency totals
			// are left unset.
			var query = factory.Create()
				.From(lines.InnerJoin(factory.TaxCode).On(taxCodeId == TaxCodeFields.RecordId))
				.Where(documentId.In(ids))
				.GroupBy(documentId, taxCodeId)
				.Select(documentId, TaxCodeFields.Description, TaxCodeFields.Rate, TaxCodeFields.TaxCodeType, taxAmount.Sum(), amount.Sum())
				.WithProjector(f => new FrmInvoiceTaxLine
				{
					Id = f.Get<int>(0),
					TaxCodeDescription = f.Get<string>(1),
					TaxRate = f.Get<double?>(2),
					TaxCodeType = f.Get<short?>(3),
					TaxTotal = f.Get<decimal?>(4),
					SalesValue = f.Get<decimal?>(5)
				});
			return adapter.FetchQuery(query);
		}

		private static readonly int[] FreightLineComponentType =
		{
			(int)TaxTransactionComponentType.Addition,
			(int)TaxTransactionComponentType.Deduction,
			(int)TaxTransactionComponentType.Freight
		};

		/// <summary>
		/// These are the component types kept by GetSaleEventTaxLines; leaving out Freight keeps
		/// freight tax off the tax lines.
		/// </summary>
		private static readonly int[] TaxLineComponentType =
		{
			(int)TaxTransactionComponentType.Addition,
			(int)TaxTransactionComponentType.Deduction
		};

	}
}
