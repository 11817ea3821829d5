/*
 * Turns rows from several stored-procedure DTOs into file models and storage keys. ExtractFile
 * reads each row's file flag and calls either the document-file builder or the secondary-view
 * builder. Each builder checks that flag again through AssertFile or AssertView, so calling the
 * wrong builder directly throws ArgumentException. ExtractStorageKey tests the row's fields in a
 * fixed order and builds a service key if there is a service GUID, then a disk key, and otherwise
 * a database key. The db argument is read only when a database key is built.
 */
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Service.Files;
using Welletec.Plm.DbAccess;
using System;

namespace Welletec.Plm.AppServer.Extensions
{
    static class FileStorageDatasetExtension
    {
        #region File extraction
        
        /// <summary>
        /// The same dispatch is repeated for each DTO type: a false flag means the row describes a
        /// secondary view, and true means it describes a document file. The flag is named _IS_FILE
        /// or isFile depending on the DTO.
        /// </summary>
        public static IPdmFile ExtractFile(this DtoPROC_ChangeType entry, DbSession db)
        {
            return !entry._IS_FILE
                ? entry.ExtractSecondaryView(db)
                : entry.ExtractDocumentFile(db);
        }
        
        public static IPdmFile ExtractFile(this DtoPROC_CheckIn entry, DbSession db)
        {
            return !entry.isFile
                ? entry.ExtractSecondaryView(db)
                : entry.ExtractDocumentFile(db);
        }
        
        public static IPdmFile ExtractFile(this DtoPROC_PartialCheckIn entry, DbSession db)
        {
            return !entry.isFile
                ? entry.ExtractSecondaryView(db)
                : entry.ExtractDocumentFile(db);
        }
        
        public static IPdmFile ExtractFile(this DtoPROC_UndoCheckOut entry, DbSession db)
        {
            return !entry._IS_FILE
                ? entry.ExtractSecondaryView(db)
                : entry.ExtractDocumentFile(db);
        }
        
        public static IPdmFile ExtractFile(this DtoPROC_UnLockObject entry, DbSession db)
        {
            return !entry._IS_FILE
                ? entry.ExtractSecondaryView(db)
                : entry.ExtractDocumentFile(db);
        }

        /// <summary>
        /// Change-type rows give no document id, so DocumentId keeps its default; the path is built
        /// from the row's local name and name fields.
        /// </summary>
        public static PdmFile ExtractDocumentFile(this DtoPROC_ChangeType entry, DbSession db)
        {
            AssertFile(entry._IS_FILE);
            return new PdmFile
            {
                Id = entry._ID_FILE,
                Path = new FilePath(entry._LOCALNAME, entry._NAME),
                Properties = new FileProperties { Size = entry._SIZE },
            };
        }
        
        /// <summary>
        /// Check-in rows supply every field set here: id, document id, path and size.
        /// </summary>
        public static PdmFile ExtractDocumentFile(this DtoPROC_CheckIn entry, DbSession db)
        {
            AssertFile(entry.isFile);
            return new PdmFile
            {
                Id = entry.inId,
                DocumentId = entry.inIdDocument,
                Path = new FilePath(entry.stLocalName, entry.stName),
                Properties = new FileProperties { Size = entry.inSize },
            };
        }
        
        /// <summary>
        /// Fills the same fields as the check-in overload, from partial check-in rows.
        /// </summary>
        public static PdmFile ExtractDocumentFile(this DtoPROC_PartialCheckIn entry, DbSession db)
        {
            AssertFile(entry.isFile);
            return new PdmFile
            {
                DocumentId = entry.inIdDocument,
                Id = entry.inId,
                Path = new FilePath(entry.stLocalName, entry.stName),
                Properties = new FileProperties { Size = entry.inSize },
            };
        }
        
        /// <summary>
        /// Undo check-out rows give only a size, so Id, DocumentId and Path keep their defaults.
        /// </summary>
        public static PdmFile ExtractDocumentFile(this DtoPROC_UndoCheckOut entry, DbSession db)
        {
            AssertFile(entry._IS_FILE);
            return new PdmFile
            {
                Properties = new FileProperties { Size = entry._SIZE },
            };
        }
        
        /// <summary>
        /// Unlock rows give a file id and a size but no path or document id.
        /// </summary>
        public static PdmFile ExtractDocumentFile(this DtoPROC_UnLockObject entry, DbSession db)
        {
            AssertFile(entry._IS_FILE);
            return new PdmFile
            {
                Id = entry._FILE_ID,
                Properties = new FileProperties { Size = entry._SIZE },
            };
        }
        
        /// <summary>
        /// No secondary-view builder sets a Path; this one fills only the id and the size.
        /// </summary>
        public static PdmSecondaryViewFile ExtractSecondaryView(this DtoPROC_ChangeType entry, DbSession db)
        {
            AssertView(entry._IS_FILE);
            return new PdmSecondaryViewFile
            {
                Id = entry._ID_FILE,
                Properties = new FileProperties { Size = entry._SIZE }
            };
        }
        
        /// <summary>
        /// Check-in and partial check-in views also carry the document id.
        /// </summary>
        public static PdmSecondaryViewFile ExtractSecondaryView(this DtoPROC_CheckIn entry, DbSession db)
        {
            AssertView(entry.isFile);
            return new PdmSecondaryViewFile
            {
                DocumentId = entry.inIdDocument,
                Id = entry.inId,
                Properties = new FileProperties { Size = entry.inSize }
            };
        }
        
        public static PdmSecondaryViewFile ExtractSecondaryView(this DtoPROC_PartialCheckIn entry, DbSession db)
        {
            AssertView(entry.isFile);
            return new PdmSecondaryViewFile
            {
                Id = entry.inId,
                DocumentId = entry.inIdDocument,
                Properties = new FileProperties { Size = entry.inSize }
            };
        }
        
        /// <summary>
        /// Only the size is filled; the view has no id.
        /// </summary>
        public static PdmSecondaryViewFile ExtractSecondaryView(this DtoPROC_UndoCheckOut entry, DbSession db)
        {
            AssertView(entry._IS_FILE);
            return new PdmSecondaryViewFile
            {
                Properties = new FileProperties { Size = entry._SIZE }
            };
        }
        
        /// <summary>
        /// The id comes from _FILE_ID, the same field the document-file overload for unlock rows
        /// uses.
        /// </summary>
        public static PdmSecondaryViewFile ExtractSecondaryView(this DtoPROC_UnLockObject entry, DbSession db)
        {
            AssertView(entry._IS_FILE);
            return new PdmSecondaryViewFile
            {
                Id = entry._FILE_ID, // Вторичное представление
                Properties = new FileProperties { Size = entry._SIZE }
            };
        }
        #endregion
        
        #region Storage key extraction
        
        // Для нужд обратной совместимости стандарт хранения определяется по наличию GUID архива
        public static DocumentFileStoreItemKey ExtractStorageKey(this DtoPROC_ChangeType entry, DbSession db) => 
            entry._SERVICEGUID != null ?
                new ServiceStoreFileKey(new ServiceStoreKey
                {
                    Id = new FileArchiveId(entry._SERVICEGUID.Value, entry._STORAGEGUID.Value),
                })
                {
                    // A set _SERVICEGUID is taken to mean that _STORAGEGUID and _FILEGUID are set
                    // as well; if either is null, .Value throws InvalidOperationException.
                    Object = entry._FILEGUID.Value,
                    IsFile = entry._IS_FILE,
                } :
            entry._ID_ARCHIVE != null ?
                new DiskStoreFileKey(new DiskStoreKey
                {
                    ArchiveId = entry._ID_ARCHIVE!.Value,
                    Root = entry._NETDIR,
                })
                {
                    // The disk branch needs folder, subfolder and negation flag to be non-null;
                    // the ! only silences the compiler warning, and .Value still throws on null.
                    Section = entry._FOLDER!.Value,
                    Subsection = entry._SUBFOLDER!.Value,
                    IsShadowed = entry._ISNEG!.Value,
                } :
            new DatabaseStoreFileKey(new DatabaseStoreKey { Description = db.ConnectionInfo })
            {
                // Database fallback: the row's file id becomes the content id, and the key's
                // description is the session's connection info.
                ContentId = entry._ID_FILE,
            };

        /// <summary>
        /// Makes the same three-way choice as the change-type overload, using check-in field names.
        /// For example, a row with uidServiceGuid null and id_archive 7 gives a DiskStoreFileKey
        /// with ArchiveId 7 and the row's folder, subfolder and negation values.
        /// </summary>
        public static DocumentFileStoreItemKey ExtractStorageKey(this DtoPROC_CheckIn entry, DbSession db) =>
            entry.uidServiceGuid != null ?
                new ServiceStoreFileKey(new ServiceStoreKey
                {
                    Id = new FileArchiveId(entry.uidServiceGuid.Value, entry.uidFileStorageGuid.Value),
                })
                {
                    Object = entry.uidFileGuid.Value,
                    IsFile = entry.isFile,
                } :
            entry.id_archive != null ?
                new DiskStoreFileKey(new DiskStoreKey
                {
                    ArchiveId = entry.id_archive.Value,
                    Root = entry.stNetDir,
                })
                {
                    Section = entry.inFolder!.Value,
                    Subsection = entry.inSubFolder!.Value,
                    IsShadowed = entry.isNeg!.Value,
                } :
            new DatabaseStoreFileKey(new DatabaseStoreKey { Description = db.ConnectionInfo })
            {
                ContentId = entry.inId,
            };
        
        /// <summary>
        /// Mirrors the check-in overload field for field, for partial check-in rows.
        /// </summary>
        public static DocumentFileStoreItemKey ExtractStorageKey(this DtoPROC_PartialCheckIn entry, DbSession db) =>
            entry.uidServiceGuid != null ?
                new ServiceStoreFileKey(new ServiceStoreKey
                {
                    Id = new FileArchiveId(entry.uidServiceGuid.Value, entry.uidFileStorageGuid.Value),
                })
                {
                    Object = entry.uidFileGuid.Value,
                    IsFile = entry.isFile,
                } :
            entry.id_archive != null ?
                new DiskStoreFileKey(new DiskStoreKey
                {
                    ArchiveId = entry.id_archive.Value,
                    Root = entry.stNetDir,
                })
                {
                    Section = entry.inFolder!.Value,
                    Subsection = entry.inSubFolder!.Value,
                    IsShadowed = entry.isNeg!.Value,
                } :
            new DatabaseStoreFileKey(new DatabaseStoreKey { Description = db.ConnectionInfo })
            {
                ContentId = entry.inId,
            };
        
        /// <summary>
        /// Undo check-out rows can give only two outcomes: a service key that uses the content GUID
        /// as its object, or else a database key.
        /// </summary>
        public static DocumentFileStoreItemKey ExtractStorageKey(this DtoPROC_UndoCheckOut entry, DbSession db) =>
            entry._SERVICEGUID != null ?
                new ServiceStoreFileKey(new ServiceStoreKey
                {
                    Id = new FileArchiveId(entry._SERVICEGUID.Value, entry._STORAGEGUID.Value),
                })
                {
                    Object = entry._CONTENTGUID.Value,
                    IsFile = entry._IS_FILE,
                } :
            new DatabaseStoreFileKey(new DatabaseStoreKey { Description = db.ConnectionInfo })
            {
                // ContentId is fixed at 0 whatever the row holds.
                ContentId = 0,
            };
        
        /// <summary>
        /// Unlock rows also have only a service or a database outcome; the database key takes its
        /// content id from _FILE_ID.
        /// </summary>
        public static DocumentFileStoreItemKey ExtractStorageKey(this DtoPROC_UnLockObject entry, DbSession db) =>
            entry._SERVICEGUID != null ?
                new ServiceStoreFileKey(new ServiceStoreKey
                {
                    Id = new FileArchiveId(entry._SERVICEGUID.Value, entry._STORAGEGUID.Value),
                })
                {
                    Object = entry._CONTENTGUID.Value,
                    IsFile = entry._IS_FILE,
                } :
            new DatabaseStoreFileKey(new DatabaseStoreKey { Description = db.ConnectionInfo })
            {
                ContentId = entry._FILE_ID,
            };

        /// <summary>
        /// For get-file rows IsFile is always true. The disk branch is chosen by _IS_ON_OLD_ARCHIVE
        /// rather than by an archive id, and its DiskStoreKey gets no ArchiveId.
        /// </summary>
        public static DocumentFileStoreItemKey ExtractStorageKey(this DtoPROC_GetFile entry, DbSession db) =>
            entry._SERVICEGUID != null ?
                new ServiceStoreFileKey(new ServiceStoreKey
                {
                    Id = new FileArchiveId(entry._SERVICEGUID.Value, entry._STORAGEGUID.Value),
                })
                {
                    Object = entry._FILEGUID.Value,
                    IsFile = true,
                } :
            entry._IS_ON_OLD_ARCHIVE ?
                new DiskStoreFileKey(new DiskStoreKey { Root = entry._NETDIR })
                {
                    Section = entry._FOLDER!.Value,
                    Subsection = entry._SUBFOLDER!.Value,
                    IsShadowed = entry._ISNEG!.Value,
                } :
            new DatabaseStoreFileKey(new DatabaseStoreKey { Description = db.ConnectionInfo })
            {
                // The database key's content id comes from the row's _ID.
                ContentId = entry._ID,
            };
        #endregion
        
        /// <summary>
        /// Guards the document-file builders: it throws when the row's file flag is false.
        /// </summary>
        private static void AssertFile(bool isFile)
        {
            if (!isFile)
                throw new ArgumentException("Запись не содержит информации о файле документа");
        }

        /// <summary>
        /// Takes the same file flag as AssertFile and throws when it is true, so the secondary-view
        /// builders accept only rows whose flag is false.
        /// </summary>
        private static void AssertView(bool isFile)
        {
            if (isFile)
                throw new ArgumentException("Запись не содержит информации о вторичном представлении документа");
        }
    }
}
