/*
 * Holds the settings for one PDF reduction run as plain settable properties. Each property starts
 * at its initializer value: medium image quality, recompression, color detection, packing and
 * downscaling on, DownscaleResolution 150, PdfVersion15 output, unknown scanner source,
 * MaxBitmapPerPage 500 and PageProgression on. Every other flag starts false and every string
 * starts null. The class is marked Serializable, so a configured instance can be serialized as a
 * whole.
 */
using System;

namespace GdPicture14.Internal.PDF.Reducer.Configuration
{
	[Serializable]
	internal sealed class PDFReducerConfiguration
	{
		public ImageQuality ImageQuality { get; set; } = ImageQuality.ImageQualityMedium;

		public bool RecompressImages { get; set; } = true;

		public bool EnableColorDetection { get; set; } = true;

		public bool PackDocument { get; set; } = true;

		public bool DownscaleImages { get; set; } = true;

		public int DownscaleResolution { get; set; } = 150;

		public bool FastWebView { get; set; }

		public bool RemoveFormFields { get; set; }

		public bool RemoveAnnotations { get; set; }

		public bool RemoveBookmarks { get; set; }

		public bool RemoveEmbeddedFiles { get; set; }

		public bool RemoveHyperlinks { get; set; }

		public bool EnableCharRepair { get; set; }

		public bool EnableMRC { get; set; }

		/// <summary>
		/// The default is PdfVersion15 rather than PdfVersionRetainExisting, so an unchanged
		/// configuration asks for version 1.5 output.
		/// </summary>
		public PDFVersion OutputFormat { get; set; } = PDF.Reducer.PDFVersion.PdfVersion15;

		public string ProducerName { get; set; }

		public bool EnableJPEG2000 { get; set; } = true;

		public PDFScannerSource ScannerSource { get; set; } = PDF.Reducer.PDFScannerSource.PDFScannerSourceUnknown;

		public int MaxBitmapPerPage { get; set; } = 500;

		public bool ProEvaluation { get; set; }

		public bool PageProgression { get; set; } = true;

		public string Title { get; set; }

		public string Producer { get; set; }

		public string Author { get; set; }

		public bool KeepOriginalLastWriteAcessTime { get; set; }

		public bool DeleteOriginalFileOnSuccess { get; set; }
	}
}
