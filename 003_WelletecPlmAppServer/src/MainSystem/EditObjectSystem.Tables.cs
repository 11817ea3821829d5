/*
 * Defines the row shapes that EditObjectSystem passes in batches for link, link-entry, attribute
 * and version edits, and the result rows read back through Column-mapped names. It also has
 * helpers that turn attribute text into a blob and unpack untyped result rows. Both audit classes
 * fill FailureReason at construction from an error code. TryGetBlobValue tries the single-byte
 * Windows-1251 encoding first and falls back to UTF-8. ParseObjectRow and ParseVersionRow read six
 * positional fields and send any failure to Error.ThrowInvalidArgument.
 */
using System.Text;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.MainSystem;

#pragma warning disable CA1822

internal partial class EditObjectSystem : ServiceComponentBase, IEditObjectContract
{
  #region Блок аудита

  /// <summary>
  /// The primary-constructor defaults let the class be built with no arguments, which leaves every
  /// id at zero and every string at null.
  /// </summary>
  public class AuditLinkInfo(int idLink = 0,  int idParent = 0, int idChild = 0, string? linkType = null, int? errCode = 0, string? errMessage = null)
  {
    public int IdLink { get; set; } = idLink;
    public int IdParent { get; set; } = idParent;
    public int IdChild { get; set; } = idChild;
    public string? LinkType { get; set; } = linkType;
    /// <summary>
    /// FailureReason is computed once, when the object is built: errCode null or 0 gives null, and
    /// any other code, say 5, gives GetErrorMessage(5, errMessage). Setting it later does not
    /// recompute it from a code.
    /// </summary>
    public string? FailureReason { get; set; } 
      = (errCode ?? 0) == 0 ? null : GetErrorMessage(errCode, errMessage);
  }

  /// <summary>
  /// Same audit pattern as AuditLinkInfo, but for a version identified by type, product and version
  /// text. IsNew is an extra flag that defaults to false.
  /// </summary>
  public class AuditVersionInfo(int id = 0, string? type = null, string? product = null, string? version = null,
    int? errCode = 0, string? errMessage = null, bool isNew = false)
  {
    public int Id { get; set; } = id;
    public string? Type { get; set; } = type;
    public string? Product { get; set; } = product;
    public string? Version { get; set; } = version;
    public string? FailureReason { get; set; }
      = (errCode ?? 0) == 0 ? null : GetErrorMessage(errCode, errMessage);

    public bool IsNew { get; set; } = isNew;
  }

  public class AddLinkEntriesTable
  {
    public int Index { get; set; }
    public int LinkId { get; set; }
    public string? CadKey { get; set; }
    public string? CadPlacement { get; set; }
    public double MinQuantity { get; set; }
    public double MaxQuantity { get; set; }
    public Guid Guid { get; set; }
    public Guid FamilyKey { get; set; }
    public string BORepresentationKey { get; set; }
    public int ErrCode { get; set; }
    public string ErrMsg { get; set; }
  }

  public class DelLinkEntriesTable
  {
    public int Index { get; set; }
    public int LinkEntryId { get; set; }
  }

  public class UpdLinkEntriesTable
  {
    public int Index { get; set; }
    public int LinkEntryId { get; set; }
    public double MinQuantity { get; set; }
    public double MaxQuantity { get; set; }
    public string CadKey { get; set; }
    /// <summary>
    /// Each updatable value (CadKey, CadPlacement, BORepresentationKey) sits next to its own short
    /// Need… flag, so a row can carry a value and a separate marker for whether that field is to
    /// change.
    /// </summary>
    public short NeedUpdateCadKey { get; set; }
    public string CadPlacement { get; set; }
    public short NeedUpdatePlacement { get; set; }
    public string BORepresentationKey { get; set; }
    public short NeedUpdateBORepresentationKey { get; set; }
    public int ErrCode { get; set; }
    public string ErrMsg { get; set; }
  }

  public class AddAbsEntriesTable
  {
    public int Index { get; set; }
    public int VersionId { get; set; }
    public Guid Guid { get; set; }
    public Guid AbsFamilyKey { get; set; }
    public Guid BorrowKey { get; set; }
    /// <summary>
    /// Source and BorrowMark are the only nullable members here, so a row can leave them unset
    /// while the three Guid keys always hold a value, Guid.Empty at least.
    /// </summary>
    public Guid? Source { get; set; }
    public short? BorrowMark { get; set; }
  }

  public class AddAbsEntriesPathTable
  {
    public int Index { get; set; }
    public int Order { get; set; }
    public Guid FamilyKey { get; set; }
  }

  public class LastLinkEntriesTable
  {
    public int PathNumber { get; set; }
    public int LinkEntrySourceId { get; set; }
  }

  public class LastLinkEntriesWithParamsTable
  {
    public int PathNumber { get; set; }
    public int AbsEntrySourceId { get; set; }
    public string? CadKey { get; set; }
    public string? BORepresentationKey { get; set; }
    public double MinQuantity { get; set; }
    public double MaxQuantity { get; set; }
  }

  #endregion

  #region Новый объект

  /// <summary>
  /// IsProject is typed object, so it takes whatever value is assigned without conversion, and Guid
  /// is kept as text rather than as a System.Guid.
  /// </summary>
  private class NewObjectSource
  {
    public int Index { get; set; }
    public string Type { get; set; }
    public string Product { get; set; }
    public string State { get; set; }
    public object IsProject { get; set; }
    public string Guid { get; set; }
  }

  public class NewVersionProperties : NewObjectParameters
  {
    public int SourceMainId { get; set; }
    public string? SourceVersionNumber { get; set; }
    public int DestinationRank { get; set; }
    public NewVersionOptions? Options { get; set; }
  }

  public class CopyProperties : NewObjectParameters
  {
    public string? SourceDocCode { get; set; }
    public string? DestinationProduct { get; set; }
    public CreateCopyOptions? Options { get; set; }
  }

  /// <summary>
  /// Common base of NewVersionProperties and CopyProperties. Each subclass adds its own source
  /// fields and its own Options type on top of these shared source, destination-state and file
  /// members.
  /// </summary>
  public abstract class NewObjectParameters
  {
    public bool IsRootVersion { get; set; }
    public int SourceId { get; set; }
    public string? SourceTypeName { get; set; }
    public string? SourceProduct { get; set; }
    public bool SourceIsDocument { get; set; }
    public string? DestinationStateName { get; set; }
    public ICollection<FileCopyInfo>? Files { get; set; }
    public ICollection<int>? NewFilesIds { get; set; }
  }

  internal class ClassifiedVersion
  {
    public int Id { get; set; }
    public string Location { get; set; }
    public List<object> Documents { get; set; }
  }

  #endregion

  #region Создание связей

  public class AddLinksTable
  {
    public int Index { get; set; }
    public int ParentId { get; set; }
    public int ChildId { get; set; }
    public string LinkType { get; set; }
    public double MinQuantity { get; set; }
    public double MaxQuantity { get; set; }
    public string UnitId { get; set; }
    public string MeasureId { get; set; }
  }

  public class UpdLinksTable
  {
    public int Index { get; set; }
    public int LinkId { get; set; }
    public double MinQuantity { get; set; }
    public double MaxQuantity { get; set; }
    public string UnitId { get; set; }
    public string MeasureId { get; set; }
  }

  public class DelLinksTable
  {
    public int Index { get; set; }
    public int LinkId { get; set; }
  }

  /// <summary>
  /// Extends the procedure DTO with two more columns. Because both are required init members, an
  /// object initializer must set Measurement and Unit, or the code does not compile.
  /// </summary>
  internal sealed class CreatedLinkEntry : DtoPROC_CreateLinkEntries
  {
    [Column("_MEASURE")]
    public required string Measurement { get; init; }

    [Column("_UNIT")]
    public required string Unit { get; init; }
  }

  #endregion

  #region Удаление объектов

  /// <summary>
  /// The property names match the result column names exactly, so each bare Column attribute needs
  /// no explicit name.
  /// </summary>
  public class OutputDtoPROC_DelSeveralObjects
  {
    [Column]
    public int _ID_VERSION { get; set; }

    [Column]
    public int _ID_TYPE { get; set; }

    [Column]
    public string? _TYPE { get; set; }

    [Column]
    public string? _PRODUCT { get; set; }

    [Column]
    public string? _VERSION { get; set; }

    [Column]
    public int _ERR_CODE { get; set; }

    [Column]
    public string? _ERR_MSG { get; set; }
  }

  #endregion

  #region Влияния решения использования связей

  public class AddAttrValuesTable
  {
    public int Index { get; set; }
    public int Id { get; set; }
    public string Name { get; set; }
    public string Value { get; set; }
    public byte[] Blob { get; set; }
    public bool IsUnicodeBlob { get; set; }
    public string IdUnit { get; set; }
    public string OriginalValue { get; set; }
    public byte[] OriginalBlob { get; set; }
    // A value of a link entry's attribute in its base unit (GetConvertedValueToUnits).
    public int LinkEntryId { get; set; }
    public int AttributeId { get; set; }
    public int AttributeTypeId { get; set; }
    public double? BaseValue { get; set; }
    public string BaseStringValue { get; set; }
    public bool? BaseLogicValue { get; set; }
    public int UnitId { get; set; }
    public int PdcUnitId { get; set; }
  }

  public class DelAttrValuesTable
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public int Index { get; set; }
  }

  /// <summary>
  /// The empty parameter list makes the field initializers run on new AttributeValue(), giving
  /// Value string.Empty and UnitId null. A default value, as returned by TryGetBlobValue on
  /// failure, skips those initializers, so there Value is null.
  /// </summary>
  internal readonly struct AttributeValue()
  {
    public string? UnitId { get; init; } = null;
    public string Value { get; init; } = string.Empty;
    public byte[]? BlobValue { get; init; }
    public bool IsUnicode { get; init; }
  }

  /// <summary>
  /// This report and the link report have the same three columns, _NAME, _ERROR_CODE and _ERROR,
  /// but remain separate types.
  /// </summary>
  internal class SetIndependentAttributesReport
  {
    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_ERROR_CODE")]
    public int ErrorCode { get; set; }

    [Column("_ERROR")]
    public string Error { get; set; }
  }

  internal class SetIndependentLinkAttributesReport
  {
    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_ERROR_CODE")]
    public int ErrorCode { get; set; }

    [Column("_ERROR")]
    public string Error { get; set; }
  }

  internal class UpdateAttributeValuesForBoReport
  {
    [Column("_INDEX")]
    public int Index { get; set; }

    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_ERROR_CODE")]
    public int ErrorCode { get; set; }

    [Column("_ERROR")]
    public string Error { get; set; }
  }

  internal class UpdateLinkAttributeValuesForBoReport
  {
    [Column("_INDEX")]
    public int Index { get; set; }

    [Column("_ID_LINK")]
    public int LinkId { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_ERROR_CODE")]
    public int ErrorCode { get; set; }

    [Column("_ERROR")]
    public string Error { get; set; }
  }

  #endregion

  /// <summary>
  /// Accepts a string, a single char or any other sequence of chars, and turns each into text
  /// first. The string case comes before IEnumerable&lt;char&gt;, so strings never go through
  /// ToArray. Any other input type returns false with a default result.
  /// </summary>
  internal static bool TryGetBlobValue(object value, out AttributeValue result)
  {
    string text;
    switch (value)
    {
      case string str:
        text = str;
        break;
      case char ch:
        // A single char becomes a one-character string; for example 'A' becomes "A".
        text = new string(ch, 1);
        break;
      case IEnumerable<char> enumerable:
        text = new string(enumerable.ToArray());
        break;
      default:
        result = default;
        return false;
    }

    try
    {
      //Пробуем перевести строку в кодировку, занимающую 1 байт на символ
      Encoding encoding = Encoding.GetEncoding(1251, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
      result = new AttributeValue
      {
        BlobValue = GetBytes(text, encoding),
        IsUnicode = false,
      };
    }
    catch (EncoderFallbackException)
    {
      // Passing false means the encoding reports no byte order mark preamble.
      UTF8Encoding encoding = new UTF8Encoding(false);
      result = new AttributeValue
      {
        BlobValue = GetBytes(text, encoding),
        IsUnicode = true

      };
    }

    // Both encoding branches assign result, so any supported input type returns true.
    return true;
  }

  /// <summary>
  /// The row must be an object[] of at least six fields, in the order version id, type, type id,
  /// product, error code and message. For example {12, "Part", 3, "P1", 0, null} gives (12, "Part",
  /// 3, "P1", 0, null). Convert.ToInt32 also accepts "12", and a null field converts to 0.
  /// </summary>
  internal static (int IdVersion, string Type, object IdType, string Product, int Code, string Message) ParseObjectRow(object row)
  {
    try
    {
      var fields = (object[])row;
      return (
        IdVersion: Convert.ToInt32(fields[0]),
        Type: (string)fields[1],
        IdType: fields[2],
        Product: (string)fields[3],
        Code: Convert.ToInt32(fields[4]),
        Message: (string)fields[5]
      );
    }
    catch
    {
      // A non-array row, a short array, a DBNull.Value or non-numeric id, or a non-string text
      // field all land here. The original exception is dropped in favour of whatever
      // ThrowInvalidArgument produces.
      return Error.ThrowInvalidArgument();
    }

  }

  /// <summary>
  /// Same field layout and error handling as ParseObjectRow, but the code is duplicated, so a
  /// change to one method does not change the other.
  /// </summary>
  internal static (int IdVersion, string Type, object IdType, string Product, int Code, string Message) ParseVersionRow(object row)
  {
    try
    {
      var fields = (object[])row;
      return (
        IdVersion: Convert.ToInt32(fields[0]),
        Type: (string)fields[1],
        IdType: fields[2],
        Product: (string)fields[3],
        Code: Convert.ToInt32(fields[4]),
        Message: (string)fields[5]
      );
    }
    catch
    {
      return Error.ThrowInvalidArgument();
    }

  }
}
