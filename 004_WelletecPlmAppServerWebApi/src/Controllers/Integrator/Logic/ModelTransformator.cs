/*
 * Translates between the V5 mask DTOs and the byte form that the integrator contract takes and
 * returns. For a request, `ConvertInputMask` builds a `Model` with its properties, objects, links
 * and link entries, and `ModelSerializer` turns it into bytes. For a reply, the bytes are
 * deserialized into a `Model` and copied back into `GetDataByMaskOutputDtoV5`. Blob values travel
 * as base64 strings in the DTOs and as strings or byte arrays in the model. Bad input surfaces as
 * `ArgumentException` or `FormatException`, which the V5 endpoint answers with 400.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welletec.Plm.AppServer.WebApi.DTO.Integrator;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.CommonModel;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Integrator.Logic;

public class ModelTransformator
{
    /// <summary>
    /// Only these blob types have their base64 `BlobValue` decoded on input; any other type gets a
    /// null `BlobValue`.
    /// </summary>
    private static readonly GDBM_BlobTypes[] blobTypes = [GDBM_BlobTypes.Text, GDBM_BlobTypes.Image, GDBM_BlobTypes.CustomBinaryData];

    /// <summary>
    /// Конвертация <see cref="GetDataByMaskInputDtoV5"/> в массив байт.
    /// </summary>
    public static byte[] Convert(GetDataByMaskInputDtoV5 inputMask)
    {
        return ModelSerializer.Serialize(ConvertInputMask(inputMask));
    }

    /// <summary>
    /// Конвертация массива байт в <see cref="GetDataByMaskOutputDtoV5"/>.
    /// </summary>
    public static GetDataByMaskOutputDtoV5 Convert(byte[] mask)
    {
        var model = ModelSerializer.Deserialize(mask);

        return Convert(model);
    }

    /// <summary>
    /// Objects are created first so that links can refer to them by their request `Id`.
    /// </summary>
    private static Model ConvertInputMask(GetDataByMaskInputDtoV5 document)
    {
        var model = new Model();

        if (document.Properties != null)
        {
            Convert(document.Properties, model.Properties);
        }

        // Maps each request `Id` to its created object. `Dictionary.Add` throws
        // `ArgumentException` on a duplicate `Id`, so such a request ends in 400.
        var mObjects = new Dictionary<int, MObject>();

        if (document.Objects != null)
        {
            // Objects are created in ascending `Id` order whatever order the request lists them
            // in.
            foreach (var gdbmObject in document.Objects.OrderBy(x => x.Id))
            {
                var mObject = new MObject(model);
                mObjects.Add(gdbmObject.Id, mObject);

                Convert(gdbmObject.Properties, mObject.Properties);
            }
        }

        if (document.Links != null)
        {
            foreach (var gdbmLink in document.Links)
            {
                // A link naming an `Id` absent from `Objects` is rejected with
                // `ArgumentException`, giving a 400 reply rather than a dangling link.
                if (!mObjects.TryGetValue(gdbmLink.Parent, out var parent))
                {
                    throw new ArgumentException($"Объект с идентификатором {gdbmLink.Parent} не найден в списке объектов модели");
                }

                if (!mObjects.TryGetValue(gdbmLink.Child, out var child))
                {
                    throw new ArgumentException($"Объект с идентификатором {gdbmLink.Child} не найден в списке объектов модели");
                }

                var mLink = parent.AddLink(child);
                mLink.MinQuantityInDb = gdbmLink.MinQuantity;
                mLink.MaxQuantityInDb = gdbmLink.MaxQuantity;

                Convert(gdbmLink.Properties, mLink.Properties);

                if (gdbmLink.Entries != null)
                {
                    foreach (var entry in gdbmLink.Entries)
                    {
                        var linkEntry = mLink.AddEntry();

                        Convert(entry.Properties, linkEntry.Properties);
                    }
                }
            }
        }

        return model;
    }

    private static void Convert(IEnumerable<GDBM_MPropertyDto> elements, PropertyCollection properties)
    {
        foreach (var gdbmProperty in elements)
        {
            // The decoded blob is worked out before the property is built, so a malformed base64
            // string throws `FormatException` before anything is added.
            var value = ConverBlobValue(gdbmProperty);

            var property = new Property(gdbmProperty.Name, gdbmProperty.Value)
            {
                IDUnit = gdbmProperty.IdUnit,
                IDNature = gdbmProperty.IdNature,
                BlobType = (int)gdbmProperty.BlobType,
                BlobValue = value,
            };

            properties.Add(property);
        }
    }

    private static object ConverBlobValue(GDBM_MPropertyDto property)
    {
        // Null or empty blob strings give null, even for a blob type.
        if (blobTypes.Contains(property.BlobType) && !property.BlobValue.IsNullOrEmpty())
        {
            // Text blobs are base64 of UTF-8 text. For example, "YWI=" decodes to bytes 0x61 0x62
            // and then to the string "ab".
            if (property.BlobType == GDBM_BlobTypes.Text)
            {
                return Encoding.UTF8.GetString(System.Convert.FromBase64String(property.BlobValue));
            }

            return System.Convert.FromBase64String(property.BlobValue);
        }

        return null;
    }

    private static GetDataByMaskOutputDtoV5 Convert(Model model)
    {
        var output = new GetDataByMaskOutputDtoV5();

        if (model.Properties != null)
        {
            Convert(model.Properties, output.Properties);
        }

        foreach (var mObject in model.Objects)
        {
            // The output `Id` is the model object's `Index`, not the `Id` the caller sent in the
            // request.
            var outObject = new GDBM_MObjectDto
            {
                Id = mObject.Index
            };

            output.Objects.Add(outObject);

            Convert(mObject.Properties, outObject.Properties);

            // Links are written out by walking each object's `Links`, with their ends given as
            // object indexes.
            foreach (var link in mObject.Links)
            {
                var outLink = new GDBM_MLinkDto
                {
                    Parent = link.Parent.Index,
                    Child = link.Child.Index,
                    MinQuantity = link.MinQuantityInDb,
                    MaxQuantity = link.MaxQuantityInDb
                };

                Convert(link.Properties, outLink.Properties);

                output.Links.Add(outLink);

                if (link.Entries != null)
                {
                    foreach (var entry in link.Entries)
                    {
                        var outEntry = new GDBM_MEntryDto();

                        Convert(entry.Properties, outEntry.Properties);

                        outLink.Entries.Add(outEntry);
                    }
                }
            }
        }

        return output;

        void Convert(PropertyCollection modelProperties, List<GDBM_MPropertyDto> outProps)
        {
            foreach (Property modelProperty in modelProperties)
            {
                var blobValue = GetBlobValue(modelProperty);

                var property = new GDBM_MPropertyDto
                {
                    Name = modelProperty.Name,
                    Value = modelProperty.Value,
                    IdNature = modelProperty.IDNature,
                    IdUnit = modelProperty.IDUnit,
                    BlobType = (GDBM_BlobTypes)modelProperty.BlobType,
                    BlobValue = blobValue
                };

                outProps.Add(property);
            }
        }

        string GetBlobValue(Property property)
        {
            // Non-blob properties always get a null `BlobValue`, whatever the model holds.
            if (property.IsBlob)
            {
                switch (property.BlobValue)
                {
                    case null:
                    // A `DBNull` blob is reported as null, the same as a missing one.
                    case DBNull:
                        return null;
                    case string value:
                        // Reverses the text-blob input rule: "ab" becomes UTF-8 bytes 0x61 0x62,
                        // then "YWI=".
                        return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
                    case byte[] item:
                        // Any other blob value type falls through to the null return below.
                        return System.Convert.ToBase64String(item);
                }
            }

            return null;
        }
    }
}
