/*
 * Request naming an object by ObjectId plus an optional ParentObjectId; since ObjectId is an int,
 * Required is met by any value, including 0.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    public sealed class AddStageDocumentsInputDto
    {
        [Required]
        public int ObjectId { get; set; }

        public int? ParentObjectId { get; set; }
    }
}
