/*
 * Runs link and import checks against one Revit document. Each public method marks its check as
 * failing on matching elements, then gathers the elements it is looking for with a filtered
 * collector. It adds one display entry per element, with its name and numeric id, to the check's
 * result list. The document is captured once in the constructor and shared by every check, and the
 * checks do not depend on one another, so they can run in any order. Exceptions are logged and
 * turned into a localized error message on the check rather than rethrown, so entries added before
 * a failure stay in the list.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using static JALRANIX.DALTATRO.ModelChecker.API.SharedData;
using DALTATRO.Common.RevitAPI;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    /// <summary>
    /// Revit-specific implementation of Link checks
    /// </summary>
    public class LinkChecks : ILinkChecks
    {
        //Document
        private readonly Document _doc;

        /// <summary>
        /// Constructor for Link checks
        /// </summary>
        /// <param name="doc"></param>
        public LinkChecks(Document doc)
        {
            // Rejecting a null document here means no check method has to guard `_doc` itself.
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
        }

        /// <summary>
        /// Method to check for links of types Import (for Images) in project
        /// </summary>
        /// <param name="ck"></param>
        public void RasterImages(Check ck)
        {
            try
            {
                // The result condition is set before any collection, so it is already in place
                // even if the query below throws.
                ck.ResultCondition = ModelChecker.API.Enums.ResultConditions.FailMatchingElements;

                // `InstanceOnly` limits the results to placed raster images, leaving out their
                // types.
                IEnumerable<Element> images = ObjectRetrieval.GetAllByCategory(BuiltInCategory.OST_RasterImages, ObjectRetrieval.ObjectHeirarchy.InstanceOnly, _doc);

                foreach (Element e in images)
                {
                    ElementDataRevit ed = new ElementDataRevit()
                    {
                        Name = e.GetElementDisplayName(),
                        ID = e.Id.GetIdNumericValue(),
                        AllowShow = true
                    };

                    // `AllowShow` is set to true on every entry, the same as in the other checks.
                    ck.CheckResult.ListItems.Add(ed);
                }
            }
            catch (Exception ex)
            {
                Log.AddLine($"Exception in raster images: {ex}", true);
                // Passing the exception as the format argument fills the placeholder with the
                // exception's full text, including the stack trace.
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_RasterImageCheckFailed, ex);
            }

        }

        /// <summary>
        /// Checks for Link instances of type CADLinkType (.dwg, .dxf, .dgn) and Import instances (.skp files).
        /// </summary>
        /// <param name="ck"></param>
        public void LinkedCad(Check ck)
        {
            try
            {
                ck.ResultCondition = ModelChecker.API.Enums.ResultConditions.FailMatchingElements;
                // This collects `CADLinkType` type elements rather than placed instances. Each CAD
                // file type is listed once however many instances exist, and a type with no placed
                // instance is listed as well.
                IEnumerable<Element> cadLinks = new FilteredElementCollector(_doc).OfClass(typeof(CADLinkType));

                foreach (Element e in cadLinks)
                {
                    ElementDataRevit ed = new ElementDataRevit()
                    {
                        Name = e.GetElementDisplayName(),
                        ID = e.Id.GetIdNumericValue(),
                        AllowShow = true
                    };

                    ck.CheckResult.ListItems.Add(ed);
                }
            }
            catch (Exception ex)
            {
                Log.AddLine($"Exception in CAD links: {ex}", true);
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_LinkedCadFailed, ex);
            }

        }

        /// <summary>
        /// Checks for pin status of link instance types.
        /// </summary>
        /// <param name="ck"></param>
        public void PinnedLinks(Check ck)
        {
            try
            {
                ck.ResultCondition = ModelChecker.API.Enums.ResultConditions.FailMatchingElements;
                ElementMulticlassFilter filter = new ElementMulticlassFilter(new List<Type>() { typeof(RevitLinkInstance), typeof(ImportInstance) });
                // This keeps unpinned elements only. A `RevitLinkInstance` always qualifies, while
                // an `ImportInstance` qualifies only if its type resolves to a `CADLinkType`. For
                // example, an unpinned Revit link passes, a pinned one is dropped, and an unpinned
                // import whose type is some other class is dropped.
                IEnumerable<Element> linkInstances = new FilteredElementCollector(_doc).WherePasses(filter)
                    .Where(x => !x.Pinned && (x is RevitLinkInstance || _doc.GetElement(x.GetTypeId()) is CADLinkType));

                foreach (Element e in linkInstances)
                {

                    ElementDataRevit ed = new ElementDataRevit()
                    {
                        Name = e.GetElementDisplayName(),
                        ID = e.Id.GetIdNumericValue(),
                        AllowShow = true
                    };

                    ck.CheckResult.ListItems.Add(ed);
                }
            }
            catch (Exception ex)
            {
                Log.AddLine($"Exception in pinned links: {ex}", true);
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_PinnedLinksFailed, ex);
            }

        }

        /// <summary>
        /// Check for the link attachment method
        /// </summary>
        /// <param name="ck"></param>
        public void LinkMethod(Check ck)
        {
            try
            {
                ck.ResultCondition = ModelChecker.API.Enums.ResultConditions.FailMatchingElements;
                // Link types are examined rather than instances, because the attachment setting
                // belongs to the type.
                IEnumerable<RevitLinkType> links = new FilteredElementCollector(_doc).OfClass(typeof(RevitLinkType)).Cast<RevitLinkType>();
                string val;

                foreach (RevitLinkType l in links)
                {
                    // Any value other than `Attachment` falls through to the overlay label.
                    val = l.AttachmentType == AttachmentType.Attachment ? MCResources.Lavel_Attachment : MCResources.Label_Overlay;

                    ElementDataRevit ed = new ElementDataRevit()
                    {
                        Name = l.GetElementDisplayName(),
                        ID = l.Id.GetIdNumericValue(),
                        Value = val,
                        AllowShow = true
                    };

                    ck.CheckResult.ListItems.Add(ed);
                }

                // `ShowValues` is set only after the loop finishes without an exception. It makes
                // the attachment label stored in each entry's `Value` visible; the other checks
                // leave it unset.
                ck.CheckResult.ShowValues = true;
            }
            catch (Exception ex)
            {
                Log.AddLine($"Exception in link method: {ex}", true);
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_LinkMethodFailed, ex);
            }
        }

        /// <summary>
        /// Check for SketchUp imports as these can cause corrupt model files
        /// </summary>
        /// <param name="ck"></param>
        public void ImportedSkp(Check ck)
        {
            try
            {
                ck.ResultCondition = ModelChecker.API.Enums.ResultConditions.FailMatchingElements;

                // An instance is kept only when it is not linked, meaning it was imported, and its
                // type is a `CADLinkType` whose name ends in `.skp`. The name is lower-cased
                // first, so `Model.SKP` matches, while `Model.dwg` or a linked `.skp` does not.
                List<ImportInstance> imports = new FilteredElementCollector(_doc).OfClass(typeof(ImportInstance)).Cast<ImportInstance>().Where(x =>
                {
                    if (!x.IsLinked && _doc.GetElement(x.GetTypeId()) is CADLinkType c)
                    {
                        return c.Name.ToLower().EndsWith(".skp");
                    }

                    return false;

                }).ToList();

                // The filtered query was materialized with `ToList` above, so this loop does not
                // run the collector and the type lookups a second time.
                foreach (ImportInstance im in imports)
                {
                    ElementDataRevit ed = new ElementDataRevit()
                    {
                        Name = im.GetElementDisplayName(),
                        ID = im.Id.GetIdNumericValue(),
                        AllowShow = true
                    };

                    ck.CheckResult.ListItems.Add(ed);
                }
            }
            catch (Exception ex)
            {
                Log.AddLine($"Exception in import sketchup: {ex}", true);
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_ImportedSketchupFailed, ex);
            }

        }
    }
}
