/*
 * Holds one string per profile image size, ten in all from SizeX20 to SizeX360, each settable
 * after construction.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model;

public class UserProfileImages
{
    /// <summary>
    /// Leaves every size null; UserBase uses this when no image set is given.
    /// </summary>
    public UserProfileImages()
    {
    }

    /// <summary>
    /// Arguments map by position to the same-numbered property, so swapping two arguments silently
    /// swaps their sizes.
    /// </summary>
    public UserProfileImages(string sizeX20, string sizeX40, string sizeX50, string sizeX58, string sizeX80, string sizeX120, string sizeX160, string sizeX176, string sizeX240, string sizeX360)
    {
        this.SizeX20 = sizeX20;
        this.SizeX40 = sizeX40;
        this.SizeX50 = sizeX50;
        this.SizeX58 = sizeX58;
        this.SizeX80 = sizeX80;
        this.SizeX120 = sizeX120;
        this.SizeX160 = sizeX160;
        this.SizeX176 = sizeX176;
        this.SizeX240 = sizeX240;
        this.SizeX360 = sizeX360;
    }

    public string SizeX20 { get; set; }
    public string SizeX40 { get; set; }
    public string SizeX50 { get; set; }
    public string SizeX58 { get; set; }
    public string SizeX80 { get; set; }
    public string SizeX120 { get; set; }
    public string SizeX160 { get; set; }
    public string SizeX176 { get; set; }
    public string SizeX240 { get; set; }
    public string SizeX360 { get; set; }
}
