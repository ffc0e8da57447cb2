namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Where an account's movement stands in the statement of cash flows.
    /// </summary>
    public enum CashFlowClassification
    {
    }
}
