/*
 * Row holder for one user record with ids, name, full name and mail.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_GetUsersInfo
    {
        [Column()]
        public int inId { get; set; }

        [Column()]
        public int inIdActor { get; set; }

        [Column()]
        public string stName { get; set; }

        [Column()]
        public string stFullName { get; set; }

        [Column()]
        public string stMail { get; set; }

        /// <summary>
        /// biWFAdmin is a short, not a bool, so it can hold values other than 0 and 1.
        /// </summary>
        [Column()]
        public short biWFAdmin { get; set; }
    }
}
