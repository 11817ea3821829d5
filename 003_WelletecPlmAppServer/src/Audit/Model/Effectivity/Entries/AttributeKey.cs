/*
 * Value key pairing a link entry identifier with an attribute name, built from a raw integer and
 * string by Create.
 */
#nullable enable

using Welletec.Plm.AppServer.Audit.Model.Common;

namespace Welletec.Plm.AppServer.Audit.Model.Effectivity.Entries;

internal readonly record struct AttributeKey
{
	public required LinkEntryId Entry { get; init; }
	public required AttributeName Name { get; init; }

	public static AttributeKey Create(int entry, string? attribute) => new()
	{
		Entry = LinkEntryId.Create(entry),
		Name = string.IsNullOrEmpty(attribute) ? null! : new(attribute!)
	};
}
