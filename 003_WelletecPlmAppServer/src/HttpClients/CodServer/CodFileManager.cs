using System.Net;
using System.Net.Http.Json;
using System.Text;
using Welletec.Plm.AppServer.Common;
using AppServer.Configuration;

namespace Welletec.Plm.AppServer.HttpClients.CodServer
{
	/// <summary>
	/// Client of the COD service at COD_SERVICE_URL. A file is asked for by name as LoadTracker asks for it
	/// (GET /file/1 with the name in a JSON body); a file or folder by its path through GET /file?path= and
	/// GET /entries?path=. A path the service does not have gives FileNotFoundException.
	/// </summary>
	public class CodFileManager : ICodFileManager
	{
		private readonly HttpClient _httpClient;
		private readonly string _baseUrl;

		public CodFileManager(HttpClient httpClient, CodServiceOptions codServiceOptions)
		{
			_httpClient = httpClient;
			_baseUrl = codServiceOptions.COD_SERVICE_URL?.TrimEnd('/');
		}

		public async Task<Stream> GetFileAsync(string fileName, Encoding sourceEncoding = null, Encoding targetEncoding = null)
		{
			using var request = new HttpRequestMessage(HttpMethod.Get, _baseUrl + "/file/1")
			{
				Content = JsonContent.Create(new { iniFileName = fileName })
			};
			using var response = await _httpClient.SendAsync(request);
			var bytes = await ReadAsync(response, fileName);
			if (sourceEncoding != null && targetEncoding != null)
				bytes = Encoding.Convert(sourceEncoding, targetEncoding, bytes);
			return new MemoryStream(bytes);
		}

		public async Task<Stream> GetFileByPathAsync(string relativeFilePath)
		{
			using var response = await _httpClient.GetAsync(_baseUrl + "/file?path=" + Uri.EscapeDataString(relativeFilePath));
			return new MemoryStream(await ReadAsync(response, relativeFilePath));
		}

		public async Task<IEnumerable<FileSystemObject>> GetEntries(string relativeFilePath)
		{
			using var response = await _httpClient.GetAsync(_baseUrl + "/entries?path=" + Uri.EscapeDataString(relativeFilePath));
			await ReadAsync(response, relativeFilePath);
			return await response.Content.ReadFromJsonAsync<List<FileSystemObject>>();
		}

		/// <summary>
		/// Keeps a server report template in the service (POST /server-templates, the file as multipart form
		/// data); the answer is the template's archive id.
		/// </summary>
		public async Task<Guid> SaveServerTemplateAsync(Stream content, string contentFileName)
		{
			using var response = await _httpClient.PostAsync(_baseUrl + "/server-templates", TemplateForm(content, contentFileName));
			await ReadAsync(response, contentFileName);
			return await response.Content.ReadFromJsonAsync<Guid>();
		}

		/// <summary>
		/// Puts another file in place of the template kept under the archive id (PUT /server-templates/{id}).
		/// </summary>
		public async Task ReplaceServerTemplateAsync(Guid archiveGuid, Stream content, string contentFileName)
		{
			using var response = await _httpClient.PutAsync($"{_baseUrl}/server-templates/{archiveGuid}", TemplateForm(content, contentFileName));
			await ReadAsync(response, archiveGuid.ToString());
		}

		/// <summary>
		/// The template kept under the archive id and its file name (GET /server-templates/{id}).
		/// </summary>
		public async Task<(Stream content, string contentFileName)> DownloadServerTemplateAsync(Guid archiveGuid)
		{
			using var response = await _httpClient.GetAsync($"{_baseUrl}/server-templates/{archiveGuid}");
			var bytes = await ReadAsync(response, archiveGuid.ToString());
			var fileName = response.Content.Headers.ContentDisposition?.FileNameStar ?? response.Content.Headers.ContentDisposition?.FileName?.Trim('"');
			return (new MemoryStream(bytes), fileName);
		}

		private static MultipartFormDataContent TemplateForm(Stream content, string contentFileName)
		{
			return new MultipartFormDataContent { { new StreamContent(content), "file", contentFileName } };
		}

		private static async Task<byte[]> ReadAsync(HttpResponseMessage response, string path)
		{
			if (response.StatusCode == HttpStatusCode.NotFound)
				throw new FileNotFoundException($"Файл {path} не найден в СОД", path);
			if (!response.IsSuccessStatusCode)
				throw new HttpRequestException(await response.Content.ReadAsStringAsync(), null, response.StatusCode);
			return await response.Content.ReadAsByteArrayAsync();
		}
	}
}
