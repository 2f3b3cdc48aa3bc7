namespace pellabexImageConv.pellabexUtils
{
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using stdole;

    public class ConvertImage : AxHost
    {
        public ConvertImage() : base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
        {
        }

        public static IPictureDisp ImageToIPicture(System.Drawing.Image Image)
        {
            stdole.IPictureDisp Result = (stdole.IPictureDisp)AxHost.GetIPictureFromPicture(Image);
            return Result;
        }

        public static System.Drawing.Image IPictureToImage(stdole.IPictureDisp Image)
        {
            System.Drawing.Image Result = (System.Drawing.Image)AxHost.GetPictureFromIPicture(Image);
            return Result;
        }
    }
}
