/*
 * Read-only account row for reports. Its values can be set only inside this assembly or by
 * subclasses, and FormattedAccountNumber returns Identifier unchanged.
 */
using System;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptAccount
    {
        public int Id { get; protected internal set; }
        public string Identifier { get; protected internal set; }
        public string AccountName { get; protected internal set; }
        public AccountType AccountType { get; protected internal set; }

        public string FormattedAccountNumber
        {
            get { return this.Identifier; }
        }
    }
}
