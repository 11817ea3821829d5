/*
 * Serves the report gateway interface from a database connection service, bound to a single
 * database name given at construction. Only GetAllReportItems and GetAllReportTemplates do any
 * work; each forwards to the service together with the stored name. Every other member throws
 * NotImplementedException with a message naming the method as unsupported under direct database
 * access. Code that is handed this gateway can therefore only list all items and all templates;
 * anything filtered, any favourite marking and any write fails at call time.
 */
using System;
using System.Collections.Generic;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.BackgroundServices;
using Welletec.Plm.AppServer.WebApi.Enums;
using ConfigReportContract = Welletec.Plm.AppServer.Contracts.ConfigServer.IReportContract;
using ReportContract = Welletec.Plm.AppServer.Contracts.IReportContract;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    /// <summary>
    /// Реализация <see cref="IReportGateway"/>, которая использует данные из базы данных.
    /// </summary>
    public sealed class DatabaseReportGateway : IReportGateway
    {
        /// <summary>
        /// Both working methods delegate to this service and pass it _databaseName.
        /// </summary>
        private readonly IDatabaseConnectionService _databaseConnectionService;
        /// <summary>
        /// Fixed for the lifetime of the gateway, so one instance always reads a single database.
        /// </summary>
        private readonly string _databaseName;

        /// <summary>
        /// Конструктор <see cref="DatabaseReportGateway"/>.
        /// </summary>
        /// <param name="databaseConnectionService">Сервис подключения к базе данных</param>
        /// <param name="databaseName">Имя базы данных</param>
        /// <exception cref="ArgumentNullException">Если <paramref name="databaseConnectionService"/> или <paramref name="databaseName"/> не указаны</exception>
        public DatabaseReportGateway(IDatabaseConnectionService databaseConnectionService, string databaseName)
        {
            // Only null is rejected. The two working methods then rely on both fields being set.
            _databaseConnectionService = databaseConnectionService ?? throw new ArgumentNullException(nameof(databaseConnectionService));
            _databaseName = databaseName ?? throw new ArgumentNullException(nameof(databaseName));
        }

        /// <inheritdoc/>
        public int AddParameterToReport(int reportId, string name, string description, ReportParameterTypes type, ReportParameterControlInputTypes controlInputType, string defaultValue, string minValue, string maxValue, string possibleValues)
        {
            // There is no parameter creation here, whereas ContractReportGateway sends it to
            // CreateParameter. Callers that add parameters fail at call time with this exception.
            throw new NotImplementedException("Метод AddParameterToReport не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public void ChangeReportParameterPosition(int reportId, int id, int newPosition)
        {
            // Parameter reordering is unavailable through this gateway.
            throw new NotImplementedException("Метод ChangeReportParameterPosition не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public int CreateFolder(string name, int? parentId)
        {
            // Folder creation, including the parent-id clamping done by ContractReportGateway, has
            // no counterpart here.
            throw new NotImplementedException("Метод CreateFolder не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public void DeleteFolder(int id)
        {
            throw new NotImplementedException("Метод DeleteFolder не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public void DeleteParameterFromReport(int reportId, int id)
        {
            // All parameter writes (add, update, delete and reorder) throw in this gateway.
            throw new NotImplementedException("Метод DeleteParameterFromReport не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public void DeleteReport(int id)
        {
            throw new NotImplementedException("Метод DeleteReport не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public void DeleteReportTemplate(int id)
        {
            // Template deletion is unsupported, as are template registration and update below.
            throw new NotImplementedException("Метод DeleteReportTemplate не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public IReadOnlyList<ReportItemDao> GetAllReportItems()
        {
            // The only item read that works: it returns every report item of the stored database.
            // There is no filtering by parent here.
            return _databaseConnectionService.GetAllReportItems(_databaseName);
        }

        /// <inheritdoc/>
        public IReadOnlyList<ReportTemplateDao> GetAllReportTemplates()
        {
            // The only template read that works. GetReportTemplateById throws, so a single
            // template can only be found by searching this list.
            return _databaseConnectionService.GetAllReportTemplates(_databaseName);
        }

        /// <inheritdoc/>
        public IReadOnlyList<int> GetReportIdsUsingTemplate(int reportTemplateId)
        {
            // Template-usage lookup has no database path here, so callers cannot check which
            // reports use a template through this gateway.
            throw new NotImplementedException("Метод GetReportIdsUsingTemplate не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public IReadOnlyList<ReportItemDao> GetReportItemsByParentId(int parentId)
        {
            // Throws even though GetAllReportItems works; a caller needing one folder's children
            // can filter that full list by ParentId instead.
            throw new NotImplementedException("Метод GetReportItemsByParentId не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public IReadOnlyList<ReportParameterDao> GetReportParameters(int id)
        {
            // Parameter listing is unavailable, so Report entities loaded through this gateway get
            // no parameters from it.
            throw new NotImplementedException("Метод GetReportParameters не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public ReportTemplateDao? GetReportTemplateById(int id)
        {
            throw new NotImplementedException("Метод GetReportTemplateById не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public void MarkReportAsFavorite(int id)
        {
            // Favourite marking and RemoveReportFromFavorites both throw here.
            throw new NotImplementedException("Метод MarkReportAsFavorite не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public int RegisterReport(int? folderId, string name, string? description, ReportItemTypes type, ObjectUsageTypes usageType, string? procedureName, string? templateName, string? templateDescription, string? templateFileName, string? templateFilePath, string? templateType, Guid? archiveGuid, Guid? scriptGuid)
        {
            // Report registration and UpdateReportData both throw, so no report writes happen
            // through this gateway.
            throw new NotImplementedException("Метод RegisterReport не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public int RegisterReportTemplate(string name, string? description, string? fileName, string? filePath, string? type, Guid? archiveGuid)
        {
            throw new NotImplementedException("Метод RegisterReportTemplate не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public void RemoveReportFromFavorites(int id)
        {
            throw new NotImplementedException("Метод RemoveReportFromFavorites не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public void UpdateFolderData(int id, string newName)
        {
            throw new NotImplementedException("Метод UpdateFolderData не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public void UpdateReportData(int id, int? folderId, string name, string? description, ReportItemTypes type, ObjectUsageTypes usageType, string? procedureName, string? templateName, string? templateDescription, string? templateFileName, string? templateFilePath, string? templateType, Guid? archiveGuid, Guid? scriptGuid)
        {
            throw new NotImplementedException("Метод UpdateReportData не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public void UpdateReportParameterData(int reportId, int id, string name, string description, ReportParameterTypes type, ReportParameterControlInputTypes controlInputType, string defaultValue, string minValue, string maxValue, string possibleValues)
        {
            // Parameter updates throw, like the other parameter writes above.
            throw new NotImplementedException("Метод UpdateReportParameterData не поддерживается при прямом доступе к базе данных");
        }

        /// <inheritdoc/>
        public void UpdateReportTemplateData(int id, string name, string? description, string? fileName, string? filePath, string? type, Guid? archiveGuid)
        {
            // Template updates throw; only GetAllReportTemplates touches templates in this
            // gateway.
            throw new NotImplementedException("Метод UpdateReportTemplateData не поддерживается при прямом доступе к базе данных");
        }
    }
}
