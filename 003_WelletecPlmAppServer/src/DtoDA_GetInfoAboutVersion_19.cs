/*
 * Carries two integer sign fields and a raw byte[] _SIGN; the shape matches DtoDA_GetSignsForFile
 * property for property.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetInfoAboutVersion_19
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
