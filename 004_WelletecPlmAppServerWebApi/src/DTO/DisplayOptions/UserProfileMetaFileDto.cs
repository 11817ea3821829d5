/*
 * Describes one profile meta file: its identity, path, name, extension and size, its last-change
 * details, and layout, system and active flags.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class UserProfileMetaFileDto
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string FilePath { get; set; }
        public string Name { get; set; }
        public string FileExtension { get; set; }
        public long FileSize { get; set; }
        /// <summary>
        /// The last-change date and user id are nullable, so a file with no recorded change can
        /// leave them null.
        /// </summary>
        public DateTime? LastChangedDateTime { get; set; }
        public int? LastChangedUserId { get; set; }
        public string LastChangedUserLogin { get; set; }
        public string LastChangedUserFullName { get; set; }
        public bool IsLayoutFile { get; set; }
        public bool IsSystem { get; set; }
        public bool IsActive { get; set; }
    }
}
