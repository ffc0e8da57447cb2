namespace VALNEVIK.Huxley.Utilities
{
    /// <summary>
    /// Tests an amount against an optional range, both bounds included. A missing bound leaves that
    /// side open, and a missing amount (the other side of a debit or credit) is in every range.
    /// </summary>
    public class AmountComparer
    {
        public static readonly AmountComparer Instance = new AmountComparer();

        public bool IsInRange(decimal? amount, decimal? from, decimal? to)
        {
            return amount == null || ((from == null || amount >= from) && (to == null || amount <= to));
        }
    }
}
