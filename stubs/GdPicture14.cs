// Stand-in for the parts of the GdPicture14 imaging SDK that the batch helpers call: the
// document formats and the format of a file by its extension.
using System.IO;

namespace GdPicture14
{
	public enum DocumentFormat
	{
		DocumentFormatUNKNOWN,
		DocumentFormatPDF,
		DocumentFormatTIFF,
		DocumentFormatJPEG,
		DocumentFormatPNG,
		DocumentFormatBMP
	}

	public static class GdPictureDocumentUtilities
	{
		public static DocumentFormat GetDocumentFormatFromFileName(string fileName)
		{
			switch (Path.GetExtension(fileName).ToLowerInvariant())
			{
			case ".pdf":
				return DocumentFormat.DocumentFormatPDF;
			case ".tif":
			case ".tiff":
				return DocumentFormat.DocumentFormatTIFF;
			case ".jpg":
			case ".jpeg":
				return DocumentFormat.DocumentFormatJPEG;
			case ".png":
				return DocumentFormat.DocumentFormatPNG;
			case ".bmp":
				return DocumentFormat.DocumentFormatBMP;
			default:
				return DocumentFormat.DocumentFormatUNKNOWN;
			}
		}
	}
}
