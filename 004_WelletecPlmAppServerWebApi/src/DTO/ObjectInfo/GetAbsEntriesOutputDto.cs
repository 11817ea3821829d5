using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

using System.Text.Json;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

/// <summary>
/// DAO для получения входов из разреза по версиям
/// </summary>
public sealed class GetAbsEntriesDao
{
    /// <summary>
    /// The incoming entry column fills AbsEntryId and _ID_ABSENTRY fills BorrowAbsEntryId; swapping
    /// them reverses the direction of the link.
    /// </summary>
    [Column("_ID_ABSENTRY_INCOMING")]
    public int AbsEntryId { get; set; }

    [Column("_ID_ABSENTRY")]
    public int BorrowAbsEntryId { get; set; }

    /// <summary>
    /// Идентификатор заимствованной версии
    /// </summary>
    [Column("_ID_VERSION")]
    public int BorrowVersionId { get; set; }

    [Column("_BORROW_TYPE")]
    public AbsEntryBorrowTypes BorrowType { get; set; }

    [Column("_PATH")]
    public string Path { get; set; }

    /// <summary>
    /// Must hold a JSON array of path nodes, with keys matching the names on AbsEntryPathNodeDao
    /// exactly, since default System.Text.Json matching is case-sensitive.
    /// </summary>
    [Column("_PATH_JSON")]
    public string JsonPath { get; set; }

    public GetAbsEntriesOutputDto ConvertToDto()
    {
        // Nodes keep the order of the JSON array; Order is copied but never used to sort. A null
        // JsonPath makes Deserialize throw.
        List<GetAbsEntriesOutputDto.AbsEntryPathNodeDto> pathNodes = JsonSerializer
            .Deserialize<List<AbsEntryPathNodeDao>>(JsonPath)
            .Select(pn => pn.ConvertToDto())
            .ToList();

        // Path and PathNodes are parsed separately and their counts are never compared. Example:
        // Path "A, ,B", with A and B in GUID form, gives two Guids, A then B. An empty Path gives
        // an empty list, and a non-GUID entry makes new Guid throw.
        return new GetAbsEntriesOutputDto
        {
            AbsEntryId = AbsEntryId,
            BorrowAbsEntryId = BorrowAbsEntryId,
            BorrowVersionId = BorrowVersionId,
            BorrowType = BorrowType,
            Path = Path
                .Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)
                .Select(p => new Guid(p))
                .ToList(),
            PathNodes = pathNodes,
        };
    }

    /// <summary>
    /// DAO узла в пути для входа
    /// </summary>
    private sealed class AbsEntryPathNodeDao
    {
        [JsonPropertyName("order")]
        public int Order { get; set; }

        [JsonPropertyName("type_id")]
        public int TypeId { get; set; }

        [JsonPropertyName("product")]
        public string Product { get; set; }

        /// <summary>
        /// Must be GUID text in the JSON; a missing key leaves Guid.Empty.
        /// </summary>
        [JsonPropertyName("family_key")]
        public Guid FamilyKey { get; set; }

        public GetAbsEntriesOutputDto.AbsEntryPathNodeDto ConvertToDto()
        {
            return new GetAbsEntriesOutputDto.AbsEntryPathNodeDto
            {
                Order = Order,
                ObjectTypeId = TypeId,
                ObjectName = Product,
                FamilyKey = FamilyKey
            };
        }
    }
}

/// <summary>
/// DTO выходных данных метода для получения входов в рамках версии.
/// </summary>
public sealed class GetAbsEntriesOutputDto
{
    /// <summary>
    /// Идентификатор входа, который указывает на заимствованную версию в иерархии <see cref="Path"/>.
    /// </summary>
    public int AbsEntryId { get; set; }

    /// <summary>
    /// Идентификатор входа для заимствованной версии, который указывает на текущий объект.
    /// </summary>
    public int BorrowAbsEntryId { get; set; }

    /// <summary>
    /// Идентификатор заимствованной версии
    /// </summary>
    public int BorrowVersionId { get; set; }

    /// <summary>
    /// Тип заимствования
    /// </summary>
    public AbsEntryBorrowTypes BorrowType { get; set; }

    /// <summary>
    /// Путь к версии (Family Key)
    /// Путь представляет собой совокупность идентификаторов объектов от объекта-владельца до заимствованной версии, не включая текущий объект.
    /// </summary>
    public List<Guid> Path { get; set; }

    /// <summary>
    /// Узлы пути, соответствующие identity Family Key
    /// </summary>
    public List<AbsEntryPathNodeDto> PathNodes { get; set; }

    /// <summary>
    /// DTO узла в пути для входа
    /// </summary>
    public sealed class AbsEntryPathNodeDto
    {
        public int Order { get; set; }

        public int ObjectTypeId { get; set; }

        public string ObjectName { get; set; }

        public Guid FamilyKey { get; set; }
    }
}
