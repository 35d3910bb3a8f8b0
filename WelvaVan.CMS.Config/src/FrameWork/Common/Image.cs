/*
 * Writes a resized JPEG copy of an image file. The mode string chooses the target size and the
 * source rectangle. HW stretches to width by height. W and H compute the other side from the
 * source aspect ratio. Cut crops the centre of the source to the target ratio. Any other mode
 * behaves like HW. The chosen region is drawn into a new bitmap with high-quality interpolation
 * and saved as JPEG, whatever extension thumbnailPath has.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace FrameWork.Common
{
    /// <summary>
    /// 图片处理
    /// </summary>
    public class Image
    {
        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="originalImagePath">源图路径（物理路径）</param>
        /// <param name="thumbnailPath">缩略图路径（物理路径）</param>
        /// <param name="width">缩略图宽度</param>
        /// <param name="height">缩略图高度</param>
        /// <param name="mode">HW：指定宽高（可能变形）；W：指定宽，高按比例；H：指定高，宽按比例；Cut：指定宽高裁减（不变形）</param>
        public static void MakeThumbnail(string originalImagePath, string thumbnailPath, int width, int height, string mode)
        {
            using (System.Drawing.Image originalImage = System.Drawing.Image.FromFile(originalImagePath))
            {
                int towidth = width;
                int toheight = height;
                int x = 0;
                int y = 0;
                int ow = originalImage.Width;
                int oh = originalImage.Height;

                switch (mode)
                {
                    case "W":
                        // Integer division truncates: an 800x600 source at width 140 gives height
                        // 600*140/800 = 105.
                        toheight = originalImage.Height * width / originalImage.Width;
                        break;
                    case "H":
                        // Example: an 800x600 source at height 120 gives width 800*120/600 = 160.
                        towidth = originalImage.Width * height / originalImage.Height;
                        break;
                    case "Cut":
                        // When the source is relatively wider than the target, the full height is
                        // kept and the width is cropped around the centre. Example, 800x600 to
                        // 140x120: 1.333 > 1.167, so ow = 600*140/120 = 700 and x = (800-700)/2 =
                        // 50.
                        if ((double)originalImage.Width / (double)originalImage.Height > (double)towidth / (double)toheight)
                        {
                            oh = originalImage.Height;
                            ow = originalImage.Height * towidth / toheight;
                            x = (originalImage.Width - ow) / 2;
                        }
                        else
                        {
                            // When the source is relatively taller or equal, the full width is
                            // kept and the height is cropped around the centre. Example, 600x800
                            // to 140x120: oh = 600*120/140 = 514 and y = (800-514)/2 = 143.
                            ow = originalImage.Width;
                            oh = originalImage.Width * toheight / towidth;
                            y = (originalImage.Height - oh) / 2;
                        }
                        break;
                    default:
                        break;
                }

                using (Bitmap bitmap = new Bitmap(towidth, toheight))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.InterpolationMode = InterpolationMode.High;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.Clear(Color.Transparent);
                    // Maps the source rectangle onto the whole target. Only Cut narrows the
                    // source; the other modes draw the full image.
                    g.DrawImage(originalImage, new Rectangle(0, 0, towidth, toheight), new Rectangle(x, y, ow, oh), GraphicsUnit.Pixel);
                    // FromFile keeps the source file locked until it is disposed, and saving
                    // happens inside that using block, so thumbnailPath must differ from
                    // originalImagePath.
                    bitmap.Save(thumbnailPath, ImageFormat.Jpeg);
                }
            }
        }
    }
}
