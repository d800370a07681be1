namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// A linked model that can be exported with the host.
    /// </summary>
    public class LinkSettings
    {
        public string FilePath { get; set; }
        public bool HasCobieData { get; set; }
        public bool IsChecked { get; set; }
    }
}
