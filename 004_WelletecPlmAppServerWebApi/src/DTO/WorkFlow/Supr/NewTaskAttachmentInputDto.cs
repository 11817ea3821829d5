/*
 * Describes one attachment for a task: a Url, a display name and three integer codes (Type,
 * IdObjects, AttachmentTypeId), with no checks in the class itself.
 */
using System;
using Welletec.Plm.Common.Mapping;
using OpenTableAttribute = Welletec.Plm.Common.Mapping.OpenTableAttribute;
using TableAttribute = Welletec.Plm.Common.Mapping.TableAttribute;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr 
{
    public class NewTaskAttachmentInputDto
    {
        public int TaskId { get; set; }
        
        public string Url { get; set; }
        
        public string AttachmentName { get; set; }
        
        public int Type { get; set; }
        
        public int IdObjects { get; set; }
        
        public int AttachmentTypeId { get; set; }
    }
}
