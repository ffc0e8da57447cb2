/*
 * Empty interface for a referral source; it declares no members.
 */
namespace VALNEVIK.Huxley.Report.API.Entities
{
    public interface IRptReferralSource
    {
    }
}
