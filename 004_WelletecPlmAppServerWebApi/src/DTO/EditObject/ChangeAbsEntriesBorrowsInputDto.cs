/*
 * Request for changing borrowed entries: a target entry path, the borrowed and parent target
 * version ids, a link name, and one parameter set per source entry.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class ChangeAbsEntriesBorrowsInputDto
    {
        public int[] TargetLinkEntriesPath { get; set; }

        public int BorrowedVersionId { get; set; }

        public int ParentTargetVersionId { get; set; }

        public string LinkName { get; set; }

        /// <summary>
        /// One element per source entry; each carries its own placement, keys and quantity range.
        /// </summary>
        public ChangeAbsEntriesBorrowsSourceParamsDto[] SourceParams { get; set; }
    }

    public class ChangeAbsEntriesBorrowsSourceParamsDto
    {
        public int AbsEntrySourceId { get; set; }

        public string AbsCadPlacement { get; set; }

        public string CadKey { get; set; }

        public string BoRepresentationKey { get; set; }

        public double MinQuantity { get; set; }

        public double MaxQuantity { get; set; }
    }
}
