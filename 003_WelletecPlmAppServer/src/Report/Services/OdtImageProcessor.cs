/*
 * Embeds Base64 images into an ODT package opened as a ZipArchive and returns the draw:frame XML
 * that points at each one. GenerateImageElement records an image under a fresh name in a
 * per-instance dictionary, then calls AddOrReplaceImagesInArchive. That method writes every
 * recorded image under Pictures/ and then calls UpdateManifest, which lists each picture in
 * META-INF/manifest.xml. The archive must be opened in Update mode, since entries are read,
 * deleted and created in the same pass.
 */
using Welletec.Plm.AppServer.GlobalReportService.Services;
using System.IO.Compression;
using System.Xml;

namespace Welletec.Plm.AppServer.Report.Services
{
   public class OdtImageProcessor: BaseImageProcessor
   {
      private const string ManifestPath = "META-INF/manifest.xml";

      /// <summary>
      /// Maps generated file names to Base64 data. Entries pile up across calls on the same
      /// instance, so each write to an archive repeats every image recorded so far.
      /// </summary>
      private Dictionary<string, string> _imageReplacements = new Dictionary<string, string>();

      /// <summary>
      /// Генерирует XML элемент для вставки изображения из Base64
      /// </summary>
      public string GenerateImageElement(string base64Image, ZipArchive archive, string placeholder)
      {
         // The frame size is taken from the placeholder text and written into the frame as
         // centimetre values.
         var (width, height) = ExtractDimensions(placeholder);

         // The N format gives 32 hex digits without hyphens, so each call gets a unique name with
         // no characters that need escaping in the XML attributes.
         var imageId = $"img_{Guid.NewGuid():N}";
         var imageName = imageId + ".png";

         // Добавляем изображение в хранилище
         _imageReplacements[imageName] = base64Image;

         // Создаем XML для вставки изображения
         var printingReportImage = $@"<draw:frame draw:name=""{imageId}"" draw:style-name=""fr1"" text:anchor-type=""as-char"" svg:width=""{width}cm"" svg:height=""{height}cm"" draw:z-index=""0"">
            <draw:image xlink:href=""Pictures/{imageName}"" xlink:type=""simple"" xlink:show=""embed"" xlink:actuate=""onLoad""/></draw:frame>";

         // Every call rewrites the whole dictionary to the archive and rebuilds the manifest, not
         // just the image added here.
         AddOrReplaceImagesInArchive(archive);

         return printingReportImage;
      }

      /// <summary>
      /// Добавляет или заменяет изображения в ZIP-архиве ODT
      /// </summary>
      public void AddOrReplaceImagesInArchive(ZipArchive archive)
      {
         // Добавляем новые или заменяем существующие изображения
         foreach (var kvp in _imageReplacements)
         {
            var imagePath = "Pictures/" + kvp.Key;
            var existingEntry = archive.GetEntry(imagePath);

            // ZipArchive.CreateEntry does not check for an existing name, so the old entry is
            // removed first to keep one entry per path.
            if (existingEntry != null)
            {
               // Удаляем существующий файл
               existingEntry.Delete();
            }

            // Создаем новый файл в архиве
            var entry = archive.CreateEntry(imagePath, CompressionLevel.Optimal);
            // Invalid Base64 throws FormatException here, after the entry has already been
            // created.
            var imageBytes = Convert.FromBase64String(kvp.Value);

            using (var entryStream = entry.Open())
            {
               entryStream.Write(imageBytes, 0, imageBytes.Length);
            }
         }

         // Обновляем manifest.xml
         UpdateManifest(archive);
      }

      /// <summary>
      /// Обновляет файл manifest.xml, добавляя записи о новых изображениях
      /// </summary>
      private void UpdateManifest(ZipArchive archive)
      {
         var manifestEntry = archive.GetEntry(ManifestPath);
         // Without a manifest the pictures are still written, but nothing lists them.
         if (manifestEntry == null)
            return;

         // Загружаем текущий manifest.xml
         string manifestContent;
         using (var reader = new StreamReader(manifestEntry.Open(), System.Text.Encoding.UTF8))
         {
            manifestContent = reader.ReadToEnd();
         }

         // Загружаем XML для модификации
         var manifestDoc = new XmlDocument();
         manifestDoc.LoadXml(manifestContent);

         var ns = new XmlNamespaceManager(manifestDoc.NameTable);
         // The prefix lets the XPath query below match manifest:file-entry elements and their
         // manifest:full-path attribute.
         ns.AddNamespace("manifest", "urn:oasis:names:tc:opendocument:xmlns:manifest:1.0");

         var manifestRoot = manifestDoc.DocumentElement;
         if (manifestRoot == null)
            return;

         // Добавляем записи о Pictures, которых ещё нет
         foreach (var imageName in _imageReplacements.Keys)
         {
            // Only paths missing from the manifest get an entry, so running this again for the
            // same names adds no duplicates.
            string imagePath = "Pictures/" + imageName;

            // Проверяем, есть ли уже запись для этого изображения
            var existingEntry = manifestRoot.SelectSingleNode($"//manifest:file-entry[@manifest:full-path='{imagePath}']", ns);

            // Если записи нет - добавляем
            if (existingEntry == null)
            {
               var newEntry = manifestDoc.CreateElement("manifest:file-entry", "urn:oasis:names:tc:opendocument:xmlns:manifest:1.0");

               var fullPathAttr = manifestDoc.CreateAttribute("manifest:full-path");
               fullPathAttr.Value = imagePath;
               newEntry.Attributes.Append(fullPathAttr);

               // The media type is always image/png because every generated name ends in .png.
               var mediaTypeAttr = manifestDoc.CreateAttribute("manifest:media-type");
               mediaTypeAttr.Value = "image/png";
               newEntry.Attributes.Append(mediaTypeAttr);

               manifestRoot.AppendChild(newEntry);
            }
         }

         // The manifest is deleted and recreated under the same path rather than rewritten in
         // place, so the saved document fully replaces the old bytes.
         manifestEntry.Delete();
         // Сохраняем обновленный manifest.xml
         var updatedManifestEntry = archive.CreateEntry(ManifestPath, System.IO.Compression.CompressionLevel.Optimal);
         using (var writer = new StreamWriter(updatedManifestEntry.Open(), System.Text.Encoding.UTF8))
         {
            manifestDoc.Save(writer);
         }
      }
   }
}
