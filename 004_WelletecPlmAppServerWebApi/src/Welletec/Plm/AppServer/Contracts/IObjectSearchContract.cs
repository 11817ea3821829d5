/*
 * WCF service contract for finding objects and files. Criteria are given as name strings, a
 * context with a search scheme, one packed parameter string, or arrays of attributes, context ids
 * and types.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
	[ServiceContract]
	public interface IObjectSearchContract
	{
		[OperationContract]
		TableResult FindObjects(string stTypeName, string stProductName, string stVersionNumber, string stStateName, string stAttrCondition, string stProjects, string stLink);

		[OperationContract]
		TableResult FindObjectsInContext(string stContext, string stSchemeSearch, int inParams);

		[OperationContract]
		TableResult FindObjectsInContext2(string stContext, string stSchemeSearch, int inParams);

		[OperationContract]
		TableResult FindObjectsFast(string parameters);

		/// <summary>
		/// Returns object rather than TableResult, unlike every other search here.
		/// </summary>
		[OperationContract]
		object FindFiles(int inIdVersion, string stTypeList, int inParams);

		/// <summary>
		/// options is a plain int. Attributes, context ids and types are passed as arrays.
		/// </summary>
		[OperationContract]
		TableResult FindObjectsSimple(string searchText, int options, string[] attributes, int[] context, string[] types);
	}
}
