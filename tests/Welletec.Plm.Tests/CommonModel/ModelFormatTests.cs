/*
 * Builds a small model of three objects with plain, metadata-carrying and blob properties and two
 * links. It writes the model with either the binary ModelSerializer or the JSON Serializer, reads
 * it back and checks the copy. A truncated binary stream and a JSON document with a link but no
 * objects must both be refused with an exception.
 */
using Welletec.Plm.CommonModel;
using Xunit;
using JsonSerializer = Welletec.Plm.CommonModel.Formats.Json.Serializer;

namespace Welletec.Plm.Tests.CommonModel;

public class ModelFormatTests
{
   /// <summary>
   /// Link entries come through both AddEntry overloads, the full one and the two-argument one. The
   /// blobs carry one byte array and one string, so both value kinds are checked.
   /// </summary>
   private static Model CreateModel()
   {
      var model = new Model();
      model.Properties.Add("SOURCE", "CAD");
      var assembly = new MObject(model) { { "TYPE", "Сборка" }, { "PRODUCT", "A-100" } };
      var part = new MObject(model) { { "TYPE", "Деталь" }, { "PRODUCT", "P-7" } };
      var drawing = new MObject(model) { { "TYPE", "Чертёж" } };
      part.Properties.Add(new Property("MASS", "1.5") { IDNature = "mass", IDUnit = "kg", Mandatory = true, ReadOnly = true });
      drawing.Properties.Add(new Property("PREVIEW") { BlobType = 5, BlobValue = new byte[] { 0, 1, 255 } });
      drawing.Properties.Add(new Property("NOTE") { BlobType = 8, BlobValue = "примечание" });

      var link = assembly.AddLink(part, "Состоит из");
      link.AddEntry(1, "plm-1", "fam", "cad-1", "0;0;0", 1, 2);
      link.AddEntry("cad-2", "1;0;0");
      assembly.AddLink(drawing, "Документация");
      return model;
   }

   /// <summary>
   /// Equal binary serializations cover the whole model. The spot checks below confirm that the
   /// link child is resolved to the very object in the list, not an equal copy, and that blob
   /// values keep their type.
   /// </summary>
   private static void AssertSameModel(Model expected, Model actual)
   {
      Assert.Equal(ModelSerializer.Serialize(expected), ModelSerializer.Serialize(actual));
      Assert.Equal(3, actual.Objects.Count);
      var link = actual.Objects[0].Links[0];
      Assert.Equal("Состоит из", link.Type);
      Assert.Same(actual.Objects[1], link.Child);
      Assert.Equal(new[] { "cad-1", "cad-2" }, link.Entries.Select(e => e.CadKey));
      Assert.Equal("kg", actual.Objects[1].Properties["MASS"].IDUnit);
      Assert.Equal(new byte[] { 0, 1, 255 }, actual.Objects[2].Properties["PREVIEW"].BlobValue);
      Assert.Equal("примечание", actual.Objects[2].Properties["NOTE"].BlobValue);
   }

   [Fact]
   public void ModelIsWrittenAndReadBackInBinaryFormat()
   {
      var model = CreateModel();

      AssertSameModel(model, ModelSerializer.Deserialize(ModelSerializer.Serialize(model)));
   }

   [Fact]
   public void ModelIsWrittenAndReadBackInJsonFormat()
   {
      var model = CreateModel();

      // The JSON result is still compared through the binary serializer inside AssertSameModel.
      AssertSameModel(model, JsonSerializer.Deserialize(JsonSerializer.Serialize(model)));
   }

   [Fact]
   public void MalformedInputIsRefused()
   {
      var bytes = ModelSerializer.Serialize(CreateModel());

      // Cutting the last six bytes makes the reader run out of input instead of returning a
      // partial model.
      Assert.Throws<EndOfStreamException>(() => ModelSerializer.Deserialize(bytes[..^6]));
      Assert.Throws<System.Text.Json.JsonException>(() => JsonSerializer.Deserialize("""{"links":[{"parent":0,"child":0}]}"""));
   }
}
