namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Форматные группы строк
    /// </summary>
    public enum StringType
    {
        /// <summary> Интернет ссылка синия, подчеркнутая</summary>
        HyperLink = 0,
        /// <summary> жирный черный</summary>
        Text = 1,
        /// <summary> обыкновенный серый</summary>
        Memo = 2,
        /// <summary>жирный шрифт 12 пт чёрный</summary>
        MainestText = 3,
        /// <summary> жирный шрифт 9 пт. чёрный</summary>
        MainText = 4,
        /// <summary>жирный шрифт 12 пт. синий, подчёркнутый</summary>
        MainestHyperLink = 5,
        /// <summary>друзья - таблица для обзора пользователей для данного составителя рассылки.</summary>
        Table = 6
    }
}
