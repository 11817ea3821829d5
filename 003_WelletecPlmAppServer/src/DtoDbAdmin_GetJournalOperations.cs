/*
 * One journal operation: code, message, category and group.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetJournalOperations
    {
		[Welletec.Plm.Common.Mapping.Column]
        public int _OPERATION_CODE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _OPERATION_MESSAGE { get; set; }
		/// <summary>
		/// Only _CATEGORY is nullable, so it alone uses ColumnNullable with int?.
		/// </summary>
		[Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _CATEGORY { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public int _GROUP { get; set; }

    }
}
