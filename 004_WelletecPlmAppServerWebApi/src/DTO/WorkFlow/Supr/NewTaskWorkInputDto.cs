/*
 * Records an amount of work against one task on a date, with a comment. Work is a double, so
 * fractional amounts fit, and an unassigned Date holds DateTime.MinValue.
 */
using System;
using Welletec.Plm.Common.Mapping;
using OpenTableAttribute = Welletec.Plm.Common.Mapping.OpenTableAttribute;
using TableAttribute = Welletec.Plm.Common.Mapping.TableAttribute;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr 
{
    public class NewTaskWorkInputDto
    {
        public int TaskId { get; set; }
        
        public DateTime Date { get; set; }
        
        public double Work { get; set; }
        
        public string Comment { get; set; }
    }
}
