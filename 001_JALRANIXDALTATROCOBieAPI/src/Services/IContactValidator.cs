using System.Collections.Generic;
using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.API.Services
{
    public interface IContactValidator
    {
        /// <summary>
        /// Marks each field of the contacts valid or not.
        /// </summary>
        void DoContactValidation(IEnumerable<Contact> contacts);
    }
}
