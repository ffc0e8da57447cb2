/*
 * A serializable implementation of IRptAddresses whose thirteen string members all have public
 * setters. An address can therefore be filled field by field and then stored in
 * RptCardSummary.CardAddresses.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Cards
{
    [Serializable]
    public class RptAddresses : IRptAddresses
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Phone3 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string WebAddress { get; set; }
        public string ContactName { get; set; }
        public string Salutation { get; set; }
    }
}
