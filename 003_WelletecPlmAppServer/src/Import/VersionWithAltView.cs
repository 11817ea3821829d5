/*
 * Pairs a configuration identifier with its alternative view; it carries no XML mapping
 * attributes.
 */
namespace Welletec.Plm.AppServer.Import
{
    public class VersionWithAltView
    {
        /// <summary>
        /// Идентификатор конфигурации.
        /// </summary>
        public string VersionId { get; set; }
        public AltView AltView { get; set; }
    }
}
