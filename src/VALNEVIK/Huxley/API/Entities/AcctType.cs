namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The stored account types whose balances are credits, under their older names: income, and other
    /// income (ExpIncome and Other), with the values of AccountType.
    /// </summary>
    public enum AcctType
    {
        Income = AccountType.Income,
        ExpIncome = AccountType.OtherIncome,
        Other = AccountType.OtherIncome
    }
}
