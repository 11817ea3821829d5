/*
 * Two integer sign fields and a byte[] _SIGN; the same three properties and types appear in
 * DtoDA_GetInfoAboutVersion_19.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetSignsForFile
    {
        [Column]
        public int _SIGN_TYPE
        {
            get;
            set;
        }

        [Column]
        public int _SIGN_VERSION
        {
            get;
            set;
        }

        [Column]
        public byte[] _SIGN
        {
            get;
            set;
        }
    }
}
