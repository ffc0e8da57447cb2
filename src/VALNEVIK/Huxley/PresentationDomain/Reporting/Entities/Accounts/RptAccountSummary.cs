/*
 * A serializable account row for reports, holding an integer Id, an identifier, a name and an
 * AccountType. It implements no interface here.
 */
using System;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts
{
    [Serializable]
    public class RptAccountSummary
    {
        public int Id { get; set; }
        public string Identifier { get; set; }
        public string AccountName { get; set; }
        public AccountType AccountType { get; set; }
    }
}
