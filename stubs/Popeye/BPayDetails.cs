// Plain stand-in for the online invoice payment service (see PopeyeService.cs): its answer.
using VALNEVIK.Huxley.API.ApplicationServices.Popeye;

namespace VALNEVIK.Huxley.Popeye
{
    public class BPayDetails : IBPayDetails
    {
        public BPayDetails(string crn, string billerCode)
        {
            CRN = crn;
            BillerCode = billerCode;
        }

        public string CRN { get; }
        public string BillerCode { get; }
    }
}
