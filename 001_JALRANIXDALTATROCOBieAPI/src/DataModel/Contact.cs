/*
 * Represents one contact row as a fixed set of ContactField objects, one per column, each tagged
 * with the column type it fills. Classification is tagged with the Category column. Each instance
 * gets a new Guid as its id. AllFields yields the fields in a fixed order, and the email text is
 * the display string.
 */
using System;
using System.Collections.Generic;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// A row of the Contact sheet.
    /// </summary>
    public class Contact
    {
        /// <summary>
        /// A new Guid is drawn for each instance, and the public setter lets a caller replace it.
        /// </summary>
        public Guid ID { get; set; } = Guid.NewGuid();

        public ContactField Email { get; } = new ContactField(ColumnTypes.Email);
        public ContactField CreatedBy { get; } = new ContactField(ColumnTypes.CreatedBy);
        public ContactField CreatedOn { get; } = new ContactField(ColumnTypes.CreatedOn);
        public ContactField Classification { get; } = new ContactField(ColumnTypes.Category);
        public ContactField Company { get; } = new ContactField(ColumnTypes.Company);
        public ContactField Phone { get; } = new ContactField(ColumnTypes.Phone);
        public ContactField ExternalId { get; } = new ContactField(ColumnTypes.ExternalId);
        public ContactField Department { get; } = new ContactField(ColumnTypes.Department);
        public ContactField OrganizationCode { get; } = new ContactField(ColumnTypes.OrganizationCode);
        public ContactField FirstName { get; } = new ContactField(ColumnTypes.FirstName);
        public ContactField LastName { get; } = new ContactField(ColumnTypes.LastName);
        public ContactField Street { get; } = new ContactField(ColumnTypes.Street);
        public ContactField PoBox { get; } = new ContactField(ColumnTypes.PoBox);
        public ContactField Town { get; } = new ContactField(ColumnTypes.Town);
        public ContactField State { get; } = new ContactField(ColumnTypes.State);
        public ContactField Zip { get; } = new ContactField(ColumnTypes.Zip);
        public ContactField Country { get; } = new ContactField(ColumnTypes.Country);

        public string EmailText => Email.Value;

        /// <summary>
        /// A new array is built on each read. Callers get the same field objects each time, in the
        /// order listed here.
        /// </summary>
        public IEnumerable<ContactField> AllFields => new[]
        {
            Email, CreatedBy, CreatedOn, Classification, Company, Phone, ExternalId, Department, OrganizationCode,
            FirstName, LastName, Street, PoBox, Town, State, Zip, Country
        };

        public override string ToString() => EmailText;
    }
}
