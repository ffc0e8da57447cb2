/*
 * The kinds of payment terms, numbered from zero in the order listed.
 */
namespace VALNEVIK.Huxley.API.Enums
{
    public enum TermsPaymentType
    {
        Cod,
        Prepaid,
        NumberOfDays,
        Discount,
        DiscountEom,
        NumberOfDaysEom
    }
}
