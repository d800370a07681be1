/*
 * Pairs a ribbon push button, which must not be null, with optional small and large image sets
 * that can be assigned later.
 */
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.Common.App.DataModel
{
    public class RibbonButtonConfig
    {
        public PushButton Button { get; set; }

        public RibbonImageData Image { get; set; }

        public RibbonImageData LargeImage { get; set; }

        public RibbonButtonConfig(PushButton button)
        {
            Button = button ?? throw new System.ArgumentNullException(nameof(button));
        }
    }
}
