namespace Welletec.Plm.AppServer.BoReference.Models
{
    /// <summary>
    /// Credentials are held apart from ConnectionString.
    /// </summary>
    public class BoServerConnectionInfo
    {
        public string UserId { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Строка соединения с сервером Поликома  вида:
        /// Host=localhost;OSDir=c:\Polynom;OSType=modeling;ClientLanguage=RUS;ClientTimeZone=0
        /// </summary>
        public string ConnectionString { get; set; }
    }
}
