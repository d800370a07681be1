/*
 * Converts check-set definitions between XML documents rooted at an MCSettings element and the
 * in-memory CheckSet tree of headings, sections, checks and filters. Loading runs through
 * SetFromXml, which builds each heading and then recurses through CreateChildStructure,
 * CreateCheck and CreateFilter. Saving runs the other way through GetXml, CreateXmlSection,
 * CreateXmlCheck and CreateXmlFilter, and CloneCheckSet chains the two. Any element read without
 * an ID attribute clears FileFormatIsCurrent on the set being filled. During loading, each check's
 * prebuilt options object is created by the injected options service from the check's CheckType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;
using JALRANIX.DALTATRO.ModelChecker.API.Extensions;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;

/// <summary>
/// Represents the service for handling CheckSets
/// </summary>
public class CheckSetProviderService : ICheckSetProviderService {
    /// <summary>
    /// Constructs a new CheckSet Provider Service
    /// </summary>
    public CheckSetProviderService(IPreBuiltOptionsService preBuiltOptionsService) {
        // A null options service fails here at construction rather than later, when a check with a
        // CheckType is read.
        _preBuiltOptionsService = preBuiltOptionsService ?? throw new ArgumentNullException(nameof(preBuiltOptionsService));
    }

    /// <summary>
    /// Read only in CreateCheck, where it maps a parsed CheckType to a fresh prebuilt options
    /// object.
    /// </summary>
    private readonly IPreBuiltOptionsService _preBuiltOptionsService;

    #region ICheckSetProvider implementation

    /// <summary>
    /// Gets a CheckSet object from the file specified
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    public CheckSet GetCheckSet(string filePath) {
        // An empty or null path yields an empty set with an empty FilePath; no XML is touched in
        // that case.
        var cs = new CheckSet();
        if (string.IsNullOrEmpty(filePath)) {
            cs.HasRead = true;
            cs.FilePath = string.Empty;
        }
        else {
            // The extension test is case-insensitive: "rules.XML" passes, while "rules.json" or a
            // path with no extension throws.
            if (Path.GetExtension(filePath).ToLower() != ".xml")
                throw new Exception(MCResources.Warning_UnsupportedFile);
            
            cs.FilePath = filePath;
            var content = string.Empty;
            // Any path beginning with "http", which includes "https", is fetched over the shared
            // HttpClient, blocking until the download completes.
            if (filePath.ToLower().StartsWith("http")) {
                content = ServiceContainer.HttpClient.GetStringAsync(filePath).GetAwaiter().GetResult();
            }
            else if (File.Exists(filePath)) {
                content = File.ReadAllTextAsync(filePath).GetAwaiter().GetResult();
            }

            var xDoc = new XmlDocument();
            xDoc.LoadXml(content);

            SetFromXml(cs, xDoc);
            // For local files whose XML gave no date, as reported by IsDefaultDate, the file's
            // last write time is used instead; remote sources get no such fallback.
            if (cs.IsDefaultDate && !filePath.ToLower().StartsWith("http")) {
                var filePathInfo = new FileInfo(filePath);
                cs.LastUpdate = filePathInfo.LastWriteTime;
            }
        }

        // Both branches reach this point, so an empty-path set is also marked read and passed
        // through CleanAll.
        cs.HasRead = true;
        cs.CleanAll();
        return cs;
    }

    /// <summary>
    /// Same as the path overload but without extension, download or file-time handling, so FilePath
    /// stays at its default.
    /// </summary>
    public CheckSet GetCheckSet(XmlDocument xDoc) {
        var cs = new CheckSet();
        SetFromXml(cs, xDoc);
        cs.HasRead = true;
        cs.CleanAll();
        return cs;
    }

    /// <summary>
    /// An empty filePath falls back to the set's own FilePath; an explicit path also becomes the
    /// new FilePath, but only after the save succeeds.
    /// </summary>
    public void SaveCheckSet(CheckSet checkSet, string filePath) {
        var path = string.IsNullOrEmpty(filePath) ? checkSet.FilePath : filePath;
        var xDoc = GetXml(checkSet);
        // GetDirectoryName returns null for a path such as a drive root, which is turned into an
        // InvalidOperationException before anything is written.
        var dirPath = Path.GetDirectoryName(path) ?? throw new InvalidOperationException("Could not get directory path to save");
        if (!Directory.Exists(dirPath)) {
            Directory.CreateDirectory(dirPath);
        }

        xDoc.Save(path);
        // The attribute already written holds the previous LastUpdate (or the current time if it
        // was MinValue), so the in-memory value can be slightly later than the saved one.
        checkSet.LastUpdate = DateTime.Now;
        if (!string.IsNullOrEmpty(filePath)) checkSet.FilePath = filePath;
        checkSet.CleanAll();
    }

    /// <summary>
    /// Attribute and element names written here are the same names SetFromXml and its helpers
    /// switch on, so a saved set reloads field for field.
    /// </summary>
    public XmlDocument GetXml(CheckSet checkSet) {
        if (checkSet == null)
            throw new ArgumentNullException(nameof(checkSet));

        var currentDoc = new XmlDocument();
        XmlDeclaration xmlDeclaration = currentDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
        currentDoc.AppendChild(xmlDeclaration);

        XmlNode rootNode = currentDoc.CreateElement("MCSettings");
        // A freshly created element always has an attribute collection; this guard only satisfies
        // the null check before Append calls.
        if (rootNode.Attributes == null)
            throw new InvalidOperationException("Root node did not have an attribute set");

        XmlAttribute atrAllowRequired = currentDoc.CreateAttribute("AllowRequired");
        atrAllowRequired.Value = checkSet.AllowRequired.ToString();
        rootNode.Attributes.Append(atrAllowRequired);

        XmlAttribute atrName = currentDoc.CreateAttribute("Name");
        atrName.Value = checkSet.Title;
        rootNode.Attributes.Append(atrName);

        XmlAttribute atrAuthor = currentDoc.CreateAttribute("Author");
        atrAuthor.Value = checkSet.Author;
        rootNode.Attributes.Append(atrAuthor);

        XmlAttribute atrDesc = currentDoc.CreateAttribute("Description");
        atrDesc.Value = checkSet.Description;
        rootNode.Attributes.Append(atrDesc);

        XmlAttribute atrImage = currentDoc.CreateAttribute("Image");
        atrImage.Value = checkSet.ImagePath;
        rootNode.Attributes.Append(atrImage);

        XmlAttribute atrLastModified = currentDoc.CreateAttribute("LastModified");
        // Stored as a Windows file time in decimal text, which SetFromXml reads back with
        // long.Parse and DateTime.FromFileTime; an unset MinValue is replaced by the save moment.
        atrLastModified.Value = checkSet.LastUpdate == DateTime.MinValue
            ? DateTime.Now.ToFileTime().ToString()
            : checkSet.LastUpdate.ToFileTime().ToString();
        rootNode.Attributes.Append(atrLastModified);

        // Headings are written in collection order; each heading's sections are nested inside it,
        // and their own subsections and checks recurse further.
        foreach (Heading heading in checkSet.Headings) {
            XmlNode hdNode = currentDoc.CreateElement("Heading");
            if (hdNode.Attributes == null)
                throw new InvalidOperationException("Heading node did not have an attribute set");

            XmlAttribute atrHdId = currentDoc.CreateAttribute("ID");
            atrHdId.Value = heading.Id.ToString();
            hdNode.Attributes.Append(atrHdId);

            XmlAttribute atrHdText = currentDoc.CreateAttribute("HeadingText");
            atrHdText.Value = heading.HeaderValue;
            hdNode.Attributes.Append(atrHdText);

            XmlAttribute atrHdDesc = currentDoc.CreateAttribute("Description");
            atrHdDesc.Value = heading.Description;
            hdNode.Attributes.Append(atrHdDesc);

            XmlAttribute atrHdIsChecked = currentDoc.CreateAttribute("IsChecked");
            // IsCheckedDefault is written rather than IsChecked, so checkbox changes made at run
            // time are not persisted.
            atrHdIsChecked.Value = heading.IsCheckedDefault.ToString();
            hdNode.Attributes.Append(atrHdIsChecked);

            rootNode.AppendChild(hdNode);

            foreach (Section sc in heading.Sections) {
                XmlNode scNode = CreateXmlSection(sc, currentDoc);
                hdNode.AppendChild(scNode);
            }
        }

        // The root is appended after the declaration so it is the document's last child, which is
        // how SetFromXml locates it.
        currentDoc.AppendChild(rootNode);
        return currentDoc;
    }

    /// <summary>
    /// Deep copy by round-tripping through XML; unlike GetCheckSet it neither sets HasRead nor
    /// calls CleanAll, and FilePath is not carried because it is never written to the XML.
    /// </summary>
    public CheckSet CloneCheckSet(CheckSet original) {
        var xDoc = GetXml(original);
        var cs = new CheckSet();
        SetFromXml(cs, xDoc);
        return cs;
    }

    /// <summary>
    /// Resets FileFormatIsCurrent to true and empties Headings first, so the result reflects only
    /// this document; any later element without an ID turns the flag false.
    /// </summary>
    private void SetFromXml(CheckSet checkSet, XmlDocument xDoc) {
        if (checkSet == null)
            throw new ArgumentNullException(nameof(checkSet));

        if (xDoc == null)
            throw new ArgumentNullException(nameof(xDoc));

        checkSet.FileFormatIsCurrent = true;
        checkSet.Headings.Clear();

        // Relies on the root element being the final top-level node of the document, as GetXml
        // produces it.
        var rootNode = xDoc.LastChild ?? throw new InvalidDataException("Last child was not found");
        // Each root attribute is optional, and an absent one leaves the CheckSet's existing value.
        // AllowRequired uses bool.Parse, so "true" or "False" are accepted but other text throws
        // FormatException.
        if (rootNode.Attributes?["AllowRequired"] != null) {
            checkSet.AllowRequired = bool.Parse(rootNode.Attributes["AllowRequired"].Value);
        }

        if (rootNode.Attributes?["Name"] != null) {
            checkSet.Title = rootNode.Attributes["Name"].Value;
        }

        if (rootNode.Attributes?["Author"] != null) {
            checkSet.Author = rootNode.Attributes["Author"].Value;
        }

        if (rootNode.Attributes?["Description"] != null) {
            checkSet.Description = rootNode.Attributes["Description"].Value;
        }

        if (rootNode.Attributes?["Image"] != null) {
            checkSet.ImagePath = rootNode.Attributes["Image"].Value;
        }

        if (rootNode.Attributes?["LastModified"] != null) {
            // Reverses the encoding in GetXml: the decimal file time is parsed as a long and
            // converted to local time.
            checkSet.LastUpdate = DateTime.FromFileTime(long.Parse(rootNode.Attributes["LastModified"].Value));
        }

        // GetElementsByTagName matches Heading elements at any depth in the document, not only
        // direct children of the root.
        foreach (XmlNode headingNode in xDoc.GetElementsByTagName("Heading")) {
            // ID and Description are optional, but HeadingText is dereferenced directly, so a
            // Heading element without it throws NullReferenceException.
            var id = headingNode.Attributes["ID"]?.Value;
            if (string.IsNullOrEmpty(id)) checkSet.FileFormatIsCurrent = false;

            // ReSharper disable once PossibleNullReferenceException
            var heading = new Heading(headingNode.Attributes["HeadingText"].Value, checkSet, headingNode.Attributes["Description"]?.Value, id);
            if (headingNode.Attributes["IsChecked"] != null) {
                // Text that fails to parse yields false; a missing attribute keeps whatever
                // default the Heading constructor set.
                bool.TryParse(headingNode.Attributes["IsChecked"].Value, out bool result);
                heading.IsCheckedDefault = result;
                heading.IsChecked = result;
            }

            // Every child node of a heading is treated as a Section without checking its name.
            foreach (XmlNode node in headingNode.ChildNodes) {
                Section childSection = CreateChildStructure(node, heading, checkSet);
                heading.AddSection(childSection);
            }

            checkSet.Headings.Add(heading);
        }
    }

    /// <summary>
    /// Builds one section and recurses into nested Section elements with the same heading; Check
    /// elements go to CreateCheck and any other child names are ignored.
    /// </summary>
    private Section CreateChildStructure(XmlNode nd, Heading hd, CheckSet checkSet) {
        if (nd == null)
            throw new ArgumentNullException(nameof(nd));

        if (hd == null)
            throw new ArgumentNullException(nameof(hd));

        if (checkSet == null)
            throw new ArgumentNullException(nameof(checkSet));

        var id = nd.Attributes?["ID"]?.Value;
        if (string.IsNullOrEmpty(id)) checkSet.FileFormatIsCurrent = false;
        var csNode = new Section(hd, id);
        if (nd.Attributes != null) {
            // Attributes are matched by exact name, so unknown or differently cased names are
            // silently skipped.
            foreach (XmlAttribute atr in nd.Attributes) {
                switch (atr.Name) {
                case "SectionName":
                    csNode.Name = atr.Value;
                    break;
                case "Title":
                    csNode.Title = atr.Value;
                    break;
                case "IsChecked":
                    // Unparseable text sets both the default and current state to false.
                    bool.TryParse(atr.Value, out bool result);
                    csNode.IsCheckedDefault = result;
                    csNode.IsChecked = result;
                    break;
                case "Description":
                    csNode.Description = atr.Value;
                    break;
                }
            }
        }

        foreach (XmlNode cnd in nd.ChildNodes) {
            switch (cnd.Name) {
            case "Section":
                Section childSection = CreateChildStructure(cnd, hd, checkSet);
                csNode.AddSection(childSection);
                break;
            case "Check":
                Check childCheck = CreateCheck(cnd, csNode, checkSet);
                // CreateCheck returns null only when its parent is not a Section, and csNode
                // always is one.
                if (childCheck != null) csNode.AddCheck(childCheck);
                break;
            }
        }

        return csNode;
    }


    /// <summary>
    /// The ID is checked before the parent type test, so even a check that returns null can clear
    /// FileFormatIsCurrent.
    /// </summary>
    private Check CreateCheck(XmlNode nd, object parent, CheckSet checkSet) {
        if (nd == null)
            throw new ArgumentNullException(nameof(nd));

        var id = nd.Attributes?["ID"]?.Value;
        if (string.IsNullOrEmpty(id)) checkSet.FileFormatIsCurrent = false;
        var ckNode = new Check(checkSet, id);
        if (!(parent is Section section)) return null;
        ckNode.ParentSection = section;
        ckNode.IsCheckedDefault = section.IsCheckedDefault;
        // These values are collected first and applied after the loop, so the outcome does not
        // depend on the order of attributes in the element.
        bool? useModelCheckType = null;
        bool? showElementList = null;
        bool? isChecked = null;
        if (nd.Attributes != null) {
            foreach (XmlAttribute atr in nd.Attributes) {
                switch (atr.Name) {
                case "CheckName":
                    ckNode.Name = atr.Value;
                    break;
                case "IsModelCheck":
                    useModelCheckType = bool.Parse(atr.Value);
                    break;
                case "Description":
                    ckNode.Description = atr.Value;
                    break;
                case "ShowList":
                    showElementList = bool.Parse(atr.Value);
                    break;
                case "FailureMessage":
                    ckNode.FailureMessage = atr.Value;
                    break;
                case "ResultCondition":
                    // Enum.IsDefined with a string matches exact, case-sensitive member names
                    // only; anything else throws with a localized message.
                    if (Enum.IsDefined(typeof(Enums.ResultConditions), atr.Value)) {
                        ckNode.ResultCondition = (Enums.ResultConditions) Enum.Parse(typeof(Enums.ResultConditions), atr.Value);
                    }
                    else throw new Exception(MCResources.Warning_UnsupportedResultCondition);

                    break;
                // An alternative encoding of the result condition; if both this and
                // ResultCondition appear, the one later in attribute order wins.
                case "FailureCondition":
                    switch (atr.Value) {
                    case "NoElements":
                        ckNode.ResultCondition = Enums.ResultConditions.FailNoElements;
                        break;
                    case "ReportElements":
                        ckNode.ResultCondition = Enums.ResultConditions.FailMatchingElements;
                        break;
                    default:
                        throw new ArgumentException(string.Format(MCResources.Warning_InvalidFailCondition, atr.Value));
                    }

                    break;
                case "CheckType":
                    // Enum.Parse is case-sensitive here and throws on unknown names. The options
                    // object is created now, and PrebuiltOptions children are only handled after
                    // all attributes, so attribute order cannot leave it missing.
                    ckNode.CheckType = (Enums.CheckTypes) Enum.Parse(typeof(Enums.CheckTypes), atr.Value);
                    ckNode.PrebuiltOptions = _preBuiltOptionsService.GetPrebuiltOptions(ckNode.CheckType);
                    break;
                case "IsRequired":
                    bool.TryParse(atr.Value, out bool isRequiredValue);
                    ckNode.IsRequired = isRequiredValue;
                    break;
                case "IsChecked":
                    bool.TryParse(atr.Value, out bool isCheckedValue);
                    isChecked = isCheckedValue;
                    break;
                }
            }
        }

        // An explicit IsChecked wins, otherwise the section default applies: a section defaulting
        // to true gives a check without the attribute true, while IsChecked="False" gives false.
        ckNode.IsCheckedDefault = isChecked ?? ckNode.ParentSection.IsCheckedDefault;
        ckNode.IsChecked = ckNode.IsCheckedDefault;
        // IsModelCheck="True" overrides any ResultCondition or FailureCondition: with
        // ShowList="True" it becomes ModelAndShowList, and with ShowList missing or false it
        // becomes ModelWithoutList. GetXml never writes these two attributes, so a saved file
        // keeps the outcome as ResultCondition.
        if (useModelCheckType ?? default) {
            ckNode.ResultCondition = (showElementList ?? default) ? Enums.ResultConditions.ModelAndShowList : Enums.ResultConditions.ModelWithoutList;
        }

        foreach (XmlNode cnd in nd.ChildNodes) {
            switch (cnd.Name) {
            case "Filter":
                Filter fltNode = CreateFilter(cnd, ckNode, checkSet);
                ckNode.Filters.Add(fltNode);
                break;
            case "PrebuiltOptions":
                var prebuiltOptions = ckNode.PrebuiltOptions;
                // Without a CheckType-created options object the serialized options are skipped
                // rather than deserialized.
                if (prebuiltOptions == null) break;
                prebuiltOptions.DeserializeFromXml((XmlElement) cnd);
                break;
            case "Tag":
                // A Tag element must carry a Value attribute; otherwise this throws
                // NullReferenceException.
                ckNode.Tags.Add(cnd.Attributes!["Value"].Value);
                break;
            }
        }

        return ckNode;
    }

    /// <summary>
    /// Filter enum attributes are parsed by exact name with Enum.Parse, so unknown text throws
    /// ArgumentException and aborts the whole load.
    /// </summary>
    private Filter CreateFilter(XmlNode nd, Check parent, CheckSet checkSet) {
        if (nd == null)
            throw new ArgumentNullException(nameof(nd));

        if (parent == null)
            throw new ArgumentNullException(nameof(parent));

        if (checkSet == null)
            throw new ArgumentNullException(nameof(checkSet));

        var id = nd.Attributes?["ID"]?.Value;
        if (string.IsNullOrEmpty(id)) checkSet.FileFormatIsCurrent = false;
        var fltrNode = new Filter(parent, id);

        // Element nodes always expose an attribute collection, so this early return only applies
        // to non-element nodes.
        if (nd.Attributes == null) return fltrNode;

        foreach (XmlAttribute atr in nd.Attributes) {
            switch (atr.Name) {
            case "Operator":
                fltrNode.Operator = (Enums.Operators) Enum.Parse(typeof(Enums.Operators), atr.Value);
                break;
            case "Category":
                switch (atr.Value) {
                // The names "Heirarchy" and "SystemType" are mapped to TypeOrInstance and APIType;
                // all other text must be a Categories member name.
                case "Heirarchy":
                    fltrNode.Category = Enums.Categories.TypeOrInstance;
                    break;
                case "SystemType":
                    fltrNode.Category = Enums.Categories.APIType;
                    break;
                default:
                    fltrNode.Category = (Enums.Categories) Enum.Parse(typeof(Enums.Categories), atr.Value);
                    break;
                }

                break;
            case "Property":
                fltrNode.Property = atr.Value.GetCoreValue();
                break;
            case "Condition":
                fltrNode.Condition = (Enums.Conditions) Enum.Parse(typeof(Enums.Conditions), atr.Value);
                break;
            case "Value":
                fltrNode.Value = atr.Value.GetCoreValue();
                break;
            case "Unit":
                fltrNode.Unit = (Enums.Units) Enum.Parse(typeof(Enums.Units), atr.Value);
                break;
            case "UnitClass":
                fltrNode.UnitClass = (Enums.UnitClasses) Enum.Parse(typeof(Enums.UnitClasses), atr.Value);
                break;
            case "FieldTitle":
                fltrNode.FieldTitle = atr.Value;
                break;
            case "UserDefined":
                // Unlike the IsChecked handling, bool.Parse here throws on anything but a boolean
                // string instead of defaulting to false.
                fltrNode.FieldIsUserDefined = bool.Parse(atr.Value);
                break;
            case "Validation":
                fltrNode.Validation = (Enums.ValidationTypes) Enum.Parse(typeof(Enums.ValidationTypes), atr.Value);
                break;
            case "CaseInsensitive":
                fltrNode.CaseInsensitive = bool.Parse(atr.Value);
                break;
            }
        }

        return fltrNode;
    }

    /// <summary>
    /// Subsections are appended before checks; on reload CreateChildStructure dispatches on element
    /// name, so this order is not required for a correct read.
    /// </summary>
    private XmlNode CreateXmlSection(Section sc, XmlDocument xDoc) {
        if (sc == null)
            throw new ArgumentNullException(nameof(sc));

        if (xDoc == null)
            throw new ArgumentNullException(nameof(xDoc));

        XmlNode scNode = xDoc.CreateElement("Section");
        if (scNode.Attributes == null)
            throw new InvalidOperationException("Section node did not have an attribute set");

        XmlAttribute scID = xDoc.CreateAttribute("ID");
        scID.Value = sc.Id.ToString();
        scNode.Attributes.Append(scID);

        XmlAttribute scName = xDoc.CreateAttribute("SectionName");
        scName.Value = sc.Name;
        scNode.Attributes.Append(scName);

        XmlAttribute scTitle = xDoc.CreateAttribute("Title");
        scTitle.Value = sc.Title;
        scNode.Attributes.Append(scTitle);

        XmlAttribute scIsChecked = xDoc.CreateAttribute("IsChecked");
        scIsChecked.Value = sc.IsCheckedDefault.ToString();
        scNode.Attributes.Append(scIsChecked);


        XmlAttribute scDesc = xDoc.CreateAttribute("Description");
        scDesc.Value = sc.Description;
        scNode.Attributes.Append(scDesc);

        foreach (Section subSection in sc.SubSections) {
            XmlNode subNode = CreateXmlSection(subSection, xDoc);
            scNode.AppendChild(subNode);
        }

        foreach (Check ck in sc.Checks) {
            XmlNode chkNode = CreateXmlCheck(ck, xDoc);
            scNode.AppendChild(chkNode);
        }

        return scNode;
    }

    /// <summary>
    /// Only ResultCondition is written, never FailureCondition, IsModelCheck or ShowList, so a
    /// reloaded check always takes the ResultCondition path in CreateCheck.
    /// </summary>
    private XmlNode CreateXmlCheck(Check ck, XmlDocument xDoc) {
        if (ck == null)
            throw new ArgumentNullException(nameof(ck));

        if (xDoc == null)
            throw new ArgumentNullException(nameof(xDoc));

        XmlNode chkNode = xDoc.CreateElement("Check");
        if (chkNode.Attributes == null)
            throw new InvalidOperationException("Check node did not have an attribute set");

        XmlAttribute chkID = xDoc.CreateAttribute("ID");
        chkID.Value = ck.Id.ToString();
        chkNode.Attributes.Append(chkID);

        XmlAttribute chkName = xDoc.CreateAttribute("CheckName");
        chkName.Value = ck.Name;
        chkNode.Attributes.Append(chkName);

        XmlAttribute chkDesc = xDoc.CreateAttribute("Description");
        chkDesc.Value = ck.Description;
        chkNode.Attributes.Append(chkDesc);

        XmlAttribute chkFailureMes = xDoc.CreateAttribute("FailureMessage");
        chkFailureMes.Value = ck.FailureMessage;
        chkNode.Attributes.Append(chkFailureMes);

        XmlAttribute chkResultCondition = xDoc.CreateAttribute("ResultCondition");
        chkResultCondition.Value = ck.ResultCondition.ToString();
        chkNode.Attributes.Append(chkResultCondition);

        XmlAttribute chktype = xDoc.CreateAttribute("CheckType");
        chktype.Value = ck.CheckType.ToString();
        chkNode.Attributes.Append(chktype);

        XmlAttribute chkIsRequired = xDoc.CreateAttribute("IsRequired");
        chkIsRequired.Value = ck.IsRequired.ToString();
        chkNode.Attributes.Append(chkIsRequired);

        XmlAttribute chkIsChecked = xDoc.CreateAttribute("IsChecked");
        chkIsChecked.Value = ck.IsCheckedDefault.ToString();
        chkNode.Attributes.Append(chkIsChecked);

        // Options are nested as a PrebuiltOptions child; on reload they are restored only if the
        // CheckType attribute recreated an options object.
        if (ck.PrebuiltOptions != null) {
            chkNode.AppendChild(ck.PrebuiltOptions.SerializeToXml(xDoc, "PrebuiltOptions"));
        }

        // Each tag becomes its own Tag element with a Value attribute, the shape CreateCheck
        // requires when reading.
        foreach (string tag in ck.Tags) {
            XmlElement tagNode = xDoc.CreateElement("Tag");
            XmlAttribute tagAtr = xDoc.CreateAttribute("Value");
            tagAtr.Value = tag;
            tagNode.Attributes.Append(tagAtr);
            chkNode.AppendChild(tagNode);
        }

        foreach (Filter flt in ck.Filters) {
            XmlNode filterNode = CreateXmlFilter(flt, xDoc);
            chkNode.AppendChild(filterNode);
        }

        return chkNode;
    }

    /// <summary>
    /// Enum fields are written with ToString, giving member names that CreateFilter's Enum.Parse
    /// reads back; Category is always written under its current member name.
    /// </summary>
    private XmlNode CreateXmlFilter(Filter flt, XmlDocument xDoc) {
        if (flt == null)
            throw new ArgumentNullException(nameof(flt));

        if (xDoc == null)
            throw new ArgumentNullException(nameof(xDoc));

        XmlElement fltNode = xDoc.CreateElement("Filter");
        if (fltNode.Attributes == null)
            throw new InvalidOperationException("Filter node did not have an attribute set");

        XmlAttribute fltID = xDoc.CreateAttribute("ID");
        fltID.Value = flt.Id.ToString();
        fltNode.Attributes.Append(fltID);

        XmlAttribute fltOp = xDoc.CreateAttribute("Operator");
        fltOp.Value = flt.Operator.ToString();
        fltNode.Attributes.Append(fltOp);

        XmlAttribute fltCategory = xDoc.CreateAttribute("Category");
        fltCategory.Value = flt.Category.ToString();
        fltNode.Attributes.Append(fltCategory);

        XmlAttribute fltProp = xDoc.CreateAttribute("Property");
        fltProp.Value = flt.Property;
        fltNode.Attributes.Append(fltProp);

        XmlAttribute fltCond = xDoc.CreateAttribute("Condition");
        fltCond.Value = flt.Condition.ToString();
        fltNode.Attributes.Append(fltCond);

        XmlAttribute fltVal = xDoc.CreateAttribute("Value");
        fltVal.Value = flt.Value;
        fltNode.Attributes.Append(fltVal);

        XmlAttribute fltCaseInsensitive = xDoc.CreateAttribute("CaseInsensitive");
        fltCaseInsensitive.Value = flt.CaseInsensitive.ToString();
        fltNode.Attributes.Append(fltCaseInsensitive);

        XmlAttribute fltUnit = xDoc.CreateAttribute("Unit");
        fltUnit.Value = flt.Unit.ToString();
        fltNode.Attributes.Append(fltUnit);

        XmlAttribute fltUnitClass = xDoc.CreateAttribute("UnitClass");
        fltUnitClass.Value = flt.UnitClass.ToString();
        fltNode.Attributes.Append(fltUnitClass);

        XmlAttribute fltfieldTitle = xDoc.CreateAttribute("FieldTitle");
        fltfieldTitle.Value = flt.FieldTitle;
        fltNode.Attributes.Append(fltfieldTitle);

        XmlAttribute fltUserDefined = xDoc.CreateAttribute("UserDefined");
        fltUserDefined.Value = flt.FieldIsUserDefined.ToString();
        fltNode.Attributes.Append(fltUserDefined);

        XmlAttribute fltValidation = xDoc.CreateAttribute("Validation");
        fltValidation.Value = flt.Validation.ToString();
        fltNode.Attributes.Append(fltValidation);

        return fltNode;
    }

    #endregion
}
