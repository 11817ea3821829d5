using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using static Welletec.Plm.AppServer.Common.ConvertEx;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The reports as their users see them: the catalogue of folders and reports, a report's
   /// parameters, the favourite mark, the reports using a template, and running a report. The
   /// report queries and templates of the older clients are not supported.
   /// </summary>
   internal class ReportSystem : ServiceComponentBase, IReportContract
   {
      public ReportSystem(DbSessionProvider dbSessionProvider)
         : base(dbSessionProvider)
      {
      }

      /// <inheritdoc/>
      public TableResult GetReportsAndFolders(int inIdFolder) =>
         DbLoodsmanSession.CVI_GetReportsAndFolders<TableResult>(db, inIdFolder, MethodResult);

      /// <inheritdoc/>
      public TableResult GetParameterList(int inIdReport) =>
         DbLoodsmanSession.CVI_GetRepParam<TableResult>(db, inIdReport, MethodResult);

      /// <inheritdoc/>
      public void NewFavReport(int inIdReport) =>
         DbLoodsmanSession.SetFavReport(db, inIdReport, 1);

      /// <inheritdoc/>
      public void DelFavReport(int inIdReport) =>
         DbLoodsmanSession.SetFavReport(db, inIdReport, 0);

      /// <inheritdoc/>
      public TableResult GetInfoAboutTemplate(int inIdTemlate, int inMode) =>
         DbLoodsmanSession.GetInfoAboutTemplate<TableResult>(db, inIdTemlate, inMode, MethodResult);

      /// <summary>
      /// The objects come as ids (REST) or as the string "id1;id2;..." (SOAP).
      /// </summary>
      public TableResult GetReport(string stReportName, object vaObjectList, string stParams) =>
         DbLoodsmanSession.GetReport<TableResult>(db, stReportName,
            vaObjectList is int[] ids ? string.Join(";", ids) : CheckStringParameter(vaObjectList, nameof(vaObjectList)),
            stParams, MethodResult);

      public object NewTemplate(string stTemplateName, bool boIsLocal) => Error.ThrowMethodNotSupported("NewTemplate");

      public void DelTemplate(int inIdTemplate) => Error.ThrowMethodNotSupported("DelTemplate");

      public TableResult GetInfoAboutQuery(int inIdQuery, int inMode) => Error.ThrowMethodNotSupported("GetInfoAboutQuery");

      public void UpQuery(int inIdQuery, int inIdNewQuery, string stNewQueryName, string stNewProcName) => Error.ThrowMethodNotSupported("UpQuery");

      public void UpTemplate(int inIdTemplate, string stNewTemplateName, bool boIsLocal, bool boAddContent, byte[] vaContent, bool boClearContent) =>
         Error.ThrowMethodNotSupported("UpTemplate");

      public void BindReportTemplate(int inIdQuery, int inIdTemplate, bool boBind) => Error.ThrowMethodNotSupported("BindReportTemplate");

      public TableResult GetReportProperties(int inIdReport) => Error.ThrowMethodNotSupported("GetReportProperties");
   }
}
