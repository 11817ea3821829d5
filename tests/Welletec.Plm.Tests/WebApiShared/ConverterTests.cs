/*
 * Checks that `ConverterFactory` turns ini, xml and json file bytes into JSON text, that
 * `RtfToTextConverter` strips RTF down to plain text, and that `Win1251ToUtf8Converter` decodes
 * zero-terminated code page 1251 bytes.
 */
using System.Text;
using System.Text.Json;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Tools;
using Xunit;

namespace Welletec.Plm.Tests.WebApiShared;

public class ConverterTests
{
   /// <summary>
   /// Registers the code pages provider so that `Encoding.GetEncoding(1251)` is available on .NET,
   /// both for building the inputs and for reading them.
   /// </summary>
   static ConverterTests() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

   /// <summary>
   /// Creates a JSON converter for the file extension, converts the bytes to a string and parses
   /// that string into its root element.
   /// </summary>
   private static JsonElement ToJson(string extension, byte[] content) =>
      JsonDocument.Parse(new ConverterFactory().CreateConverter(extension, FormatEnum.Json).Convert(content)).RootElement;

   [Fact]
   public void IniXmlAndJsonFilesBecomeJson()
   {
      // ini in code page 1251: comments and lines before the first section are dropped, a value keeps its '='
      var ini = ToJson(".ini", Encoding.GetEncoding(1251).GetBytes("top=1\r\n[Главная]\r\n; note\r\nConn=a=b\r\nИмя=Тест\r\n[Empty]\r\n"));
      // The first section is "[Главная]", because "top=1" before it was dropped. The section name
      // keeps its brackets.
      var main = ini.GetProperty("Sections")[0];
      Assert.Equal("[Главная]", main.GetProperty("Name").GetString());
      // A line is split at its first '=', so "Conn=a=b" gives the name "Conn" and the value "a=b",
      // and the "; note" line is gone.
      Assert.Equal(["Conn:a=b", "Имя:Тест"], main.GetProperty("Directives").EnumerateArray()
         .Select(d => d.GetProperty("Name").GetString() + ":" + d.GetProperty("Value").GetString()));
      // A section without directives is still listed, with an empty array.
      Assert.Equal(0, ini.GetProperty("Sections")[1].GetProperty("Directives").GetArrayLength());

      // xml: the root wraps its attributes and children; repeated children become a list
      var xml = ToJson(".xml", Encoding.UTF8.GetBytes("<cfg a=\"1\"><item n=\"x\"/><item n=\"y\"/></cfg>"));
      Assert.Equal("1", xml.GetProperty("cfg").GetProperty("a").GetString());
      Assert.Equal(["x", "y"], xml.GetProperty("cfg").GetProperty("item").EnumerateArray().Select(i => i.GetProperty("n").GetString()));

      var json = new ConverterFactory().CreateConverter(".json", FormatEnum.Json).Convert(Encoding.UTF8.GetBytes("{\"a\":[1,2],\"б\":\"в\"}"));
      // JSON input is re-indented by two spaces, and the Cyrillic name and value stay unescaped.
      Assert.Equal("{\n  \"a\": [\n    1,\n    2\n  ],\n  \"б\": \"в\"\n}", json.ReplaceLineEndings("\n"));

      // `Assert.Throws` needs exactly `Exception`, not a subtype, for malformed input.
      Assert.Throws<Exception>(() => ToJson(".json", Encoding.UTF8.GetBytes("{broken")));
   }

   [Fact]
   public void XmlRepeatedFirstChildKeepsTheOtherChildNames()
   {
      var cfg = ToJson(".xml", Encoding.UTF8.GetBytes("<cfg><item n=\"x\"/><item n=\"y\"/><opt v=\"1\"/></cfg>")).GetProperty("cfg");
      // The repeated first child becomes an array, while `opt`, which appears once, stays a single
      // object next to it.
      Assert.Equal(["x", "y"], cfg.GetProperty("item").EnumerateArray().Select(i => i.GetProperty("n").GetString()));
      Assert.Equal("1", cfg.GetProperty("opt").GetProperty("v").GetString());
   }

   [Fact]
   public void RtfAndWin1251BecomePlainText()
   {
      // Hidden text in `{\v …}` is dropped and `\par` becomes a line break. The final `\par`
      // leaves no trailing line break.
      Assert.Equal("Hello" + Environment.NewLine + "World", RtfToTextConverter.Convert(@"{\rtf1\ansi Hello{\v secret}\par World\par}"));
      Assert.Equal("plain text", RtfToTextConverter.Convert("plain text"));

      // The trailing zero byte ends the text and does not appear in the result.
      Assert.Equal("Привет", Win1251ToUtf8Converter.ConvertToText([.. Encoding.GetEncoding(1251).GetBytes("Привет"), 0]));
   }
}
