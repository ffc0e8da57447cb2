/*
 * Holds a licence: an optional data file Guid and a product profile that starts empty rather than
 * null.
 */
using System;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Report.Services.Example
{
    public class Licence : ILicence
    {
        public Guid? DataFileGuid { get; set; }

        public IProductProfile ProductProfile { get; set; } = new ProductProfile();
    }
}
