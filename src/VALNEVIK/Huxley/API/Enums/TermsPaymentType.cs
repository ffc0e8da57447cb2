namespace VALNEVIK.Huxley.API.Enums
{
    public enum TermsPaymentType
    {
        Prepaid,
        Discount,
        DiscountEom,
        NumberOfDays,
        NumberOfDaysEom,
        Cod
    }
}
