namespace Welletec.Plm.AppServer.Authentication
{
    /// <summary>
    /// Содержит индентификаторы версий алгоритмов формирования хэша пароля.
    /// </summary>
    internal enum PasswordHashVersion
    {
        /// <summary>
        /// Хэш пароля, сгенерированный по алгоритму для СУБД SqlServer версии 2005.
        /// </summary>
        SqlServer2005 = 0x0000,

        /// <summary>
        /// Хэш пароля, сгенерированный по алгоритму для СУБД SqlServer версии 2012.
        /// </summary>
        SqlServer2012,

        /// <summary>
        /// Хэш пароля, сгенерированный по алгоритму для СУБД Oracle версии 11g.
        /// </summary>
        Oracle11g,

        /// <summary>
        /// Хэш пароля, сгенерированный по алгоритму для СУБД OSA.
        /// </summary>
        OSA,
    }
}
