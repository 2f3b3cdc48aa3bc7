/*
 * Converts in both directions between System.Drawing images and OLE IPictureDisp pictures through
 * AxHost's picture conversion helpers.
 */
namespace pellabexImageConv.pellabexUtils
{
    using System.Drawing;
    using System.Windows.Forms;
    using stdole;

    /// <summary>
    /// Inherits AxHost because GetIPictureFromPicture and GetPictureFromIPicture are protected
    /// static members, reachable only from a subclass.
    /// </summary>
    public class ConvertImage : AxHost
    {
        public ConvertImage() : base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
        {
        }

        public static IPictureDisp ImageToIPicture(System.Drawing.Image image)
        {
            return (stdole.IPictureDisp)AxHost.GetIPictureFromPicture(image);
        }

        public static System.Drawing.Image IPictureToImage(stdole.IPictureDisp picture)
        {
            return AxHost.GetPictureFromIPicture(picture);
        }
    }
}
