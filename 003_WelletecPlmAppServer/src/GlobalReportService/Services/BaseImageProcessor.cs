/*
 * Reads optional width and height hints from an image placeholder and checks whether a string is
 * Base64 data that decodes to a loadable image. ExtractDimensions is protected so derived
 * processors can use it. IsBase64Image decodes the text and passes the bytes to IsImageValid,
 * which tries to load them with System.Drawing. Any failure along the way yields false rather than
 * an exception.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Drawing;

namespace Welletec.Plm.AppServer.GlobalReportService.Services
{
    public class BaseImageProcessor
    {
        // Универсальный метод для извлечения размеров изображения
        protected (int width, int height) ExtractDimensions(string placeholder)
        {
            // Значения по умолчанию, если не указаны
            int defaultWidth = 3;
            int defaultHeight = 3;

            if (string.IsNullOrWhiteSpace(placeholder))
                return (defaultWidth, defaultHeight);

            // Поиск указания ширины
            var widthMatch = Regex.Match(placeholder, @"(?:w|width)\s*:\s*(\d+)", RegexOptions.IgnoreCase);
            int width = defaultWidth;

            // A missing or unparsable width keeps the default 3, and int.TryParse also rejects
            // digit runs too large for int, so those fall back to 3 as well.
            if (widthMatch.Success && int.TryParse(widthMatch.Groups[1].Value, out int parsedWidth))
            {
                width = parsedWidth;
            }

            // Поиск указания высоты
            var heightMatch = Regex.Match(placeholder, @"(?<![a-z])(?:h|height)\s*:\s*(\d+)", RegexOptions.IgnoreCase);
            // The lookbehind stops the height pattern from matching the trailing "h" of "width",
            // so "width:7" gives (7, 3) and "w:10; h:4" gives (10, 4).
            int height = defaultHeight;

            if (heightMatch.Success && int.TryParse(heightMatch.Groups[1].Value, out int parsedHeight))
            {
                height = parsedHeight;
            }

            return (width, height);
        }
        public bool IsBase64Image(string base64String)
        {
            if (string.IsNullOrWhiteSpace(base64String))
                return false;

            try
            {
                byte[] imageData = Convert.FromBase64String(base64String);
                return IsImageValid(imageData);
            }
            catch
            {
                return false;
            }
        }
        private bool IsImageValid(byte[] imageData)
        {
            if (imageData == null || imageData.Length == 0)
                return false;

            try
            {
                using var ms = new MemoryStream(imageData);
                Image image = Image.FromStream(ms);
                image.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
