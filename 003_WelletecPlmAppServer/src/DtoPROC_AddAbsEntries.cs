/*
 * Carries the values of one entry: an index, an entry id, its Guid, version id, family and borrow
 * keys, plus error fields. The nullable members (_SOURCE, _BORROW_MARK, _ERRCODE) use
 * ColumnNullable, so each can stay null instead of taking a default.
 */
using System;

using Welletec.Plm.Common.Mapping;

// ReSharper disable IdentifierTypo

namespace Welletec.Plm.AppServer;

internal class DtoPROC_AddAbsEntries
{
	[Column] public int _INDEX { get; set; }

	[Column] public int _ID_ABSENTRY { get; set; }

	[Column] public Guid _GUID { get; set; }

	[Column] public int _ID_VERSION { get; set; }

	[Column] public Guid _ABSFAMILY_KEY { get; set; }

	[ColumnNullable] public Guid? _SOURCE { get; set; }
		
	[Column] public Guid _BORROW_KEY { get; set; }

	[ColumnNullable] public short? _BORROW_MARK { get; set; }

	/// <summary>
	/// _ERRCODE is nullable while _ERRMSG is a plain string, so a caller can tell an absent code
	/// from a code of zero.
	/// </summary>
	[ColumnNullable] public int? _ERRCODE { get; set; }

	[Column] public string _ERRMSG { get; set; }
}
