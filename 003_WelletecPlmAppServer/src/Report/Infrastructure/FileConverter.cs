/*
 * Converts an in-memory report between formats through a scratch directory. The input is written
 * to a uniquely named temp folder, ConvertAsync is asked for the path of the output file, and that
 * file is read back into a new MemoryStream. A finally block removes the folder and everything in
 * it whether the steps succeed or throw.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.Report.Models.Enum;
using Microsoft.OpenApi.Extensions;

namespace Welletec.Plm.AppServer.Report.Infrastructure
{
	public class FileConverter
	{
		public async Task<MemoryStream> ConvertDocumentFormatAsync(
			MemoryStream stream,
			ServerReportTypes reportType,
			ExportServerReportFormats exportFormat)
		{
			var result = await ConvertDocumentAsync(stream, reportType, exportFormat);
			return result;
		}

		async Task<MemoryStream> ConvertDocumentAsync(
			MemoryStream stream,
			ServerReportTypes reportType,
			ExportServerReportFormats targetFormat)
		{
			var tempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(tempDir);

			try
			{
				// The input file takes the report type's display name as its extension.
				var inputExt = $"input.{reportType.GetDisplayName()}";
				var inputPath = Path.Combine(tempDir, inputExt);

				await File.WriteAllBytesAsync(inputPath, stream.ToArray());

				var resultPath = await ConvertAsync(inputPath, tempDir, reportType, targetFormat);

				var resultStream = await ReadResultFileAsync(resultPath);
				return resultStream;
			}
			finally
			{
				if (Directory.Exists(tempDir))
					Directory.Delete(tempDir, recursive: true);
			}
		}

		async Task<string> ConvertAsync(string inputPath, string tempDir, ServerReportTypes reportType, ExportServerReportFormats targetFormat)
		{
			throw new NotImplementedException(
				$"Невозможно преобразовать отчет в формате {reportType.GetDisplayName()} в {targetFormat.GetDisplayName()}, метод не реализован.");
		}

		static async Task<MemoryStream> ReadResultFileAsync(string filePath)
		{
			var resultStream = new MemoryStream();
			using (var fileStream = File.OpenRead(filePath))
			{
				await fileStream.CopyToAsync(resultStream);
			}

			// Rewinds the copy so callers read it from the start.
			resultStream.Position = 0;
			return resultStream;
		}
	}
}
