/*
 * Rewrites image bytes held in a property as a PNG with transparency, for a sequence or a single
 * element. The property is picked by a lambda. ConvertImage decodes the bytes with SkiaSharp and
 * leaves PNG input alone. Other formats are decoded to an unpremultiplied bitmap. Magenta pixels,
 * or else pixels matching the bottom-left colour, are made transparent, and the result is
 * re-encoded as PNG into the same property.
 */
using System.Linq.Expressions;
using System.Reflection;
using SkiaSharp;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

internal static class IconExtension
{
    public static IEnumerable<T> SetAlphaChannel<T, TProperty>(this IEnumerable<T> sources,
        Expression<Func<T, TProperty>> property)
    {
        if (property.Body is MemberExpression memberExpression && memberExpression.Member is PropertyInfo
                propertyInfo)
            return sources.Select(a => ConvertImage(a, propertyInfo));
        return sources;
    }

    public static T SetAlphaChannel<T, TProperty>(this T element, Expression<Func<T, TProperty>> property)
    {
        if (property.Body is not MemberExpression memberExpression ||
            memberExpression.Member is not PropertyInfo propertyInfo)
            return element;

        return ConvertImage(element, propertyInfo);
    }

    /// <summary>
    /// Метод производит конвертацию изображения в формат с alpha каналом
    /// </summary>
    /// <param name="source"></param>
    private static T ConvertImage<T>(T source, PropertyInfo? propertyInfo)
    {
        // A null or non-byte[] value returns the element unchanged.
        if (propertyInfo?.GetValue(source) is not byte[] raw) return source;

        using var iconStream = new MemoryStream(raw);
        using var codec = SKCodec.Create(iconStream);

        // PNG input is returned unchanged, even if it has no alpha.
        if (codec.EncodedFormat == SKEncodedImageFormat.Png)
            return source;

        // Keeps the source size, colour type and colour space, but uses unpremultiplied alpha.
        var info = new SKImageInfo(width: codec.Info.Width, height: codec.Info.Height, codec.Info.ColorType,
            SKAlphaType.Unpremul, codec.Info.ColorSpace);

        using var bitmap = SKBitmap.Decode(codec, info);

        // Magenta takes priority: if any pixel exactly matches it, all magenta pixels are keyed
        // out. Otherwise the colour at (0, Height-1) is keyed out; in a 16x16 icon with a white
        // pixel at (0,15), every white pixel becomes transparent.
        if (bitmap.HasColor(SKColors.Magenta))
            bitmap.MakeTransparent(SKColors.Magenta);
        else
            bitmap.MakeTransparent(bitmap.GetPixel(0, bitmap.Height - 1));

        using var output = new MemoryStream();
        bitmap.Encode(output, SKEncodedImageFormat.Png, 100);
        // The property is overwritten with the new PNG bytes.
        propertyInfo.SetValue(source, output.ToArray());
        return source;
    }

    private static bool HasColor(this SKBitmap source, SKColor color)
    {
        // Scans column by column and stops at the first exact match, alpha included.
        for (var i = 0; i < source.Width; i++)
        for (var j = 0; j < source.Height; j++)
        {
            var pixel = source.GetPixel(i, j);
            if (pixel != color) continue;
            return true;
        }

        return false;
    }
    
    private static void MakeTransparent(this SKBitmap bitmap, SKColor color)
    {
        // Pixels is row-major with Width*Height entries; the new array is assigned back in one
        // step.
        var length = bitmap.Height * bitmap.Width;
        var buffer = new SKColor[length];
        var transparent = SKColors.Transparent;
        for (var i = 0; i < length; i++)
            if (bitmap.Pixels[i] == color)
                buffer[i] = transparent;
            else
                buffer[i] = bitmap.Pixels[i];

        bitmap.Pixels = buffer;
    }
}
