/*
 * Four image quality levels, numbered 0 to 3 in the order listed.
 */
namespace GdPicture14.Internal.PDF.Reducer
{
	internal enum ImageQuality
	{
		ImageQualityLow,
		ImageQualityMedium,
		ImageQualityHigh,
		ImageQualityVeryHigh
	}
}
