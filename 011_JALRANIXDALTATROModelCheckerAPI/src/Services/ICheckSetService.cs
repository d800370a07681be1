/*
 * Contract for loading, saving, cloning and converting check sets between file paths, XML
 * documents and objects.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using System.Xml;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services;

public interface ICheckSetService
{
    CheckSet GetCheckSet(string filePath);
    CheckSet GetCheckSet(XmlDocument xDoc);
    void SaveCheckSet(CheckSet checkSet, string filePath = null);
    XmlDocument GetXml(CheckSet checkSet);
    CheckSet CloneCheckSet(CheckSet original);
}
