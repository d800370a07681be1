using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.API.Services
{
    /// <summary>
    /// This class handles how the values are stored inside the Revit model either as parameters, attributes, intelligence etc.
    /// </summary>
    public interface IApplyService
    {
        /// <summary>
        /// Sets an entry based on its properties.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="system">Classification system.</param>
        /// <param name="entry">Value entry.</param>
        /// <param name="blankOnly">Indicates if it has to fill only blank fields.</param>
        /// <param name="selectionIds">Any selection that is required.</param>
        /// <param name="setErrors">What errors have occured while assigning.</param>
        /// <param name="noInstanceTypes">Categories for which the parameter is type-based.</param>
        void SetProjectEntry(Document doc, ClassificationSystem system, ValueEntry entry, bool blankOnly, List<ElementId> selectionIds, out List<Exception> setErrors, out List<string> noInstanceTypes);

        /// <summary>
        /// Sets an entry based on its properties.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="system">Classification system.</param>
        /// <param name="entry">Value entry.</param>
        /// <param name="blankOnly">Indicates if it has to fill only blank fields.</param>
        void SetFamilyEntry(Document doc, ClassificationSystem system, ValueEntry entry, bool blankOnly, out List<Exception> setErrors);

        /// <summary>
        /// Sets a COBie entry based on its properties.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="system">Classification system.</param>
        /// <param name="entry">Value entry.</param>
        /// <param name="blankOnly">Indicates if it has to fill only blank fields.</param>
        /// <param name="selectionIds">Any selection that is required.</param>
        /// <param name="setErrors">What errors have occured while assigning.</param>
        void SetProjectCobie(Document doc, ClassificationSystem system, ValueEntry entry, bool blankOnly, List<ElementId> selectionIds, out List<Exception> setErrors);

        /// <summary>
        /// Sets a COBie entry based on its properties.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="system">Classification system.</param>
        /// <param name="entry">Value entry.</param>
        /// <param name="blankOnly">Indicates if it has to fill only blank fields.</param>
        /// <param name="setErrors">What errors have occured while assigning.</param>
        void SetFamilyCobie(Document doc, ClassificationSystem system, ValueEntry entry, bool blankOnly, out List<Exception> setErrors);
    }
}
