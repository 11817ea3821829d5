using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    /// <summary>
    /// Входные данные для метода обновления затрат на выполнение задачи
    /// </summary>
    public class UpdateTaskWorkInputDto
    {
        /// <summary>
        /// Id, Date and Work default to 0 and DateTime.MinValue when omitted.
        /// </summary>
        public int Id { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Work is a double, so fractional amounts are accepted.
        /// </summary>
        public double Work { get; set; }
        public string Comment { get; set; }
    }
}
