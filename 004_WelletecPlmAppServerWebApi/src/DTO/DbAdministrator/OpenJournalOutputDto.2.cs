/*
 * Row shape for a journal entry: when it happened and who did it, the operation code and group,
 * the object and comment, and the changed entity with its old and new value and unit.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.DbAdministrator;

public class OpenJournalOutputDto
{
	[Column("_DATE")]
	public DateTime Date { get; set; }

	[Column("_USER")]
	public string UserName { get; set; }

	/// <summary>
	/// Done is a string, not a flag.
	/// </summary>
	[Column("_DONE")]
	public string Done { get; set; }

	[Column("_OPERATION_CODE")]
	public int OperationCode { get; set; }

	[Column("_GROUP")]
	public int Group { get; set; }

	[Column("_OBJECT")]
	public string Object { get; set; }

	[Column("_COMMENT")]
	public string Comment { get; set; }

	[Column("_CHANGED_ENTITY")]
	public string ChangedEntity { get; set; }

	/// <summary>
	/// Values and units are all strings, so numeric old and new values arrive as text.
	/// </summary>
	[Column("_OLD_VALUE")]
	public string OldValue { get; set; }

	[Column("_OLD_UNIT")]
	public string OldUnit { get; set; }

	[Column("_NEW_VALUE")]
	public string NewValue { get; set; }

	[Column("_NEW_UNIT")]
	public string NewUnit { get; set; }
}
