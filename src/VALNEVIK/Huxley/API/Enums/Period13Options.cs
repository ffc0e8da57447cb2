namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// Which journals of the year-end period 13 a report takes. Each choice has two names, every journal three.
    /// </summary>
    public enum Period13Options
    {
        /// <summary>Every journal.</summary>
        Standard,
        All = Standard,
        Normal = Standard,

        /// <summary>Period-13 journals left out.</summary>
        OnlyEndYearTransaction,
        Excluded = OnlyEndYearTransaction,

        /// <summary>Only period-13 journals.</summary>
        OnlyLastPeriod,
        Only = OnlyLastPeriod
    }
}
