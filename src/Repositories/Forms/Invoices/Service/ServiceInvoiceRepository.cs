/*
 * Builds service-invoice report headers for sales events, orders or quotes, depending on the
 * filter's form type. For the chosen type it reads the headers, tax lines, service lines and the
 * GST reporting frequency for the requested form ids, all through one adapter. It then merges them
 * per header, matching each child row's Id to the header's Id. Company details are copied onto
 * each header, and subtotals are computed from charge lines only. A second pass over each header's
 * lines fills every subtotal line with the charges that come before it.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.Services.Repositories.Forms.Invoices.Item;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Base;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Service;
using VALNEVIK.Huxley.Report.API.FilterProperties.Form;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Base;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Service;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Forms.Invoices.Service
{
	internal static partial class ServiceInvoiceRepository
	{
		private static readonly int[] TaxLineComponentType = 
		{
			 (int)TaxTransactionComponentType.Addition,
			 (int)TaxTransactionComponentType.Deduction
		};

		public static IEnumerable<IFrmServiceInvoiceHeader> GetServiceInvoice(IAdapterContext context, IFormFilterParameters parameters, ICompany company)
		{
			// The adapter is disposed when the block ends, so each reader must finish its query
			// before returning; every result is passed on as a list.
			using (var adapter = new HuxleyAdapter(context.DbConnection))
			{
				var qf = new QueryFactory();
					
				var ids = parameters.FormIds;

				switch (parameters.InvoiceFormType)
				{					
					case InvoiceFormType.Sales:
						return
						Fixups(
							InvoiceRepository.GetSaleEvents<FrmServiceInvoiceHeader>(adapter, qf, ids),						    
						    company,
						    InvoiceRepository.GetSaleEventTaxLines(adapter, qf, ids),
							GetSaleEventServiceLines(adapter, qf, ids),
						    InvoiceRepository.GetGSTReportingFreq(adapter, qf));
					case InvoiceFormType.Order:
						return
						Fixups(
						    InvoiceRepository.GetSaleOrders<FrmServiceInvoiceHeader>(adapter, qf, ids),
						    company,
						    InvoiceRepository.GetSaleOrderTaxLines(adapter, qf, ids),
							GetSaleOrderServiceLines(adapter, qf, ids),
						    InvoiceRepository.GetGSTReportingFreq(adapter, qf));
					case InvoiceFormType.Quote:
						return
						Fixups(
						    InvoiceRepository.GetSaleQuotes<FrmServiceInvoiceHeader>(adapter, qf, ids),
						    company,
						    InvoiceRepository.GetSaleQuoteTaxLines(adapter, qf, ids),
							GetSaleQuoteServiceLines(adapter, qf, ids),
						    InvoiceRepository.GetGSTReportingFreq(adapter, qf));
				}

				// A form type that matches none of the cases returns an empty list rather than
				// throwing.
				return new List<FrmServiceInvoiceHeader>();
			}
		}

		private static IList<FrmServiceInvoiceLine> GetSaleEventServiceLines(IDataAccessAdapter adapter, QueryFactory qf, IEnumerable<int> ids)
		{
			// A missing Type becomes 0. Order and quote rows cast that value to their own
			// line-type enum, so a different constructor overload maps it to the line's LineType.
			return ItemInvoiceRepository.ReadSaleEventLines(adapter, qf, ids)
				.Select(l => ToServiceLine(new FrmServiceInvoiceLine(l.Type.GetValueOrDefault()), l)).ToList();
		}

		private static IList<FrmServiceInvoiceLine> GetSaleOrderServiceLines(IDataAccessAdapter adapter, QueryFactory qf, IEnumerable<int> ids)
		{
			return ItemInvoiceRepository.ReadSaleOrderLines(adapter, qf, ids)
				.Select(l => ToServiceLine(new FrmServiceInvoiceLine((SaleOrderLineTypes)l.Type.GetValueOrDefault()), l)).ToList();
		}

		private static IList<FrmServiceInvoiceLine> GetSaleQuoteServiceLines(IDataAccessAdapter adapter, QueryFactory qf, IEnumerable<int> ids)
		{
			return ItemInvoiceRepository.ReadSaleQuoteLines(adapter, qf, ids)
				.Select(l => ToServiceLine(new FrmServiceInvoiceLine((SaleQuoteLineTypes)l.Type.GetValueOrDefault()), l)).ToList();
		}

		/// <summary>
		/// The line's document, number, description, amount and tax.
		/// </summary>
		private static FrmServiceInvoiceLine ToServiceLine(FrmServiceInvoiceLine serviceLine, ItemInvoiceRepository.InvoiceLineRow line)
		{
			// Id holds the owning document's id, which header Fixups compares with each header's
			// Id.
			serviceLine.Id = line.DocumentId;
			serviceLine.LineNumber = line.LineId;
			serviceLine.Description = line.Description;
			serviceLine.ExAmount = line.Amount;
			serviceLine.ExAmountForeign = line.AmountForeign;
			// Tax is the inclusive amount minus the exclusive one. For example, IncAmount 110 and
			// Amount 100 give LineTax 10.
			serviceLine.LineTax = line.IncAmount - line.Amount;
			serviceLine.LineTaxForeign = line.IncAmountForeign - line.AmountForeign;
			serviceLine.TaxCode = line.TaxCode;
			return serviceLine;
		}

		private static IEnumerable<FrmServiceInvoiceHeader> Fixups(this IList<FrmServiceInvoiceHeader> invoices, ICompany company, IList<FrmInvoiceTaxLine> taxLines, IList<FrmServiceInvoiceLine> serviceLines, short basGstFreq)
		{
			foreach (var i in invoices)
			{
				var eventId = i.Id;
				// With a null company, the company fields are left unset. BASGSTFreq stays unset
				// too, even though the frequency was already read.
				if (company != null)
				{
					i.ABN = company.ABN;
					i.ACN = company.ACN;
					i.ABNBranch = company.ABNBranch;
					i.CompanyAddress = company.Address;
					i.CompanyEmail = company.Email;
					i.CompanyFax = company.FaxNumber;
					i.CompanyName = company.CompanyName;
					i.CompanyPhone = company.PhoneNumber;
					i.Customerreference = company.PayeeNumber;
					i.SalesTaxNumber = company.SalesTaxNO;
					i.BASGSTFreq = basGstFreq;
				}

				if (taxLines != null)
				{
					// The matching tax lines are listed highest rate first.
					i.InvoiceTaxLines = taxLines.Where(t => t.Id == eventId).OrderByDescending(l => l.TaxRate).ToList();
				}

				if (serviceLines != null)
				{
					var lines = serviceLines.Where(l => l.Id == eventId).ToList();
					// The line pass changes subtotal lines in place. The sums below stay correct
					// because they count only Charge lines.
					i.ServiceInvoiceLines = lines.Fixups();
					i.ExSubtotal = lines.Where(s => s.LineType == InvLineType.Charge).Sum(s => s.ExAmount);
					i.ExSubtotalForeign = lines.Where(s => s.LineType == InvLineType.Charge).Sum(s => s.ExAmountForeign);
					i.IncSubtotal = lines.Where(s => s.LineType == InvLineType.Charge).Sum(s => s.IncAmount);
					i.IncSubtotalForeign = lines.Where(s => s.LineType == InvLineType.Charge).Sum(s => s.IncAmountForeign);
				}

				// This runs even when serviceLines is null, so it then uses whatever subtotals the
				// header already holds. In the foreign calculation, a missing value counts as
				// zero.
				i.TaxSubtotal = i.IncSubtotal - i.ExSubtotal;
				i.TaxSubtotalForeign = i.IncSubtotalForeign.GetValueOrDefault() - i.ExSubtotalForeign.GetValueOrDefault();
			}

			return invoices;
		}

		private static IEnumerable<FrmServiceInvoiceLine> Fixups(this IList<FrmServiceInvoiceLine> lines)
		{
			// These running totals cover only the charges since the last subtotal line.
			decimal exAmount = 0;

			decimal exAmountForeign = 0;
			decimal lineTax = 0;
			decimal lineTaxForeign = 0;
			// Lines are walked in LineNumber order so that "before" follows the document's order.
			// For example, charges 100 and 50, then a subtotal, then a charge of 20 and a
			// subtotal, give the subtotals 150 and 20. Other line types neither add to the totals
			// nor reset them. Charges after the last subtotal are not written to any line.
			foreach (var line in lines.OrderBy(l => l.LineNumber))
			{
				switch (line.LineType)
				{
					case InvLineType.Charge:
						exAmount += line.ExAmount.GetValueOrDefault();
						exAmountForeign += line.ExAmountForeign.GetValueOrDefault();
						lineTax += line.LineTax.GetValueOrDefault();
						lineTaxForeign += line.LineTaxForeign.GetValueOrDefault();
						break;
					case InvLineType.Subtotal:
						line.ExAmount = exAmount;
						line.ExAmountForeign = exAmountForeign;
						line.LineTax = lineTax;
						line.LineTaxForeign = lineTaxForeign;
						exAmount = 0;
						exAmountForeign = 0;
						lineTax = 0;
						lineTaxForeign = 0;
						break;
				}
			}
			// The original list is returned in its original order; only the amounts on its
			// subtotal lines have changed.
			return lines;
		}
	}
}
