/*
 * Builds the shared fixtures for the Model Checker tests: an in-memory Revit document and a check
 * set whose checks give known results on it. NewCheckSet wires one heading, a section and a nested
 * subsection, then adds two custom checks built with Custom and Add, plus a file name check. Marks
 * turns the element ids a check lists back into Mark values, so tests can compare results by Mark.
 * InitShared must run before any checks, since it gives SharedData a logger, and NullLog and
 * IniService are minimal implementations handed to the runners.
 */
using Autodesk.Revit.DB;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
using Categories = JALRANIX.DALTATRO.ModelChecker.API.Enums.Categories;
using MCFilter = JALRANIX.DALTATRO.ModelChecker.API.DataModel.Filter;

namespace DALTATRO.Tests.ModelChecker;

/// <summary>
/// A small model (three walls marked W1, W2, X3 with heights 10, 20, 30 and one door) and a check
/// set with a failing custom check, a count check and the file name check.
/// </summary>
internal static class McModel
{
    /// <summary>
    /// The default path is the one the report tests read back and the automation run file names.
    /// </summary>
    public static Document NewModel(string path = "/models/Tower_A.rvt", Autodesk.Revit.ApplicationServices.Application app = null)
    {
        var doc = new Document("Tower_A", false, app) { PathName = path };
        foreach (var (mark, height) in new[] { ("W1", 10.0), ("W2", 20.0), ("X3", 30.0) })
        {
            // With heights 10, 20 and 30, the Height > 15 check matches two walls, and the
            // Mark-contains-W check matches W1 and W2 only.
            var wall = doc.Add(new Wall { Name = "Wall " + mark }, BuiltInCategory.OST_Walls);
            wall.AddParameter("Mark", mark);
            wall.AddParameter("Height", height);
        }
        // The door is in the Doors category, so the walls category filter leaves it out even
        // though its Mark is set.
        doc.Add(new Element { Name = "Door" }, BuiltInCategory.OST_Doors).AddParameter("Mark", "D1");
        return doc;
    }

    public static CheckSet NewCheckSet()
    {
        var set = new CheckSet { Title = "QA", Author = "Tester", HasRead = true, FilePath = "/sets/qa.xml", LastUpdate = new DateTime(2024, 1, 1) };
        // The heading takes the set in its constructor and is also added to set.Headings below;
        // AddSection places the subsection under the section.
        var heading = new Heading("Model", set, "Model checks", null) { IsChecked = true };
        var section = new Section(heading, null) { Name = "1", Title = "Walls", IsChecked = true };
        var sub = new Section(heading, null) { Name = "1.1", Title = "Files", IsChecked = true };
        heading.AddSection(section);
        section.AddSection(sub);
        set.Headings.Add(heading);

        // FailMatchingElements fails when elements match, so W1 and W2 make this check fail.
        var marked = Custom(set, "Walls marked W", ResultConditions.FailMatchingElements);
        Add(marked, Categories.Parameter, "Mark", Conditions.Contains, "W");
        marked.FailureMessage = "Walls must not be marked W";
        section.AddCheck(marked);

        // CountOnly reports a count instead of passing or failing; the HTML test expects "Count:
        // 2".
        var tall = Custom(set, "Tall walls", ResultConditions.CountOnly);
        Add(tall, Categories.Parameter, "Height", Conditions.GreaterThan, "15");
        section.AddCheck(tall);

        // "Tower_A" matches this pattern, but "tower-a" from the lower-case path used in
        // ReportTests does not, so the check fails there.
        var fileName = new Check(set, null) { Name = "File name", CheckType = CheckTypes.FileName, ResultCondition = ResultConditions.Compliance, IsChecked = true, IsCheckedDefault = true };
        fileName.PrebuiltOptions = new OptionsFileName { FileNamePattern = "^Tower_[A-Z]$" };
        sub.AddCheck(fileName);
        return set;
    }

    /// <summary>
    /// A custom check on the walls (the first filter includes the Walls category).
    /// </summary>
    public static Check Custom(CheckSet set, string name, ResultConditions condition)
    {
        // Every custom check starts with this category filter, and filters added later combine
        // with And by default.
        var check = new Check(set, null) { Name = name, CheckType = CheckTypes.Custom, ResultCondition = condition, IsChecked = true, IsCheckedDefault = true };
        Add(check, Categories.Category, "OST_Walls", Conditions.EachIncluded, "True");
        return check;
    }

    public static MCFilter Add(Check check, Categories category, string property, Conditions condition, string value, Operators op = Operators.And)
    {
        // Filters are appended, so their order is the order of the Add calls.
        var filter = new MCFilter(check) { Category = category, Property = property, Condition = condition, Value = value, Operator = op };
        check.Filters.Add(filter);
        return filter;
    }

    /// <summary>
    /// Ids that no longer resolve, or elements without a Mark, give null, and OrderBy sorts null
    /// first.
    /// </summary>
    public static IEnumerable<string> Marks(Check check, Document doc) =>
        check.CheckResult.ListItems.OfType<ElementDataRevit>()
            .Select(x => doc.GetElement(new ElementId(x.ID))?.LookupParameter("Mark")?.AsString()).OrderBy(x => x);

    /// <summary>
    /// ??= keeps any logger already set, so several tests can call this.
    /// </summary>
    public static void InitShared() => SharedData.Log ??= new NullLog();

    public class NullLog : JALRANIX.DALTATRO.Common.API.Logger.ILogger
    {
        public void AddLine(string txt, bool flush = true, string callerMember = "") { }
        public void AddLine(string txt, string moduleCode, bool flush = true) { }
    }

    public class IniService : IRevitIniService
    {
        /// <summary>
        /// Gives the temp folder as the collaboration cache path.
        /// </summary>
        public string GetCollaborationCachePath() => Path.GetTempPath();
    }
}
