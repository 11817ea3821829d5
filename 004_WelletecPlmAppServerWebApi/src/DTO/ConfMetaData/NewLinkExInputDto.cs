using System;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Request to create a link type. Icon and Order are nullable and may be left out, and the
    /// strings stay null when omitted.
    /// </summary>
    public class NewLinkExInputDto
    {
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Тип
        /// </summary>
        public LinkTypeKinds Type { get; set; }
        /// <summary>
        /// Обратное наименование
        /// </summary>
        public string InverseName { get; set; }
        /// <summary>
        /// Иконка в формате .bmp (32 x 32 16 бит)
        /// </summary>
        public byte[]? Icon { get; set; }
        /// <summary>
        /// Порядок сортировки
        /// </summary>
        public int? Order { get; set; }
        /// <summary>
        /// Псевдоним
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }
    }
}
