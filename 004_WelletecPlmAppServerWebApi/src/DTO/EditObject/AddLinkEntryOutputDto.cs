using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
	/// <summary>
	/// Filled from a result row by column name. A negative LinkEntryId is a temporary id for an
	/// entry not yet saved, so it cannot be used to look the entry up later.
	/// </summary>
	public class AddLinkEntryOutputDto
	{
		/// <summary>
		/// Идентификатор состава или сгенерированный временный отрицательный идентификатор, если даннные еще не сохранены в базу данных
		/// </summary>
		[Column("_ID_LINKENTRY")]
		public int LinkEntryId { get; set; }

		/// <summary>
		/// Bce LINK_ENTRY БД PLM автоматически получают уникальные бинарные идентификаторы GUID.
		/// Уникальный GUID нужен для того, чтобы выполнить защиту составов от переноса вне программы
		/// и для синхронизации составов между базами PLM при репликации данных.
		/// </summary>
		[Column("_GUID")]
		public Guid LinkEntryGuid { get; set; }

		/// <summary>
		/// Уникальный идентификатор группы изделий
		/// </summary>
		[Column("_FAMILY_KEY")]
		public Guid FamilyKey { get; set; }
	}
}
