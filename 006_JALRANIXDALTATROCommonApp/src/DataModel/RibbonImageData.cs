/*
 * An immutable pair of ribbon images, one light and one dark variant; the constructor rejects null
 * for either, so both are always present.
 */
using System;
using System.Windows.Media;

namespace JALRANIX.DALTATRO.Common.App.DataModel
{
    public class RibbonImageData
    {
        public ImageSource LightImage { get; }

        public ImageSource DarkImage { get; }

        public RibbonImageData(ImageSource lightImage, ImageSource darkImage)
        {
            LightImage = lightImage ?? throw new ArgumentNullException(nameof(lightImage));
            DarkImage = darkImage ?? throw new ArgumentNullException(nameof(darkImage));
        }
    }
}
