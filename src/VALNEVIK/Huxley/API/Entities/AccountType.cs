namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The type of an account, as stored in Account.AcctType. Income to OtherExpenses are the profit
    /// and loss accounts.
    /// </summary>
    public enum AccountType
    {
        Asset = 1,
        Liability = 2,
        Equity = 3,
        Income = 4,
        CostOfSales = 5,
        Expense = 6,
        OtherIncome = 7,
        OtherExpenses = 8,
        CostOfSaleExpense = CostOfSales,

        /// <summary>The types that are no profit and loss or balance sheet account.</summary>
        StockMonitoring = 9,
        Header = 10,
        Memo = 11
    }
}
