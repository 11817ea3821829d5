/*
 * Declares persistence for the report catalog: report templates, a folder tree of report items,
 * reports, favorites and ordered report parameters. Folder and report parent ids are nullable, so
 * an item may have no parent. Reports carry their template fields and nullable archive and script
 * Guids inline. GetReportIdsUsingTemplate finds the reports that depend on a template.
 */
using System;
using System.Collections.Generic;
using ReportItemTypes = Welletec.Plm.AppServer.WebApi.Enums.ReportItemTypes;
using ReportParameterTypes = Welletec.Plm.AppServer.WebApi.Enums.ReportParameterTypes;
using ReportParameterControlInputTypes = Welletec.Plm.AppServer.WebApi.Enums.ReportParameterControlInputTypes;
using ObjectUsageTypes = Welletec.Plm.AppServer.WebApi.Enums.ObjectUsageTypes;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
	public interface IReportGateway
	{
		IReadOnlyList<ReportTemplateDao> GetAllReportTemplates();

		ReportTemplateDao GetReportTemplateById(int id);

		int RegisterReportTemplate(string name, string description, string fileName, string filePath, string type, Guid? archiveGuid);

		void UpdateReportTemplateData(int id, string name, string description, string fileName, string filePath, string type, Guid? archiveGuid);

		void DeleteReportTemplate(int id);

		IReadOnlyList<ReportItemDao> GetAllReportItems();

		IReadOnlyList<ReportItemDao> GetReportItemsByParentId(int parentId);
		
		int CreateFolder(string name, int? parentId);

		void UpdateFolderData(int id, string newName);

		void DeleteFolder(int id);

		/// <summary>
		/// Takes the template's name, description, file name, path and type as separate values
		/// rather than a template id.
		/// </summary>
		int RegisterReport(int? folderId, string name, string description, ReportItemTypes type, ObjectUsageTypes usageType, string procedureName,
			string templateName, string templateDescription, string templateFileName, string templateFilePath, string templateType,
			Guid? archiveGuid, Guid? scriptGuid);

		/// <summary>
		/// Takes the same full field set as RegisterReport, so each update supplies every field,
		/// not only the changed ones.
		/// </summary>
		void UpdateReportData(int id, int? folderId, string name, string description, ReportItemTypes type, ObjectUsageTypes usageType, string procedureName,
			string templateName, string templateDescription, string templateFileName, string templateFilePath, string templateType,
			Guid? archiveGuid, Guid? scriptGuid);

		void DeleteReport(int id);

		void MarkReportAsFavorite(int id);

		void RemoveReportFromFavorites(int id);

		IReadOnlyList<ReportParameterDao> GetReportParameters(int id);

		/// <summary>
		/// Default, min, max and possible values are all passed as strings, whatever the
		/// ReportParameterTypes value.
		/// </summary>
		int AddParameterToReport(int reportId, string name, string description, ReportParameterTypes type, ReportParameterControlInputTypes controlInputType,
			string defaultValue, string minValue, string maxValue, string possibleValues);

		void UpdateReportParameterData(int reportId, int id, string name, string description, ReportParameterTypes type, ReportParameterControlInputTypes controlInputType,
			string defaultValue, string minValue, string maxValue, string possibleValues);

		void DeleteParameterFromReport(int reportId, int id);

		/// <summary>
		/// Parameters hold a position within their report, and newPosition moves one parameter to
		/// it.
		/// </summary>
		void ChangeReportParameterPosition(int reportId, int id, int newPosition);

		/// <summary>
		/// Получить идентификаторы отчетов, использующих макет по идентификатору
		/// </summary>
		IReadOnlyList<int> GetReportIdsUsingTemplate(int reportTemplateId);
	}
}
