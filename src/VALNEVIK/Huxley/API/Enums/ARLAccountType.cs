namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The account types (Account.AcctType) of the accounts that hold money: bank accounts and
    /// credit cards.
    /// </summary>
    public enum ARLAccountType
    {
        MoneyAccount = 12,
        MoneyAccountCustom = 13,
        CreditCardAccount = 14
    }
}
