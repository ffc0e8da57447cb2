/*
 * The products that a company file is licensed for, as profiles name them.
 */
namespace VALNEVIK.Huxley.API.Configuration
{
    public enum ProductCode
    {
        Unknown,
        None,
        Brisbane,
        Payroll
    }
}
