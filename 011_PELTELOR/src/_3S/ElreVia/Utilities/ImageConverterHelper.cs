/*
 * Turns an image into Base64 text through ImageConverter's byte array conversion, and back again.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Helper class for image converter, making conversions between images and strings represented bitmaps.
	/// </summary>
	public static class ImageConverterHelper
	{
		/// <summary>
		/// Images to base64 sting.
		/// </summary>
		/// <param name="image">The image.</param>
		public static string ImageToBase64Sting(System.Drawing.Image image)
		{
			if (image != null)
			{
				ImageConverter converter = new ImageConverter();
				// InsertLineBreaks breaks the text every 76 characters; Convert.FromBase64String
				// ignores such whitespace, so the output reads back unchanged. A null image gives
				// null.
				return System.Convert.ToBase64String((byte[])converter.ConvertTo(image, typeof(byte[])), System.Base64FormattingOptions.InsertLineBreaks);
			}
			return null;
		}

		/// <summary>
		/// Images from base64 string.
		/// </summary>
		/// <param name="base64String">The BASE64 string.</param>
		public static Image ImageFromBase64String(string base64String)
		{
			byte[] arrayBA = System.Convert.FromBase64String(base64String);
			if (arrayBA != null)
			{
				ImageConverter iconvert = new ImageConverter();
				// as yields null when the converted object is not an Image.
				return iconvert.ConvertFrom(arrayBA) as Image;
			}
			return null;
		}
	}
}
