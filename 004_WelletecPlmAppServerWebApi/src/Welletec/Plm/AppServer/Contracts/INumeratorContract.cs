/*
 * WCF service contract for named numerators. GetSequencesByName looks them up by name.
 * CreateNumerator returns an int, and the update, next-value, reset and info operations all
 * address a numerator by an int id.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
	[ServiceContract]
	public interface INumeratorContract
	{
		[OperationContract]
		TableResult GetSequencesByName(string name);

		[OperationContract]
		int CreateNumerator(string name, string patterns, int step, long minValue, long maxValue, bool isCycled);

		[OperationContract]
		void UpdateNumerator(int id, string name, string patterns, int step, long minValue, long maxValue, bool isCycled);

		[OperationContract]
		int GetNextNumeratorValue(int id);

		[OperationContract]
		void ResetNumerator(int id);

		[OperationContract]
		TableResult GetInfoAboutNumerator(int id);
	}
}
