/*
 * A serializable implementation of IRptCurrency whose id, code and description all have public
 * setters, so report data can fill it.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Common
{
    [Serializable]
    public class RptCurrency : IRptCurrency
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
