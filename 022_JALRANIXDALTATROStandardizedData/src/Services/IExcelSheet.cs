namespace JALRANIX.DALTATRO.StandardizedData.API.Services
{
    /// <summary>
    /// A worksheet; rows and columns start at 1.
    /// </summary>
    public interface IExcelSheet
    {
        string Name { get; set; }

        T GetValue<T>(int row, int column);
    }
}
