/*
 * Drives the program over HTTP through AppServerFactory clients and checks two JSON answers. The
 * server description takes its identifier from a ServerDescriptionOptions singleton that the test
 * registers through TestServices. The file-name templates come from a COD service that the test
 * starts on a free port over a folder it fills. Each test builds and disposes its own factory, so
 * options and the service address never carry over to another test.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.LoadTracker;
using Xunit;

namespace Welletec.Plm.Tests.ControllersA;

/// <summary>
/// The server description (SystemInfo) and the file-name templates read from the COD service (IniConfig), asked of
/// the program over HTTP.
/// </summary>
public sealed class SystemAndConfigControllersTests : ProgramsTest
{
   [Fact]
   public async Task Description_AnswersTheConfiguredIdentifierAndTheProgramVersion()
   {
      // A fresh GUID per run, so the answer can only match if it came from the registered options.
      var identifier = Guid.NewGuid();
      using var factory = new AppServerFactory
      {
         TestServices = s => s.AddSingleton(new ServerDescriptionOptions { Identifier = identifier })
      };

      var description = await factory.CreateClient().GetFromJsonAsync<JsonElement>("/api/description");

      Assert.Equal(identifier.ToString("D"), description.GetProperty("identifier").GetString());
      // Accepts only a v-prefixed three-part version such as v1.4.12.
      Assert.Matches(@"^v\d+\.\d+\.\d+$", description.GetProperty("version").GetString());
      Assert.Equal(new Guid("AD4BD2291559433DBC593ED93AA68CE3"), description.GetProperty("productId").GetGuid());
   }

   [Fact]
   public async Task Description_WithoutIdentifier_IsAConfigurationError()
   {
      // Options with Identifier left unset must make the request fail with 500 instead of
      // answering.
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton(new ServerDescriptionOptions()) };

      var response = await factory.CreateClient().GetAsync("/api/description");

      Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
   }

   [Fact]
   public async Task FileNameTemplates_PairCaptionsAndTemplatesOfTheCodIni()
   {
      // Code page 1251 is only available on .NET once this provider is registered.
      Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
      var files = Directory.CreateDirectory(Path.Combine(Folder, "files", "Settings", "Common")).FullName;
      // The ini is written in code page 1251 with Cyrillic captions, so the expected strings only
      // come back if the file is read in that code page along the way.
      File.WriteAllText(Path.Combine(files, "FileNameTemplates.ini"),
         "[1]\r\nCaption=Чертёж\r\nTemplate=%PRODUCT%.cdw\r\n[2]\r\nCaption=Модель\r\nTemplate=%PRODUCT%.m3d\r\n",
         Encoding.GetEncoding(1251));
      var codPort = FreePort();
      StartCodService(codPort, Path.Combine(Folder, "files"));
      using var factory = new AppServerFactory { CodServiceUrl = $"http://127.0.0.1:{codPort}" };

      var answer = await factory.CreateClient().GetFromJsonAsync<JsonElement>("/api/v2/IniConfig/file-name-templates");

      var templates = answer.GetProperty("templates").EnumerateArray()
         .Select(t => (t.GetProperty("caption").GetString(), t.GetProperty("template").GetString()));
      // Sections [1] and [2] must come back as caption and template pairs in file order.
      Assert.Equal([("Чертёж", "%PRODUCT%.cdw"), ("Модель", "%PRODUCT%.m3d")], templates);
   }
}
