/*
 * Flattens one card address into a serializable form object with string fields for street, city,
 * state, postal code, country, three phones, fax, email, web address, contact name and salutation.
 * The constructor is the only place the values are filled. FrmInvoiceHeader builds one of these
 * for each of the keys 1 to 5 present in the card's address dictionary. The Address property then
 * joins the street, city, state, postal code and country into a printable block.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Card;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Report.API.Entities;
using IFrmCardAddress = VALNEVIK.Huxley.Report.API.Entities.IFrmCardAddress;

namespace VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Item
{
    [Serializable]
    public class FrmCardAddress : IFrmCardAddress
    {
        /// <summary>
        /// Requires an address argument, which may be null; no other constructor exists, so every
        /// instance is filled here.
        /// </summary>
        public FrmCardAddress(IRptAddresses address)
        {
            // Only a null address object becomes all empty strings; in the else branch each field
            // takes the source value as is, so a null source field stays null.
            if (address == null)
            {
                Street = string.Empty;
                City = string.Empty;
                State = string.Empty;
                PostalCode = string.Empty;
                Country = string.Empty;
                Phone1 = string.Empty;
                Phone2 = string.Empty;
                Phone3 = string.Empty;
                Fax = string.Empty;
                Email = string.Empty;
                WebAddress = string.Empty;
                ContactName = string.Empty;
                Salutation = string.Empty;
            }
            else
            {
                Street = address.Street;
                City = address.City;
                State = address.State;
                PostalCode = address.PostalCode;
                Country = address.Country;
                Phone1 = address.Phone1;
                Phone2 = address.Phone2;
                Phone3 = address.Phone3;
                Fax = address.Fax;
                Email = address.Email;
                WebAddress = address.WebAddress;
                ContactName = address.ContactName;
                Salutation = address.Salutation;
            }
        }

        /// <summary>
        /// Constructs address string out of available address properties
        /// and join it with new line.
        /// </summary>
        public string Address
        {
            // Street, then "City State PostalCode", then Country, on separate lines. The outer
            // Trim only removes blanks and line breaks at the ends, so an empty middle line still
            // leaves an inner gap; for example "1 Main St\r\nTown NSW 2000\r\n" trims to two
            // lines.
            get { return (Street + "\r\n" + City + " " + State + " " + PostalCode + "\r\n" + Country).Trim(); }
        }

        /// <summary>
        /// The setters are internal, so code in other assemblies can read these values but cannot
        /// change them after construction.
        /// </summary>
        public string Street
        {
            get; 
            internal set;
        }

        public string City
        {
            get; 
            internal set;
        }

        public string State
        {
            get;
            internal set;
        }

        public string PostalCode
        {
            get;
            internal set;
        }

        public string Country
        {
            get;
            internal set;
        }

        public string Phone1
        {
            get;
            internal set;
        }

        public string Phone2
        {
            get;
            internal set;
        }

        public string Phone3
        {
            get;
            internal set;
        }

        public string Fax
        {
            get;
            internal set;
        }

        public string Email
        {
            get;
            internal set;
        }

        public string WebAddress
        {
            get;
            internal set;
        }

        public string ContactName
        {
            get;
            internal set;
        }

        public string Salutation
        {
            get;
            internal set;
        }
    }
}
