/*
 * Carries one worker row: an id, a short name, a full name and three int columns (_IS_TRUSTED,
 * _WORKLOAD, _USELOAD), each bound to its source column by a Column attribute. The same six names
 * and types appear inside the task row classes.
 */
using Welletec.Plm.Common.Mapping;
using OpenTableAttribute = Welletec.Plm.Common.Mapping.OpenTableAttribute;
using TableAttribute = Welletec.Plm.Common.Mapping.TableAttribute;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetWorkersOutputDto
    {
        [Column("_ID_WORKER")]
        public int IdWorker { get; set; }
        
        [Column("_WORKER_NAME")]
        public string WorkerName { get; set; }
        
        [Column("_WORKER_FULLNAME")]
        public string WorkerFullname { get; set; }

        [Column("_IS_TRUSTED")]
        public int IsTrusted { get; set; }

        [Column("_WORKLOAD")]
        public int Workload { get; set; }

        [Column("_USELOAD")]
        public int UseLoad { get; set; }
    }
}
