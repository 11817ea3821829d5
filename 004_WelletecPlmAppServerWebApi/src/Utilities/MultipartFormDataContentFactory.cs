using System;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.Utilities
{
	/// <summary>
	/// Builds a multipart/form-data body from a DTO, one part per public property named as the
	/// property: an uploaded file as a file part, a nested object as one JSON part, anything else as
	/// its invariant text. Null properties are left out.
	/// </summary>
	public static class MultipartFormDataContentFactory
	{
		public static async Task<MultipartFormDataContent> CreateFromDtoAsync<TDto>(TDto dto) where TDto : class
		{
			ArgumentNullException.ThrowIfNull(dto);

			var form = new MultipartFormDataContent();
			foreach (var property in typeof(TDto).GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				var value = property.GetValue(dto);
				if (value == null)
				{
					continue;
				}

				if (value is IFormFile formFile)
				{
					// The file is copied so the form owns its content after the request stream is gone.
					var memoryStream = new MemoryStream();
					await formFile.CopyToAsync(memoryStream);
					memoryStream.Position = 0;
					form.Add(new StreamContent(memoryStream), property.Name, formFile.FileName);
					continue;
				}

				var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
				var text = type.IsEnum
					? Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)
					: value is string or Guid || type.IsPrimitive || value is decimal
						? Convert.ToString(value, CultureInfo.InvariantCulture)
						: value is DateTime dateTime
							? dateTime.ToString("O", CultureInfo.InvariantCulture)
							: JsonSerializer.Serialize(value, property.PropertyType);
				form.Add(new StringContent(text), property.Name);
			}

			return form;
		}
	}
}
