// Stand-in for the Revit API (the host can't be had): Autodesk.Revit.DB.Architecture/Mechanical/Plumbing/Structure/Electrical/Visual/IFC types the code uses.
using System;

namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room : SpatialElement
    {
        /// <summary>
        /// This stub tests only the axis-aligned Extent box, whereas Revit tests the room's own
        /// shape.
        /// </summary>
        public bool IsPointInRoom(XYZ point) => Contains(point);
        /// <summary>
        /// This is settable here, but read-only in Revit.
        /// </summary>
        public double Volume { get; set; }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space : SpatialElement
    {
        public bool IsPointInSpace(XYZ point) => Contains(point);
        public double Volume { get; set; }
        public Zone Zone { get; set; }
    }

    public partial class Zone : Element { }

    public partial class MechanicalSystem : MEPSystem
    {
        /// <summary>
        /// This stub gives the same set as Elements, whereas Revit's DuctNetwork gives the ducts
        /// and fittings of the network.
        /// </summary>
        public ElementSet DuctNetwork => Elements;
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class PipingSystem : MEPSystem
    {
        public ElementSet PipingNetwork => Elements;
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural = 0, Beam = 1, Brace = 2, Column = 3, Footing = 4, UnknownFraming = 5 }
}

namespace Autodesk.Revit.DB.Electrical
{
    public partial class ElectricalSystem : MEPSystem { }
}

namespace Autodesk.Revit.DB.Visual
{
    public partial class Asset { }
}

namespace Autodesk.Revit.DB.IFC
{
    public enum IFCProjectLevelGUIDType { Building = 0, Project = 2, Site = 3 }

    public static class ExporterIFCUtils
    {
        /// <summary>A stable id per document and kind, in the 22-character IFC base-64 form.</summary>
        public static string CreateProjectLevelGUID(Document document, IFCProjectLevelGUIDType guidType)
        {
            var key = (document.ProjectInformation?.UniqueId ?? document.Title) + "/" + guidType;
            var bytes = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(key));
            const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";
            var n = new System.Numerics.BigInteger(bytes, true, true);
            var text = new char[22];
            for (var i = 21; i >= 0; i--) { text[i] = chars[(int)(n % 64)]; n /= 64; }
            return new string(text);
        }
    }
}
