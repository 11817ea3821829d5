using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    /// <summary>
    /// CFT4.CheckFileNameEx
    /// </summary>
    public class CheckFileNameExOutputDto
    {
        // ID файла в архиве файлов
        [Column("_ID_FILE")]
        public int IdFile { get; set; }

        // ID документа, к которому привязан файл
        [Column("_ID_DOCUMENT")]
        public int IdDocument { get; set; }

        //Тип объекта
        [Column("_TYPE")]
        public string? Type { get; set; }

        //Наименование решения
        [Column("_PRODUCT")]
        public string? Product { get; set; }

        //Номер версии
        [Column("_VERSION")]
        public string? Version { get; set; }

        // Краткое имя файла
        [Column("_OLD_NAME")]
        public string? OldName { get; set; }

        // Полное имя файла
        [Column("_OLD_LOCALNAME")]
        public string? OldLocalname { get; set; }

        // Размер файла
        [Column("_OLD_SIZE")]
        public int OldSize { get; set; }

        //Контрольная сумма файла
        [Column("_OLD_CRC")]
        public long OldCrc { get; set; }

        // Вычисленное краткое имя файла
        [Column("_NEW_NAME")]
        public string? NewName { get; set; }

        // Вычисленное полное имя файла
        [Column("_NEW_LOCALNAME")]
        public string? NewLocalname { get; set; }

        // Дата создания файла в формате UTC
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }

        // Дата последней модификации файла в формате UTC
        [Column("_MODIFIED_UTC")]
        public DateTime Modified { get; set; }

        // ID сессии, где сделана последняя модификация файла
        [Column("_ID_LOCK")]
        public int? IdLock { get; set; }

        // Метка завершенности
        [Column("_DONE")]
        public int? Done { get; set; }

        // Логин пользователя
        [Column("_USERNAME")]
        public string? Username { get; set; }

        // Полное имя пользователя
        [Column("_FULLNAME")]
        public string? Fullname { get; set; }
    }
}
