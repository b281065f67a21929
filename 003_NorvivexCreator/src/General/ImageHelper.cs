using System.Resources;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// 对图像进行操作的辅助类。
	/// </summary>
	public class ImageHelper
	{
		/// <summary>
		/// 从资源中加载一个图像列表到ImageList控件中。
		/// </summary>
		/// <param name="rm">资源管理器。</param>
		/// <param name="imgName">图像名称。</param>
		/// <param name="listSize">图像列表中图像的数量。</param>
		/// <returns>根据输入参数创建的图像列表，若出错则返回NULL。</returns>
		public static ImageList LoadImageList(ResourceManager rm , string imgName, int listSize)
		{
			Image src = (Image)rm.GetObject(imgName);
			return LoadImageList(src , listSize);
		}

		/// <summary>
		/// 将内存中的一个图像对象读入到ImageList控件中。
		/// </summary>
		/// <param name="src">内存中的图像对象。</param>
		/// <param name="listSize">图像列表中图像的数量。</param>
		/// <returns>根据输入参数创建的图像列表，若出错则返回NULL。</returns>
		public static ImageList LoadImageList(Image src , int listSize)
		{
			// A missing image yields null instead of an empty list.
			if(src == null) return null;

			ImageList imgList = new ImageList();
			imgList.ColorDepth = ColorDepth.Depth24Bit;
			// Each frame is the strip's width divided by listSize at full height; e.g. a 160x16
			// strip with listSize 10 gives 16x16 frames. Integer division drops any leftover
			// pixels.
			imgList.ImageSize = new Size(
				src.Size.Width/listSize , src.Size.Height);
			// AddStrip cuts the strip into frames of ImageSize, so ImageSize must be set before
			// this call.
			imgList.Images.AddStrip(src);
			return imgList;
		}

		/// <summary>
		/// 从图像列表中取得一个特定的图像对象。
		/// </summary>
		/// <param name="rm">资源管理器。</param>
		/// <param name="imgName">图像名称。</param>
		/// <param name="listSize">图像列表中图像的数量。</param>
		/// <param name="imageIndex">指定图像对象的索引值。</param>
		/// <returns>指定索引值的eImage对象。</returns>
		public static Image LoadImageFromStrip(ResourceManager rm , 
			string imgName , int listSize , int imageIndex)
		{
			ImageList imgList = LoadImageList(rm , imgName , listSize);
			return imgList.Images[imageIndex];
		}
	}
}
