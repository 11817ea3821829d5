/*
 * Row with a name, a full name, an int CheckOutName, a date, a comments string and an int Locked
 * flag, each property tagged with its column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode12OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_FULLNAME")]
        public string FullName { get; set; }

        [Column("_CHECKOUTNAME")]
        public int CheckOutName { get; set; }

        [Column("_DATE")]
        public DateTime Date { get; set; }

        [Column("_COMMENTS")]
        public string Comments { get; set; }

        [Column("_LOCKED")]
        public int Locked { get; set; }
    }
}
