/*
 * Declares loading a CheckSet from a file path or an XmlDocument, converting it to XML, saving it
 * to a file and cloning it.
 */
using System.Xml;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface ICheckSetProviderService
    {
        CheckSet GetCheckSet(string filePath);
        CheckSet GetCheckSet(XmlDocument xDoc);

        void SaveCheckSet(CheckSet checkSet, string filePath = null);

        XmlDocument GetXml(CheckSet checkSet);

        CheckSet CloneCheckSet(CheckSet original);
    }
}
