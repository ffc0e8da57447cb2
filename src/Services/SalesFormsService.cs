/*
 * Reads the data for printed sales invoice forms for one company file. Item and service invoices
 * come straight from their repositories. The payment options path reads the item invoice headers
 * and, when electronic payments are on, asks the Popeye service for each header's BPAY reference
 * and biller code. It writes these onto the header before returning the same headers.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using VALNEVIK.Huxley.API.ApplicationServices.Popeye;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Item;
using VALNEVIK.Huxley.Report.API.Entities.Forms.Invoices.Service;
using VALNEVIK.Huxley.Report.API.FilterProperties.Form;
using VALNEVIK.Huxley.Report.API.Services;
using VALNEVIK.Huxley.Report.Services.Repositories.Forms.Invoices.Item;
using VALNEVIK.Huxley.Report.Services.Repositories.Forms.Invoices.Service;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.Core;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Services
{
    /// <summary>
    /// Service class for retrieving Sales forms
    /// </summary>
    [RegisterProfiledType(typeof(ISalesFormsService), ProductCode.None, ComplianceRegion.None)]
    [EndpointContract(typeof(ISalesFormsService))]
    public class SalesFormsService : Service, ISalesFormsService
    {
        public SalesFormsService(ICompanyFile cf) : base(cf) { }

        public IEnumerable<IFrmItemInvoiceHeader> GetPrePrintedItemInvoice(FormFilterParameters parameters)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                return ItemInvoiceRepository.GetPrePrintedItemInvoice(context, parameters);
            }
        }

        public IEnumerable<IFrmServiceInvoiceHeader> GetServiceInvoice(FormFilterParameters parameters)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // Service invoices also receive the company record, which the item invoice reads
                // do not take.
                return ServiceInvoiceRepository.GetServiceInvoice(context, parameters, CompanyFile.Company);
            }
        }

        public IEnumerable<IFrmItemInvoiceHeader> GetPaymentOptionsInvoice(FormFilterParameters parameters, bool isElectronicPaymentsEnabled)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // The Popeye service is created once and reused for every header in the loop
                // below.
                var popeyeService = CompanyFile.Application.CreateService<IPopeyeService>(CompanyFile);
                var headers = ItemInvoiceRepository.GetInvoiceHeaders(context, parameters);

                // Each header is changed in place, so the collection returned after the loop
                // carries the BPAY fields.
                foreach (var frmItemInvoiceHeader in headers)
                {
                    // When electronic payments are off, or the service returns nothing, both
                    // fields are set to empty strings rather than left as they were.
                    var bpayDetails = GetBPayDetails(isElectronicPaymentsEnabled, frmItemInvoiceHeader, popeyeService);
                    frmItemInvoiceHeader.CRN = bpayDetails != null ? bpayDetails.CRN : string.Empty;
                    frmItemInvoiceHeader.BillerCode = bpayDetails != null ? bpayDetails.BillerCode : string.Empty;
                }
                return headers;
            }
        }

        private IOnlineInvoiceUrl GetOnlineInvoiceUrl(IPopeyeService popeyeService, IFrmItemInvoiceHeader item, string templateName)
        {
            var popeyeAPIInvoiceUrlInfo = new PopeyeAPIInvoiceUrlInfo
            {
                InvoiceId = item.Id.ToString(),
                CompanyId = CompanyFile.Licence.DataFileGuid.GetValueOrDefault().ToString(),
                FormName = templateName,
                Source = "arl-pdf"
            };
            return popeyeService.GetOnlineInvoiceURL(popeyeAPIInvoiceUrlInfo);
        }

        /// <summary>
        /// Returns null without calling the service when electronic payments are disabled.
        /// Otherwise the request carries the invoice Uid, the data file GUID (or its default when
        /// unset), the due date and the balance in cents.
        /// </summary>
        private IBPayDetails GetBPayDetails(bool isElectronicPaymentsEnabled, IFrmItemInvoiceHeader item, IPopeyeService popeyeService)
        {
            if (!isElectronicPaymentsEnabled)
            {
                return null;
            }

            //dd-MM-yyyy format 'dd-MM-yyyy' gets interpreted as 'MM-dd-yyyy' by BPAY Service
            //culture neutral calendar to ensure Gregorian calendar year is always printed
            Func<string, string> formatDueDate = format => item.DueDate.HasValue ? item.DueDate.Value.ToString(format, CultureInfo.InvariantCulture) : string.Empty;

            var popeyeAPIBPayInfo = new PopeyeAPIBPayInfo()
            {
                InvoiceId = item.Uid.ToString(),
                CompanyId = CompanyFile.Licence.DataFileGuid.GetValueOrDefault().ToString(),
                DueDate = formatDueDate("yyyy-MM-dd"),
                InvoiceNumber = item.InvoiceNo,
                Amount = ((item.Balance.GetValueOrDefault() * 100).ToString("0"))
            };

            return popeyeService.GetBPayDetails(popeyeAPIBPayInfo);
        }
    }
}
