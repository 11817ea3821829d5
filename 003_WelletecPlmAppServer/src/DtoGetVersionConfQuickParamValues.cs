/*
 * Describes one quick parameter of a version configuration: its type, name, value text, value type
 * and an any-value flag. All five members use ColumnAttribute, and none is nullable.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoGetVersionConfQuickParamValues
    {
        [ColumnAttribute]
        public int _PARAMTYPE { get; set; }

        [ColumnAttribute]
        public string _PARAMNAME { get; set; }

        [ColumnAttribute]
        public string _PARAMVALUE { get; set; }

        [ColumnAttribute]
        public int _VALUETYPE { get; set; }

        [ColumnAttribute]
        public bool _ISANYVALUE { get; set; }
    }
}
