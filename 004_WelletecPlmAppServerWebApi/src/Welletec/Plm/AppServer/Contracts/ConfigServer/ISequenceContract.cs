/*
 * Declares the WCF contract for records keyed by an int id: insert, read, update, reset and drop.
 * InsSequence returns the new id through an out parameter carried in the reply. UpdateSequence
 * takes the same six fields plus that id, and GetSequences takes an untyped object key.
 */
using System.ServiceModel;

using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    [ServiceContract]
    public interface ISequenceContract
    {

        #region Sequences

        [OperationContract]
        void DropSequence(int inId);

        [OperationContract]
        TableResult GetSequences(object vaNumeratorId);

        [OperationContract]
        void InsSequence(
            string stName,
            string stFormat,
            int inIncrement,
            int inMinValue,
            int inMaxValue,
            int inIsCycled,
            out object inNewId);

        [OperationContract]
        void ResetSequence(int inId);

        [OperationContract]
        void UpdateSequence(
            int inId,
            string stName,
            string stFormat,
            int inIncrement,
            int inMinValue,
            int inMaxValue,
            int inIsCycled);

        #endregion Sequences

    }

}
