using System.Collections.Generic;
using System.Text.RegularExpressions;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.Services.Implementation
{
    /// <summary>
    /// A field is invalid when it is required and empty, or when it is an e-mail column whose text
    /// is not an address. Created By must be an address too.
    /// </summary>
    public class ContactValidator : IContactValidator
    {
        private static readonly Regex _email = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        private readonly IFieldRequirementService _requirements;

        public ContactValidator(IFieldRequirementService requirements)
        {
            _requirements = requirements;
        }

        public void DoContactValidation(IEnumerable<Contact> contacts)
        {
            foreach (var contact in contacts)
            {
                foreach (var field in contact.AllFields)
                {
                    if (string.IsNullOrWhiteSpace(field.Value))
                        field.IsValid = !_requirements.IsFieldRequired(field);
                    else if (field.DataType == ColumnTypes.Email || field.DataType == ColumnTypes.CreatedBy)
                        field.IsValid = _email.IsMatch(field.Value.Trim());
                    else if (field.DataType == ColumnTypes.CreatedOn)
                        field.IsValid = field.ValueAsDate != null;
                    else
                        field.IsValid = true;
                }
            }
        }
    }
}
