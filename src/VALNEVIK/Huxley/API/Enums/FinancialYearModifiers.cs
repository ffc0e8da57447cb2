namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// A fiscal year named by where it stands from the company file's current fiscal year.
    /// </summary>
    public enum FinancialYearModifiers
    {
        CurrentYear,
        Last,
        Next,
        OutOfRange
    }
}
