/*
 * Base for report filter classes. It holds the filter properties passed to the constructor and
 * requires each subclass to supply a compiled row filter for its report model.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using System;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    public abstract class RptBaseFilterProperties<TRptModel, TRfFilterProperties> where TRptModel : class where TRfFilterProperties : IRfFilterProperties
    {
        /// <summary>
        /// A separate constant from LLBLGenPredicateBuilder.MaxInParameterLength, so changing one
        /// does not change the other.
        /// </summary>
        protected const int MaxInParameterLength = 1000;

        public TRfFilterProperties Properties { get; private set; }

        protected RptBaseFilterProperties(TRfFilterProperties properties)
        {
            Properties = properties;
        }

        public abstract Func<TRptModel, bool> FilterExpression { get; }
    }
}
