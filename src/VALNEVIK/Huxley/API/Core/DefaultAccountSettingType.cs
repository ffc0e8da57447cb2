namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The company's default accounts, by the index that CompanyDefaultAccount stores.
    /// </summary>
    public enum DefaultAccountSettingType
    {
        /// <summary>Retained earnings, which the year-end adjustment closes the year's profit into.</summary>
        AccumulatedEarnings,

        /// <summary>Current year earnings.</summary>
        SystemAcctCurrentEarnings,

        /// <summary>Electronic clearing, which receipts wait in before they are banked.</summary>
        ElectronicClearingAccount,

        /// <summary>Trade creditors.</summary>
        TradeCreditors
    }
}
