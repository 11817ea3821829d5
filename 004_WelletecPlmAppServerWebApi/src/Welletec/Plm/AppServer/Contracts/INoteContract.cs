/*
 * Declares the WCF operations for notes attached to objects. Notes can be created, read, updated,
 * closed and deleted, and their subscribers, images and attachments can be managed. A note is tied
 * to its object by an ObjectCode and ObjectID pair and can have a parent note. InsUpdNote instead
 * identifies notes by guid strings. Attachments are stored as separate records with their own int
 * ids for upload, listing, body download and deletion.
 */
using System;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface INoteContract
    {
        /// <summary>
        /// Returns an int; other operations take notes by an int NoteID or idNote.
        /// </summary>
        [OperationContract]
        int CreateNote(int ObjectCode, int ObjectID, int ParentNoteID, string Attachments, string Text);

        /// <summary>
        /// Adds a notification flag and an array of subscriber ids to the CreateNote parameters.
        /// </summary>
        [OperationContract]
        int CreateNoteExt(int ObjectCode, int ObjectID, int ParentNoteID, string Attachments, string Text,
                          bool notifySubscribers, int[] subscribers);

        [OperationContract]
        TableResult GetNotes(int ObjectCode, int ObjectID);

        [OperationContract]
        void UpdateNote(int NoteID, string Text, string Attachments);

        [OperationContract]
        void DeleteNote(int NoteID);

        [OperationContract]
        void CloseNote(int idNote);

        [OperationContract]
        void UpdateNoteState(int idNote, int state);

        [OperationContract]
        void SetNoteNotifySetting(int idNote, bool notifySubscribers);

        [OperationContract]
        void AddNoteSubscriber(int idNote, int idUser);

        [OperationContract]
        void DeleteNoteSubscriber(int idNote, int idUser);

        [OperationContract]
        TableResult GetNoteSubscribers(int idNote);

        [OperationContract]
        void SetNoteImage(int idNote, int idAltView, byte[] image);

        /// <summary>
        /// Takes several object ids and state values as arrays in one call, with an int objectCode
        /// and mode.
        /// </summary>
        [OperationContract]
        TableResult GetAdditionalInfoForObjects(int[] objectIds, int objectCode, int[] states, int mode);

        /// <summary>
        /// Refers to the note and its parent by guid strings rather than int ids. closingDate and
        /// decisionDate are untyped objects, unlike the two DateTime dates.
        /// </summary>
        [OperationContract]
        int InsUpdNote(string guid, int objectCode, int objectId, string parentNoteGuid, string attachment, string text,
                    DateTime dateOfCreate, DateTime lastChangeDate, object closingDate, object decisionDate,
                    int state, 
                    string authorName, string authorFullName, string userWorkedName, string userWorkedFullName,
                    bool notifySubscribers, byte[] image, int altViewNumber, int annotationNumber, int[] subscribers);

        /// <summary>
        /// Returns an int, and the same kind of int id is taken by DeleteNoteAttachment and
        /// GetNoteAttachmentBody.
        /// </summary>
        [OperationContract]
        int UploadNoteAttachment(int noteId, byte[] body, string name, string extension);

        [OperationContract]
        void DeleteNoteAttachment(int id);

        [OperationContract]
        TableResult GetNoteAttachmentsList(int noteId);

        /// <summary>
        /// Batch form of GetNoteAttachmentsList, taking an array of note ids.
        /// </summary>
        [OperationContract]
        TableResult GetNotesAttachmentsList(int[] noteIds);

        [OperationContract]
        byte[] GetNoteAttachmentBody(int id);
    }
}
