namespace Welletec.Plm.AppServer.SSO.DTO
{
    /// <summary>
    /// Values start at 1, so 0 has no name. The texts of 2 to 5 hold placeholders.
    /// MismatchSyncVersionsError takes two arguments: the expected version, then the received one.
    /// </summary>
    public enum ResponseMessageTypes
    {
        /// <summary>В процессе обработки запроса произошла непредвиденная ошибка (например, ошибка деления на 0). Для устранения обратитесь к вашему администратору системы.</summary>
        CriticalError = 1,

        /// <summary>Произошла ошибка при попытке десериализовать тип {0} из тела запроса. Для устранения обратитесь к вашему администратору системы.</summary>
        DeserializingMessageBodyError = 2,

        /// <summary>Ошибка проверки данных: {0}. Для устранения обратитесь к вашему администратору системы.</summary>
        ValidationDataError = 3,

        /// <summary>Произошла ошибка при обработки данных: {0}. Для устранения обратитесь к вашему администратору системы.</summary>
        ProcessingDataError = 4,

        /// <summary>Версия синхронизации должна быть равна {0}, но было повучено {1}. Необходимо перед синхронищацией выполнить полную синхронизацию.</summary>
        MismatchSyncVersionsError = 5
    }
}
