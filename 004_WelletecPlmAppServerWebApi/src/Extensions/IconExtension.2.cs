/*
 * Rewrites image bytes held in a chosen byte[] property as PNG with one color made transparent.
 * Both SetAlphaChannel overloads accept only a direct property access such as x => x.Icon and
 * otherwise return their input untouched. The sequence overload works lazily through Select, so
 * conversion runs when the result is enumerated and again on each re-enumeration. The
 * single-element overload converts at once. ConvertImage decodes with SkiaSharp, chooses the
 * transparent color through HasColor and applies it with MakeTransparent before re-encoding.
 */
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using SkiaSharp;

namespace Welletec.Plm.AppServer.WebApi.Extensions;

internal static class IconExtension
{
    public  static IEnumerable<T> SetAlphaChannel<T, TProperty>(
        this IEnumerable<T> sources, Expression<Func<T, TProperty>> property)
    {
        // Пытаемся разобрать свойство 
        if (property.Body is MemberExpression memberExpression)
        {
            var propertyInfo = memberExpression.Member as PropertyInfo;
            if (propertyInfo != null)
            {
                return sources.Select(a => ConvertImage(a, propertyInfo));
            }
        }

        return sources;
    }

    public static T SetAlphaChannel<T, TProperty>(this T element, 
        Expression<Func<T, TProperty>> property)
    {
        if (property.Body is not MemberExpression memberExpression)
        {
            return element;
        }

        var propertyInfo = memberExpression.Member as PropertyInfo;
        if(propertyInfo is null)
        {
            return element;
        }
        
        return ConvertImage(element, propertyInfo);
    }

    private static T ConvertImage<T>(T source, PropertyInfo? propertyInfo)
    {
        // Values that are not byte arrays, including null, leave the element as it is.
        if (propertyInfo == null || propertyInfo.GetValue(source) is not byte[] iconContent)
        {
            return source;
        }
        
        using var memoryStream = new MemoryStream(iconContent);
        {
            using var codec = SKCodec.Create(memoryStream);
            {
                // PNG input is returned as it is, so a second pass over already converted data
                // changes nothing.
                if (codec.EncodedFormat == SKEncodedImageFormat.Png)
                {
                    return source;
                }

                var imageInfo = new SKImageInfo(codec.Info.Width, codec.Info.Height,
                    codec.Info.ColorType, SKAlphaType.Unpremul, codec.Info.ColorSpace);

                using var bitmap = SKBitmap.Decode(codec, imageInfo);
                {
                    // Magenta takes priority: if any pixel is pure magenta, that color is made
                    // transparent. Otherwise the bottom-left pixel's color is used, so in a 16x16
                    // icon the color at (0, 15) turns transparent everywhere it occurs.
                    if (bitmap.HasColor(SKColors.Magenta))
                    {
                        bitmap.MakeTransparent(SKColors.Magenta);
                    }
                    else
                    {
                        // В угасших иконках, при отображении, используется прозрачный цвет (из левого нижнего пикселя)
                        bitmap.MakeTransparent(bitmap.GetPixel(0, bitmap.Height - 1));
                    }

                    using var convertedContent = new MemoryStream();
                    {
                        bitmap.Encode(convertedContent, SKEncodedImageFormat.Png, 100);
                        propertyInfo.SetValue(source, convertedContent.ToArray());
                        return source;
                    }
                }
            }
        }
    }

    private static bool HasColor(this SKBitmap source, SKColor color)
    {
        // Scans column by column and stops at the first match, so a color that is absent costs a
        // full pass over every pixel.
        for (var i = 0; i < source.Width; i++)
        {
            for (var j = 0; j < source.Height; j++)
            {
                if (source.GetPixel(i, j) == color)
                {
                    return true;
                }
            }
        }

        return false;
    }
    
    private static void MakeTransparent(this SKBitmap bitmap, SKColor color)
    {
        var colorsLength = bitmap.Height * bitmap.Width;
        var colorsSecondArray = new SKColor[colorsLength];

        var transparentColor = SKColors.Transparent;

        // Pixels is row-major, so index i maps to (i % Width, i / Width), and the finished array
        // replaces the bitmap's pixels at the end.
        for (var i = 0; i < colorsLength; i++)
        {
            if (bitmap.Pixels[i] == color)
            {
                colorsSecondArray[i] = transparentColor;
            }
            else
            {
                colorsSecondArray[i] = bitmap.Pixels[i];
            }
        }

        bitmap.Pixels = colorsSecondArray;
    }
}
