/*
 * Converts a ReportRun of check results to and from an XML string. GetStorageValue builds a
 * FileReports root that holds one Report element per FileReport, nested as Heading, Section
 * (recursively), Check and per-item element nodes, each written by a private Create...Node helper.
 * ReadStorage walks the same tree back through CreateFileResult, CreateSection and CreateCheck. It
 * also accepts a layout rooted at a single Report element whose sections carry a SectionResult
 * attribute, which CreateChecksFromPreviousVersionSection turns into checks. Each call builds its
 * own XmlDocument, so the service keeps no state between calls.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation
{
    /// <summary>
    /// Provides services for reading and saving the results of a check run in the report run DataModel format
    /// </summary>
    public class ReportRunService : IReportRunService
    {
        /// <summary>
        /// Saves the results of a check run into a string for XML storage.
        /// </summary>
        /// <param name="allResults">The in-memory check running results</param>
        /// <returns>On disk representation of the results as a string</returns>
        public string GetStorageValue(ReportRun allResults)
        {
            // Guard against no data
            if (allResults == null)
            {
                throw new ArgumentNullException(nameof(allResults));
            }

            // A fresh document is made per call, and every node below is created through it,
            // because XmlDocument rejects appending nodes created by another document; that is why
            // the helpers all receive xDoc.
            XmlDocument xDoc = new XmlDocument();

            // add declaration
            XmlDeclaration xmldecl = xDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            // The declaration is appended first so it precedes the root, and InnerXml at the end
            // includes it in the returned string.
            xDoc.AppendChild(xmldecl);

            XmlElement FileReports = xDoc.CreateElement("FileReports");

            // The attribute is attached only when a real date is known: ToFileTime throws for
            // DateTime.MinValue, and ReadStorage treats a missing Date as MinValue, so the
            // sentinel round-trips.
            XmlAttribute RunDate = xDoc.CreateAttribute("Date");
            if (allResults.RunDate != DateTime.MinValue)
            {
                // Stored as a file-time count in invariant format; ToFileTime converts to UTC and
                // FromFileTime in ReadStorage converts back to local time, so the same instant is
                // restored.
                RunDate.Value = allResults.RunDate.ToFileTime().ToString(CultureInfo.InvariantCulture);
                FileReports.Attributes.Append(RunDate);
            }

            // Each FileReport becomes one Report child; CreateFileReportNode dereferences its
            // CheckSet, so every FileReport passed here needs a non-null CheckSet.
            foreach(FileReport fr in allResults.FileResults)
            {
                FileReports.AppendChild(CreateFileReportNode(xDoc, fr));
            }

            // The root is attached only after it is filled, leaving the document with the
            // declaration and this single element.
            xDoc.AppendChild(FileReports);

            return xDoc.InnerXml;
        }

        /// <summary>
        /// Populates an in memory structure of a check run from stored XML text
        /// </summary>
        /// <param name="xmlText">XML data text</param>
        /// <returns>ReportRun containing the results from the check runs</returns>
        public ReportRun ReadStorage(string xmlText)
        {
            // Null, empty or whitespace input yields null rather than an empty ReportRun, so
            // callers must handle a null result.
            if (string.IsNullOrWhiteSpace(xmlText))
            {
                return null;
            }

            XmlDocument xDoc = new XmlDocument();
            // LoadXml throws XmlException on malformed text; nothing in this method catches it.
            xDoc.LoadXml(xmlText);

            // GetElementsByTagName searches the whole tree, so the first FileReports element
            // anywhere is taken as the root, not only the document element.
            XmlNode root = xDoc.GetElementsByTagName("FileReports").Item(0);
            List<FileReport> fileResults = new List<FileReport>();
            DateTime runDate = DateTime.MinValue;

            // v8 results/preversion port results, single report with check content in report element
            if (root == null)
            {
                // Without any FileReports element, the first Report element is read as the only
                // file result and the run date stays MinValue.
                root = xDoc.GetElementsByTagName("Report").Item(0);
                if (root == null)
                {
                    throw new InvalidOperationException("Root node was null reading previous version");
                }

                fileResults.Add(this.CreateFileResult(root));
            }
            else
            {
                // Date is optional because GetStorageValue omits it for a MinValue run date; a
                // non-numeric value makes long.Parse throw.
                if (root.Attributes?["Date"] != null)
                {
                    runDate = DateTime.FromFileTime(long.Parse(root.Attributes["Date"].Value));
                }

                // V10 results
                foreach (XmlNode fileNd in root.ChildNodes)
                {
                    // Every child goes to CreateFileResult, which throws for nodes without
                    // attributes such as comments or text, so the root must hold only Report
                    // elements.
                    fileResults.Add(this.CreateFileResult(fileNd));
                }
            }
            
            // The run's CheckSet comes from the first file result; with no results or a null set,
            // a placeholder with HasRead true and an empty FilePath is used. Example: two Report
            // nodes bound to sets A and B give a run bound to A.
            CheckSet vSet = fileResults.Count > 0 && fileResults[0].CheckSet != null? fileResults[0].CheckSet : new CheckSet() { HasRead = true, FilePath = string.Empty};

            // File results are added after construction, keeping document order.
            ReportRun vm = new ReportRun(vSet, runDate);
            fileResults.ForEach(x => vm.FileResults.Add(x));

            return vm;
        }

        /// <summary>
        /// Builds a Section from a Section node under heading h, which is passed unchanged to every
        /// nested subsection. A node carrying SectionResult is read in the flat layout by
        /// CreateChecksFromPreviousVersionSection; otherwise children are dispatched by element
        /// name, nested Section and Check nodes are read recursively and any other child is
        /// ignored.
        /// </summary>
        private Section CreateSection(XmlNode n, Heading h)
        {
            if (n == null)
            {
                throw new ArgumentNullException(nameof(n));
            }

            if (h == null)
            {
                throw new ArgumentNullException(nameof(h));
            }

            // Attributes is null for non-element nodes such as comments, so every node reaching
            // here must be an element.
            if (n.Attributes == null)
            {
                throw new InvalidOperationException("Section node did not have an attribute set");
            }

            // Missing attributes give null values rather than errors; a null ID is passed straight
            // to the Section constructor.
            Section sect = new Section(h, n.Attributes["ID"]?.Value)
            {
                Name = n.Attributes["SectionName"]?.Value,
                Title = n.Attributes["Title"]?.Value,
                Description = n.Attributes["Description"]?.Value
            };

            // parse v8/port version
            if (n.Attributes?["SectionResult"] != null)
            {
                // Only the presence of SectionResult selects this path; its value is never read,
                // and nested Section or Check children are not parsed in this branch.
                var checks = this.CreateChecksFromPreviousVersionSection(n);
                if (checks.Count > 0)
                {
                    checks.ForEach(x => sect.Checks.Add(x));
                }
            }
            else
            {
                // Children are read in document order, so subsections and checks keep the order
                // CreateSectionNode wrote: subsections first, then checks.
                foreach (XmlNode cn in n.ChildNodes)
                {
                    switch (cn.Name)
                    {
                        case "Section":
                            sect.SubSections.Add(this.CreateSection(cn, h));
                            break;
                        case "Check":
                            sect.Checks.Add(this.CreateCheck(cn));
                            break;
                        default:
                            break;
                    }
                }
            }

            return sect;
        }

        /// <summary>
        /// Builds a FileReport from one Report node. The FileReport constructor receives the file
        /// name, the run date text and the config path; when it leaves CheckSet null, a cached set
        /// is rebuilt from the Config attributes that CreateFileReportNode wrote. Headings follow,
        /// either as explicit Heading children or, when the first child is not a Heading, as one
        /// synthesized heading holding every child as a section.
        /// </summary>
        private FileReport CreateFileResult(XmlNode nd)
        {
            if (nd == null)
            {
                throw new ArgumentNullException(nameof(nd));
            }

            if (nd.Attributes == null)
            {
                throw new InvalidOperationException("File Result node did not have an attribute set");
            }

            string configFile = nd.Attributes["ConfigFile"]?.Value;
            // A missing ConfigFile is replaced with the literal !Unset! for the constructor, but
            // the cached set below receives the raw, possibly null, value.
            var fr = new FileReport(nd.Attributes["RevitFile"]?.Value, nd.Attributes["RunDate"]?.Value, configFile ?? "!Unset!");
            if (fr.CheckSet == null)
            {
                // create dummy check set if due to read failure
                string setTitle = nd.Attributes["ConfigTitle"]?.Value ?? Localization.MCResources.Label_UnknownLastUpdateDate;
                // ConfigDate is absent when the written set had a MinValue LastUpdate, and
                // TryParse then falls back to MinValue so that sentinel round-trips; a non-numeric
                // value also gives MinValue instead of an exception.
                DateTime lastUpdate = long.TryParse(nd.Attributes["ConfigDate"]?.Value, out var filetime) ? DateTime.FromFileTime(filetime) : DateTime.MinValue;                
                string author = nd.Attributes["ConfigAuthor"]?.Value ?? Localization.MCResources.Label_UnknownLastUpdateDate;
                string description = nd.Attributes["ConfigDescription"]?.Value ?? Localization.MCResources.Label_UnknownLastUpdateDate; ;
                string imagePath = nd.Attributes["ConfigImage"]?.Value;
                fr.SetCachedCheckSet(setTitle, lastUpdate, author, description, imagePath, configFile);
            }

            // Only the first child decides the layout. ChildNodes[0] is null for a childless node,
            // which takes the single-heading branch and yields one heading with no sections.
            if (nd.ChildNodes[0]?.Name == "Heading")
            {
                // Once the first child is a Heading, every child is read as one, so a later
                // Section child would also be turned into a heading.
                foreach (XmlNode hn in nd.ChildNodes)
                {
                    if(hn.Attributes == null)
                    {
                        throw new InvalidOperationException("Heading node did not have an attribute set");
                    }
                    // The second constructor argument is always null here; HeadingText,
                    // Description and ID may each be null when absent.
                    Heading h = new Heading(
                        hn.Attributes["HeadingText"]?.Value,
                        null, 
                        hn.Attributes?["Description"]?.Value,
                        hn.Attributes?["ID"]?.Value);

                    foreach (XmlNode sn in hn.ChildNodes)
                    {
                        // Each child of a heading goes through CreateSection, which throws for
                        // non-element children.
                        var s = this.CreateSection(sn, h);
                        h.AddSection(s);
                    }

                    fr.Headings.Add(h);
                }
            }
            else
            {
                // port w/ old check sets - single heading
                Heading h = new Heading("Attachment F Sections", null, "", "");
                // Every child is read as a section under the fixed heading, whose description and
                // ID are empty strings.
                foreach (XmlNode sn in nd.ChildNodes)
                {
                    var s = this.CreateSection(sn, h);
                    h.AddSection(s);
                }

                fr.Headings.Add(h);
            }
            return fr;
        }

        /// <summary>
        /// Builds a Check and its CheckResult from a Check node. Type, Condition, ShowCount,
        /// ShowValues and WasRun are required: a missing one throws InvalidDataException, and an
        /// unknown enum name or non-boolean text throws from Enum.Parse or bool.Parse. Each child
        /// node becomes one ElementData list item whose form is chosen by its Class attribute.
        /// </summary>
        private Check CreateCheck(XmlNode n)
        {
            if (n == null)
            {
                throw new ArgumentNullException(nameof(n));
            }

            if (n.Attributes == null)
            {
                throw new InvalidOperationException("Check node did not have an attribute set");
            }

            // Enum.Parse matches, case-sensitively, the names CreateCheckNode wrote through
            // ToString; for example Condition CountAndList gives ResultConditions.CountAndList.
            Check ch = new Check(null, n.Attributes["ID"]?.Value)
            {
                Name = n.Attributes["Name"]?.Value,
                Description = n.Attributes["Description"]?.Value,
                CheckType = (Enums.CheckTypes)Enum.Parse(typeof(Enums.CheckTypes), n.Attributes["Type"]?.Value ?? throw new InvalidDataException("Check type attribute was not found or not set")),
                ResultCondition = (Enums.ResultConditions)Enum.Parse(typeof(Enums.ResultConditions), n.Attributes["Condition"]?.Value ?? throw new InvalidDataException("Condition attribute was not found or not set")),
                FailureMessage = n.Attributes["FailureMessage"]?.Value
            };

            ch.CheckResult.ErrorMessage = n.Attributes["ErrorMessage"]?.Value;
            // bool.Parse accepts the True/False text written by bool.ToString, ignoring case.
            ch.CheckResult.ShowCountColumn = bool.Parse(n.Attributes["ShowCount"]?.Value ?? throw new InvalidDataException("ShowCount attribute was not found or not set"));
            ch.CheckResult.ShowValues = bool.Parse(n.Attributes["ShowValues"]?.Value ?? throw new InvalidDataException("ShowValues attribute was not found or not set"));
            ch.CheckResult.CheckWasRun = bool.Parse(n.Attributes["WasRun"]?.Value ?? throw new InvalidDataException("WasRun attribute was not found or not set"));
            ch.CheckResult.ResultCustomValue = n.Attributes["ResultCustomValue"]?.Value;
            // ListOrder is optional: a missing value, or one that is not a defined ListMode name,
            // falls back to NoCount instead of throwing.
            ch.CheckResult.NonCountedItemsListMode = (Enums.ListMode)(n.Attributes["ListOrder"]?.Value != null && Enum.IsDefined(typeof(Enums.ListMode), n.Attributes["ListOrder"]?.Value)? Enum.Parse(typeof(Enums.ListMode), n.Attributes["ListOrder"]?.Value) : Enums.ListMode.NoCount);

            // Child element names are not checked; CreateCheckNode writes them as Elements, but
            // any element child is read as an item, and a comment or text child throws.
            foreach (XmlNode chn in n.ChildNodes)
            {
                if(chn.Attributes == null)
                {
                    throw new InvalidOperationException("Element node did not have an attribute set");
                }
                
                // A missing or blank Class defaults to the ElementDataRevit form, so nodes without
                // the attribute are still read.
                string format = chn.Attributes["Class"]?.Value;
                if (string.IsNullOrWhiteSpace(format))
                {
                    format = "Revit";
                }

                ElementData e = null;
                switch (format)
                {
                    case "Revit":
                        // AllowShow and Count are required for both forms; bool.Parse and
                        // int.Parse throw ArgumentNullException when the attribute is missing, and
                        // ID must be a 64-bit integer in invariant format.
                        ElementDataRevit er = new ElementDataRevit
                        {
                            AllowShow = bool.Parse(chn.Attributes["AllowShow"]?.Value)
                        };

                        e = er;
                        er.Name = chn.Attributes["Name"]?.Value;                        
                        er.ID = long.Parse(chn.Attributes["ID"]?.Value, CultureInfo.InvariantCulture);
                        er.FamilyName = chn.Attributes["Family"]?.Value;
                        er.TypeName = chn.Attributes["Type"]?.Value;
                        er.CategoryName = chn.Attributes["Category"]?.Value;
                        er.ItemsCount = int.Parse(chn.Attributes["Count"]?.Value, CultureInfo.InvariantCulture);
                        er.Value = chn.Attributes["Value"]?.Value;

                        // CreateCheckNode writes no GenericName attribute, so this fallback only
                        // fills Name in documents that carry one.
                        if (string.IsNullOrEmpty(er.Name))
                        {
                            er.Name = chn.Attributes["GenericName"]?.Value;
                        }

                        break;
                    case "ACAD":
                        // The text fields of this form stay null when absent, although
                        // CreateCheckNode always writes them, as empty strings if needed.
                        ElementDataCad ec = new ElementDataCad
                        {
                            AllowShow = bool.Parse(chn.Attributes["AllowShow"]?.Value)
                        };

                        e = ec;
                        ec.ItemsCount = int.Parse(chn.Attributes["Count"]?.Value, CultureInfo.InvariantCulture);
                        ec.FileName = chn.Attributes["FileName"]?.Value;
                        ec.FilePath = chn.Attributes["FilePath"]?.Value;
                        ec.PropertySetName = chn.Attributes["PropertySetName"]?.Value;
                        ec.PropertyName = chn.Attributes["PropertyName"]?.Value;
                        ec.PropertyValue = chn.Attributes["PropertyValue"]?.Value;
                        ec.SoftwareObjectType = chn.Attributes["SoftwareObjectType"]?.Value;
                        ec.ObjectType = chn.Attributes["ObjectType"]?.Value;
                        ec.ObjectName = chn.Attributes["ObjectName"]?.Value;
                        ec.ObjectHandle = chn.Attributes["ObjectHandle"]?.Value;

                        break;
                    default:
                        // An unrecognised Class value aborts the whole read rather than skipping
                        // the item.
                        throw new InvalidOperationException("Class of element data node was not supported");
                }
                // Items are appended in document order, matching the order CreateCheckNode wrote
                // them.
                ch.CheckResult.ListItems.Add(e);
            }

            return ch;
        }

        /// <summary>
        /// Turns a section node in the flat layout into checks. Each Failures child contributes one
        /// element under every Failure description it lists, and these are grouped by description
        /// text; each ReportingResults child yields one check per Primary result child.
        /// ReportingResults checks are added as they are met, and one Custom check per distinct
        /// failure description follows after the loop.
        /// </summary>
        private List<Check> CreateChecksFromPreviousVersionSection(XmlNode sectionNode)
        {
            if (sectionNode == null)
            {
                throw new ArgumentNullException(nameof(sectionNode));
            }

            List<Check> checks = new List<Check>();
            // The section's ErrorText is copied onto every check produced here.
            string errorText = sectionNode.Attributes?["ErrorText"]?.Value;
            // Keys are failure descriptions compared case-sensitively by the default comparer;
            // each value lists every element that reported that description.
            Dictionary<string, List<ElementDataRevit>> combFailures = new Dictionary<string, List<ElementDataRevit>>(); // combination of failures to checks in prior versions

            foreach (XmlNode n in sectionNode.ChildNodes)
            {
                switch (n.Name)
                {
                    case "Failures":
                        // The element starts empty and is replaced when ElemID and ElemName are
                        // both present, or later by an ElementData child.
                        ElementDataRevit failedElem = new ElementDataRevit();
                        if (n.Attributes["ElemID"] != null && n.Attributes["ElemName"] != null)
                        {
                            failedElem = new ElementDataRevit()
                            {
                                ID = long.Parse(n.Attributes["ElemID"].Value, CultureInfo.InvariantCulture),
                                Name = n.Attributes["ElemName"].Value
                            };
                        }
                        
                        // AllowShow must be present: the indexer returns null for a missing
                        // attribute, and reading Value then throws.
                        failedElem.AllowShow = bool.Parse(n.Attributes["AllowShow"].Value);
                        List<string> failureDescs = new List<string>();

                        foreach (XmlNode fchild in n.ChildNodes)
                        {
                            switch (fchild.Name)
                            {
                                case "Failure":
                                    failureDescs.Add(fchild.Attributes["Description"].Value);
                                    break;
                                case "ElementData":
                                    // An ElementData child replaces the element with one built
                                    // from its ID, Family, Category, Type and Name attributes; if
                                    // several appear, the last one wins.
                                    failedElem = new ElementDataRevit()
                                    {
                                        ID = long.Parse(fchild.Attributes["ID"].Value, CultureInfo.InvariantCulture),
                                        FamilyName = fchild.Attributes["Family"].Value,
                                        CategoryName = fchild.Attributes["Category"].Value,
                                        TypeName = fchild.Attributes["Type"].Value,
                                        Name = fchild.Attributes["Name"].Value
                                    };

                                    if (string.IsNullOrEmpty(failedElem.Name))
                                    {
                                        failedElem.Name = fchild.Attributes["GenericName"]?.Value;
                                    }

                                    break;
                                default:
                                    break;
                            }
                        }

                        // The same element object is filed under each description the node lists.
                        // Example: a node with descriptions A and B plus a second node with A give
                        // A → [e1, e2] and B → [e1], so two checks result and e1 appears in both.
                        foreach (string fDesc in failureDescs)
                        {
                            if (combFailures.ContainsKey(fDesc))
                            {
                                combFailures[fDesc].Add(failedElem);
                            }
                            else
                            {
                                combFailures.Add(fDesc, new List<ElementDataRevit>() { failedElem });
                            }
                        }
                        
                        break;
                    case "ReportingResults":
                        foreach (XmlNode crn in n.ChildNodes)
                        {
                            // Only result children whose Type is Primary become checks; any other
                            // type is skipped.
                            if (crn.Attributes["Type"].Value != "Primary")
                            {
                                continue;
                            }
                        
                            // Name, Description and Override are taken from the ReportingResults
                            // node, not the result child, so every Primary child under one node
                            // yields a check with the same texts; only ShowValues, ShowCount and
                            // the item list differ.
                            Check checkResult = new Check(null, null)
                            {
                                Name = n.Attributes["Name"].Value,
                                Description = n.Attributes["Description"].Value,
                                ResultCondition = Enums.ResultConditions.CountAndList,
                            };
                            checkResult.CheckResult.ResultCustomValue = n.Attributes["Override"].Value;
                            checkResult.CheckResult.ShowValues = bool.Parse(crn.Attributes["ShowValues"].Value);
                            checkResult.CheckResult.ShowCountColumn = bool.Parse(crn.Attributes["ShowCount"].Value);
                            checkResult.CheckResult.ErrorMessage = errorText;
                            // These checks count as run and their condition is fixed at
                            // CountAndList; CheckType is not set here.
                            checkResult.CheckResult.CheckWasRun = true;

                            foreach (XmlNode rnode in crn.ChildNodes)
                            {
                                // Each child of a result node becomes one item, and every
                                // attribute read here is required.
                                ElementDataRevit item = new ElementDataRevit()
                                {
                                    Name = rnode.Attributes["ElementName"].Value,
                                    ID = long.Parse(rnode.Attributes["ElementID"].Value, CultureInfo.InvariantCulture),
                                    ItemsCount = int.Parse(rnode.Attributes["Count"].Value),
                                    AllowShow = bool.Parse(rnode.Attributes["AllowShow"].Value),
                                    Value = rnode.Attributes["Value"].Value
                                };

                                checkResult.CheckResult.ListItems.Add(item);
                            }

                            checks.Add(checkResult);
                        }

                        break;
                    default:
                        break;
                }
            }

            // Failure checks are appended after all ReportingResults checks, one per distinct
            // description, which becomes the FailureMessage, with a localized default name and
            // description.
            foreach (KeyValuePair<string, List<ElementDataRevit>> failure in combFailures)
            {
                Check checkResult = new Check(null,null)
                {
                    Name = Localization.MCResources.DefaultText_UpgradedCheckName,
                    Description = Localization.MCResources.DefaultText_UpgradedCheckDescription,
                    ResultCondition = failure.Value.Count > 0 ? Enums.ResultConditions.CountAndList : Enums.ResultConditions.CountOnly,
                    CheckType = Enums.CheckTypes.Custom,
                    FailureMessage = failure.Key,
                    CheckResult = {
                        ErrorMessage = errorText,
                        CheckWasRun = true
                    }
                };

                // Items keep the order in which their Failures nodes appeared.
                failure.Value.ForEach(x => checkResult.CheckResult.ListItems.Add(x));
                checks.Add(checkResult);
            }

            return checks;
        }

        /// <summary>
        /// Writes a Check as a Check element whose attribute names are the ones CreateCheck reads
        /// back; enums and booleans go through ToString so Enum.Parse and bool.Parse can restore
        /// them. Each list item becomes an Elements child carrying a Class attribute naming its
        /// form, its own fields and a Count.
        /// </summary>
        private XmlNode CreateCheckNode(XmlDocument xDoc, Check check)
        {
            if (xDoc == null)
            {
                throw new ArgumentNullException(nameof(xDoc));
            }

            if (check == null)
            {
                throw new ArgumentNullException(nameof(check));
            }

            XmlElement cNode = xDoc.CreateElement("Check");

            XmlAttribute ID = xDoc.CreateAttribute("ID");
            // Id is written with ToString, and CreateCheck passes it back as a string to the Check
            // constructor.
            ID.Value = check.Id.ToString();
            cNode.Attributes.Append(ID);

            XmlAttribute cName = xDoc.CreateAttribute("Name");
            cName.Value = check.Name;
            cNode.Attributes.Append(cName);

            XmlAttribute cDesc = xDoc.CreateAttribute("Description");
            cDesc.Value = check.Description;
            cNode.Attributes.Append(cDesc);

            XmlAttribute cType = xDoc.CreateAttribute("Type");
            cType.Value = check.CheckType.ToString();
            cNode.Attributes.Append(cType);

            XmlAttribute cCond = xDoc.CreateAttribute("Condition");
            cCond.Value = check.ResultCondition.ToString();
            cNode.Attributes.Append(cCond);

            XmlAttribute cFMess = xDoc.CreateAttribute("FailureMessage");
            cFMess.Value = check.FailureMessage;
            cNode.Attributes.Append(cFMess);

            XmlAttribute cEMess = xDoc.CreateAttribute("ErrorMessage");
            cEMess.Value = check.CheckResult.ErrorMessage;
            cNode.Attributes.Append(cEMess);

            XmlAttribute cShowCnt = xDoc.CreateAttribute("ShowCount");
            cShowCnt.Value = check.CheckResult.ShowCountColumn.ToString();
            cNode.Attributes.Append(cShowCnt);

            XmlAttribute cShowVal = xDoc.CreateAttribute("ShowValues");
            cShowVal.Value = check.CheckResult.ShowValues.ToString();
            cNode.Attributes.Append(cShowVal);

            XmlAttribute cOver = xDoc.CreateAttribute("ResultCustomValue");
            cOver.Value = check.CheckResult.ResultCustomValue;
            cNode.Attributes.Append(cOver);

            XmlAttribute cRun = xDoc.CreateAttribute("WasRun");
            cRun.Value = check.CheckResult.CheckWasRun.ToString();
            cNode.Attributes.Append(cRun);

            XmlAttribute cNCountedOrder = xDoc.CreateAttribute("ListOrder");
            // Written as the ListMode name; CreateCheck maps any unknown name back to NoCount.
            cNCountedOrder.Value = check.CheckResult.NonCountedItemsListMode.ToString();
            cNode.Attributes.Append(cNCountedOrder);

            foreach (ElementData ele in check.CheckResult.ListItems)
            {
                XmlElement eNode = xDoc.CreateElement("Elements");
                
                XmlAttribute eAllowShow = xDoc.CreateAttribute("AllowShow");
                eAllowShow.Value = ele.AllowShow.ToString();
                eNode.Attributes.Append(eAllowShow);

                // Class is appended before its value is known; the switch below fills it in.
                XmlAttribute eFormat = xDoc.CreateAttribute("Class");
                eNode.Attributes.Append(eFormat);

                // The type pattern selects the form; any other ElementData type throws, which
                // aborts the whole save.
                switch (ele)
                {
                    case ElementDataRevit er:
                        eFormat.Value = "Revit";

                        XmlAttribute eName = xDoc.CreateAttribute("Name");
                        eName.Value = er.Name;
                        eNode.Attributes.Append(eName);

                        XmlAttribute eID = xDoc.CreateAttribute("ID");
                        // Written in invariant format so that long.Parse with InvariantCulture in
                        // CreateCheck reads it back.
                        eID.Value = er.ID.ToString(CultureInfo.InvariantCulture);
                        eNode.Attributes.Append(eID);

                        XmlAttribute eFamily = xDoc.CreateAttribute("Family");
                        eFamily.Value = er.FamilyName;
                        eNode.Attributes.Append(eFamily);

                        XmlAttribute eType = xDoc.CreateAttribute("Type");
                        eType.Value = er.TypeName;
                        eNode.Attributes.Append(eType);

                        XmlAttribute eCategory = xDoc.CreateAttribute("Category");
                        eCategory.Value = er.CategoryName;
                        eNode.Attributes.Append(eCategory);

                        XmlAttribute eValue = xDoc.CreateAttribute("Value");
                        eValue.Value = er.Value;
                        eNode.Attributes.Append(eValue);
                        break;
                    case ElementDataCad ec:
                        eFormat.Value = "ACAD";

                        XmlAttribute eFileName = xDoc.CreateAttribute("FileName");
                        // Null fields of this form are stored as empty strings, so CreateCheck
                        // reads them back as empty rather than null.
                        eFileName.Value = ec.FileName ?? string.Empty;
                        eNode.Attributes.Append(eFileName);

                        XmlAttribute eFilePath = xDoc.CreateAttribute("FilePath");
                        eFilePath.Value = ec.FilePath ?? string.Empty;
                        eNode.Attributes.Append(eFilePath);

                        XmlAttribute ePsetName = xDoc.CreateAttribute("PropertySetName");
                        ePsetName.Value = ec.PropertySetName ?? string.Empty;
                        eNode.Attributes.Append(ePsetName);

                        XmlAttribute ePropertyName = xDoc.CreateAttribute("PropertyName");
                        ePropertyName.Value = ec.PropertyName ?? string.Empty;
                        eNode.Attributes.Append(ePropertyName);

                        XmlAttribute ePropertyValue = xDoc.CreateAttribute("PropertyValue");
                        ePropertyValue.Value = ec.PropertyValue ?? string.Empty;
                        eNode.Attributes.Append(ePropertyValue);

                        XmlAttribute eSoftwareObjectType = xDoc.CreateAttribute("SoftwareObjectType");
                        eSoftwareObjectType.Value = ec.SoftwareObjectType ?? string.Empty;
                        eNode.Attributes.Append(eSoftwareObjectType);

                        XmlAttribute eObjectType = xDoc.CreateAttribute("ObjectType");
                        eObjectType.Value = ec.ObjectType ?? string.Empty;
                        eNode.Attributes.Append(eObjectType);

                        XmlAttribute eObjectName = xDoc.CreateAttribute("ObjectName");
                        eObjectName.Value = ec.ObjectName ?? string.Empty;
                        eNode.Attributes.Append(eObjectName);

                        XmlAttribute eObjectHandle = xDoc.CreateAttribute("ObjectHandle");
                        eObjectHandle.Value = ec.ObjectHandle ?? string.Empty;
                        eNode.Attributes.Append(eObjectHandle);
                        break;
                    default:
                        throw new InvalidOperationException("Element data type was not supported");
                }

                XmlAttribute cCount = xDoc.CreateAttribute("Count");
                // Count is written for both forms; CreateCheck requires it and parses it as an
                // invariant integer.
                cCount.Value = ele.ItemsCount.ToString(CultureInfo.InvariantCulture);
                eNode.Attributes.Append(cCount);

                cNode.AppendChild(eNode);
            }

            return cNode;
        }

        /// <summary>
        /// Writes a Section element with its ID, name, title and description, then its subsections
        /// recursively, then its checks. It never writes SectionResult, so sections written here
        /// are always read back through the nested branch of CreateSection.
        /// </summary>
        private XmlNode CreateSectionNode(XmlDocument xDoc, Section section)
        {
            if (xDoc == null)
            {
                throw new ArgumentNullException(nameof(xDoc));
            }

            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            XmlElement nod = xDoc.CreateElement("Section");
            
            XmlAttribute ID = xDoc.CreateAttribute("ID");
            ID.Value = section.Id.ToString();
            nod.Attributes.Append(ID);
            
            XmlAttribute sName = xDoc.CreateAttribute("SectionName");
            sName.Value = section.Name;
            nod.Attributes.Append(sName);

            XmlAttribute sTitle = xDoc.CreateAttribute("Title");
            sTitle.Value = section.Title;
            nod.Attributes.Append(sTitle);

            XmlAttribute sDesc = xDoc.CreateAttribute("Description");
            sDesc.Value = section.Description;
            nod.Attributes.Append(sDesc);
            
            foreach (Section s in section.SubSections)
            {
                nod.AppendChild(this.CreateSectionNode(xDoc, s));
            }

            foreach (Check c in section.Checks)
            {
                nod.AppendChild(this.CreateCheckNode(xDoc, c));
            }

            return nod;
        }

        /// <summary>
        /// Writes a Heading element with the ID, HeadingText and Description that CreateFileResult
        /// reads back, followed by one Section child per section; because Report nodes hold only
        /// headings, CreateFileResult recognises this layout from the first child.
        /// </summary>
        private XmlNode CreateHeadingNode(XmlDocument xDoc, Heading heading)
        {
            if (xDoc == null)
            {
                throw new ArgumentNullException(nameof(xDoc));
            }

            if (heading == null)
            {
                throw new ArgumentNullException(nameof(heading));
            }

            XmlElement nod = xDoc.CreateElement("Heading");
            
            XmlAttribute ID = xDoc.CreateAttribute("ID");
            ID.Value = heading.Id.ToString();
            nod.Attributes.Append(ID);

            XmlAttribute hValue = xDoc.CreateAttribute("HeadingText");
            hValue.Value = heading.HeaderValue;
            nod.Attributes.Append(hValue);

            XmlAttribute hDesc = xDoc.CreateAttribute("Description");
            hDesc.Value = heading.Description;
            nod.Attributes.Append(hDesc);

            foreach (Section s in heading.Sections)
            {
                nod.AppendChild(this.CreateSectionNode(xDoc, s));
            }

            return nod;
        }

        /// <summary>
        /// Writes one Report element carrying the file name, display date and check-set path, plus
        /// the set's title, date, author, description and image, which CreateFileResult uses to
        /// rebuild a cached set when the FileReport constructor leaves CheckSet null.
        /// </summary>
        private XmlNode CreateFileReportNode(XmlDocument xDoc, FileReport fileReport)
        {
            if (xDoc == null)
            {
                throw new ArgumentNullException(nameof(xDoc));
            }

            if (fileReport == null)
            {
                throw new ArgumentNullException(nameof(fileReport));
            }

            XmlElement nod = xDoc.CreateElement("Report");
            XmlAttribute fname = xDoc.CreateAttribute("RevitFile");
            fname.Value = fileReport.RevitFile;
            nod.Attributes.Append(fname);

            XmlAttribute rdate = xDoc.CreateAttribute("RunDate");
            // RunDate holds the DateDisplay text, which CreateFileResult passes unparsed to the
            // FileReport constructor.
            rdate.Value = fileReport.DateDisplay;
            nod.Attributes.Append(rdate);

            XmlAttribute cname = xDoc.CreateAttribute("ConfigFile");
            cname.Value = fileReport.CheckSetFile;
            nod.Attributes.Append(cname);
            
            XmlAttribute cTitle = xDoc.CreateAttribute("ConfigTitle");
            // CheckSet is dereferenced without a check, so a FileReport with a null CheckSet
            // throws here.
            cTitle.Value = fileReport.CheckSet.Title;
            nod.Attributes.Append(cTitle);


            XmlAttribute cUpdateDate = xDoc.CreateAttribute("ConfigDate");
            // ConfigDate is skipped for a MinValue LastUpdate, which avoids ToFileTime's range
            // error and lets the reader's TryParse fall back to MinValue.
            if (fileReport.CheckSet.LastUpdate != DateTime.MinValue)
            {
                cUpdateDate.Value = fileReport.CheckSet.LastUpdate.ToFileTime().ToString(CultureInfo.InvariantCulture);
                nod.Attributes.Append(cUpdateDate);
            }


            XmlAttribute cAuthor = xDoc.CreateAttribute("ConfigAuthor");
            cAuthor.Value = fileReport.CheckSet.Author;
            nod.Attributes.Append(cAuthor);


            XmlAttribute cDesc = xDoc.CreateAttribute("ConfigDescription");
            cDesc.Value = fileReport.CheckSet.Description;
            nod.Attributes.Append(cDesc);


            XmlAttribute cImagePath = xDoc.CreateAttribute("ConfigImage");
            cImagePath.Value = fileReport.CheckSet.ImagePath;
            nod.Attributes.Append(cImagePath);

            // Headings follow in list order; with none, the Report has no children and
            // CreateFileResult reads it back as one synthesized heading with no sections.
            foreach (Heading h in fileReport.Headings)
            {
                nod.AppendChild(this.CreateHeadingNode(xDoc, h));
            }

            return nod;
        }
    }
}
