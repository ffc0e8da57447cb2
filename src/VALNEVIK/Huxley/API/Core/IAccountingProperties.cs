using System;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The company file's fiscal calendar.
    /// </summary>
    public interface IAccountingProperties
    {
        int CurrentFiscalYear { get; }
        int LastFiscalMonth { get; }
        DateTime StartOfFinancialYear { get; }
    }
}
