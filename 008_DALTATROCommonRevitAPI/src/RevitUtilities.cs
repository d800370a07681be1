/*
 * Helpers for Revit documents: they strip the number from a room or space name, map category ids
 * to names, and find the open linked documents that a document links to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Enum = System.Enum;

namespace DALTATRO.Common.RevitAPI;

public static class RevitUtilities
{
    public static string GetRealSpatialElementName(this SpatialElement element)
    {
        if (element == null)
            throw new ArgumentNullException(nameof(element));

        // A name such as Office 101 with the number 101 gives Office; when the number is blank or
        // not at the end, the whole name is returned.
        if (string.IsNullOrWhiteSpace(element.Number) || !element.Name.EndsWith(element.Number))
            return element.Name;
        return element.Name.Substring(0, element.Name.Length - element.Number.Length).Trim();
    }

    public static Dictionary<long, string> CreateCategoryIdMap(Document doc)
    {
        var categoryMap = new Dictionary<long, string>();
        //Duct Stiffener is missing from the category map
        foreach (Category cat in doc.Settings.Categories)
            categoryMap.Add(cat.Id.GetIdNumericValue(), cat.Name);

        //Patch for Duct Stiffener
        if (!categoryMap.ContainsKey(BuiltInCategory.OST_DuctStiffeners.GetBicNumericValue()))
        {
            var ductStiffener = doc.Settings.Categories[BuiltInCategory.OST_DuctStiffeners];
            if (ductStiffener != null)
                categoryMap.Add(ductStiffener.Id.GetIdNumericValue(), ductStiffener.Name);
        }

        return categoryMap;
    }

    public static ElementId CreateElementId(long id)
    {
        return new ElementId(id);
    }

    public static List<Document> GetLinkedDocs(this Document parentDoc)
    {
        if (parentDoc == null)
            throw new ArgumentNullException(nameof(parentDoc));

        // Each link reference is looked up and cast to RevitLinkType, and its short display name
        // is kept for matching below.
        var linkNames =
            ExternalResourceUtils.GetAllExternalResourceReferences(parentDoc,
                    ExternalResourceTypes.BuiltInExternalResourceTypes.RevitLink)
                .Select(parentDoc.GetElement)
                .Cast<RevitLinkType>()
                .Select(x => x.GetExternalResourceReference(ExternalResourceTypes.BuiltInExternalResourceTypes
                    .RevitLink)
                    .GetResourceShortDisplayName()).ToList();
        // Returns any open linked document in the session whose file name equals one of those
        // names, compared case-sensitively, even if another host loaded it.
        return parentDoc.Application.Documents.Cast<Document>().Where(doc =>
            doc.IsLinked && linkNames.Any(fileName => Path.GetFileName(doc.PathName)?.Equals(fileName) == true)).ToList();
    }
}
