using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// Contract for named view settings, their link to type names, and per-group access to them.
    /// </summary>
    [ServiceContract]
    public interface IViewParamsContract
    {
        /// <summary>
        /// Последовательность возвращаемых колонок:
        /// NAME   nvarchar
        /// BODY   ntext
        /// </summary>
        [OperationContract]
        TableResult GetAllViewParams();

        /// <summary>
        /// Последовательность возвращаемых колонок:
        /// NAME   nvarchar
        /// BODY   ntext
        /// </summary>
        [OperationContract]
        TableResult GetViewParams(string name);

        /// <summary>
        /// The body is passed as object here but as string in SetViewParamsBody. The result is an
        /// int.
        /// </summary>
        [OperationContract]
        int NewViewParams(string name, object body);

        [OperationContract]
        void DelViewParams(string name);

        /// <summary>
        /// Both the current name and the new name are strings, since settings are addressed by
        /// name.
        /// </summary>
        [OperationContract]
        void RenameViewParams(string name, string newName);
        /// <summary>
        /// Replaces the whole body of the settings identified by name.
        /// </summary>
        [OperationContract]
        void SetViewParamsBody(string name, string newBody);
        /// <summary>
        /// Последовательность возвращаемых колонок:
        /// TypeName    nvarchar
        /// BODY        ntext
        /// </summary>
        [OperationContract]
        TableResult GetTypeViewParams(string typeName);

        /// <summary>
        /// Reverse lookup of GetTypeViewParams: it takes a settings name instead of a type name.
        /// </summary>
        [OperationContract]
        TableResult GetViewParamsTypes(string paramsName);

        /// <summary>
        /// Links a type to settings by names only and returns an int.
        /// </summary>
        [OperationContract]
        int AddTypeViewParams(string typeName, string paramsName);

        /// <summary>
        /// Undoes AddTypeViewParams for the same pair of names.
        /// </summary>
        [OperationContract]
        void DelTypeViewParams(string typeName, string paramsName);

        /// <summary>
        /// Последовательность возвращаемых колонок:
        /// GroupName   nvarchar
        /// GroupHint   nvarchar
        /// IsAccessible bit
        /// </summary>
        [OperationContract]
        TableResult GetTypeViewParamsGroups(string typeName, string paramsName);
        /// <summary>
        /// Параметры представления типов; typeIds - идентификаторы типов через запятую.
        /// </summary>
        [OperationContract]
        TableResult GetTypesViewParams(string typeIds);

        /// <summary>
        /// Sets one group's access for one type and settings pair; the value matches the
        /// IsAccessible column that GetTypeViewParamsGroups returns.
        /// </summary>
        [OperationContract]
        void SetTypeViewParamsAccess(string typeName, string paramsName, string groupName, bool isAccessible);
    }
}
