/*
 * Manages a temporary checkout (working set) through ICheckOutContract. AddObjectToCheckout
 * creates a checkout, connects it to the database and adds an object version to it.
 * CancelCheckOut, CheckIn2 and SaveChanges2 then end or persist that checkout. CheckIn2 and
 * SaveChanges2 gather the IDs of new, writable, non-deleted files through GetIdsOfUploadedFiles
 * and submit them. All three then release web zones for the distinct returned file IDs.
 * CancelCheckOut and CheckIn2 also restore the caller's previous checkout, named by
 * originalCheckout in originalDatabase.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using CSharpFunctionalExtensions;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Utilities;

public static class CheckOutHelper
{
    /// <summary>
    /// On success returns the new checkout name. On any exception returns a failure with the
    /// exception message, after cancelling a checkout that was already created: if CheckOut returns
    /// a name but AddToCheckOut throws, that checkout is cancelled.
    /// </summary>
    public static Result<string> AddObjectToCheckout(ICheckOutContract checkOutContract,
                                                     string databaseName,
                                                     int versionId,
                                                     string originalDatabase,
                                                     string originalCheckout)
    {
        // Starts empty so the catch block can tell whether CheckOut had already produced a
        // checkout before the failure.
        string checkOut = string.Empty;
        try
        {
            // The checkout must be connected before AddToCheckOut is called, so these three calls
            // must stay in this order.
            checkOut = (string)checkOutContract.CheckOut(string.Empty, string.Empty, string.Empty, 0);
            checkOutContract.ConnectToCheckOut(checkOut, databaseName);
            checkOutContract.AddToCheckOut(versionId, true);

            return Result.Success(checkOut);
        }
        catch (Exception ex)
        {
            // If CheckOut itself threw, there is nothing to cancel, and the caller's original
            // checkout is left as it was.
            if (!string.IsNullOrEmpty(checkOut))
            {
                CancelCheckOut(checkOutContract, databaseName, checkOut, originalDatabase, originalCheckout);
            }

            return Result.Failure<string>(ex.Message);
        }
    }

    /// <summary>
    /// Отменить рабочий набор, созданный для добавления объекта в проект.
    /// </summary>
    public static void CancelCheckOut(ICheckOutContract checkOutContract,
                                      string databaseName,
                                      string checkOut,
                                      string originalDatabase,
                                      string originalCheckout)
    {
        // True only when the caller had a different checkout open that must be reconnected
        // afterwards. With original "5" and checkout "9" it reconnects "5"; with original equal to
        // checkOut it takes the disconnect branch; with an empty original it does neither.
        bool isConnected = !string.IsNullOrEmpty(originalCheckout) && originalCheckout != checkOut;
        // Cancel reports the affected files through the out parameter, and their distinct IDs are
        // what CleanUpWeb releases.
        checkOutContract.Cancel(databaseName, checkOut, true, out List<PdmProjectFile>? files);
        checkOutContract.CleanUpWeb(files.Select(f => f.Id).Distinct().ToArray());
        if (isConnected)
        {
            checkOutContract.ConnectToCheckOut(originalCheckout, originalDatabase);
        }
        else if (!string.IsNullOrEmpty(originalCheckout))
        {
            checkOutContract.DisconnectCheckOut(originalCheckout, originalDatabase);
        }
    }

    /// <summary>
    /// Записать в рабочий набор объект из хранилища, сохранить рабочий набор и закрыть его под текущим пользователем.
    /// </summary>
    /// <param name="checkOutContract">Контракт <see cref="ICheckOutContract"/>.</param>
    /// <param name="databaseName">Полное имя хранилища.</param>
    /// <param name="checkOut">Полное имя рабочего набора</param>
    public static void CheckIn2(ICheckOutContract checkOutContract,
                                string databaseName,
                                string checkOut,
                                string originalDatabase,
                                string originalCheckout)
    {
        bool isConnected = !string.IsNullOrEmpty(originalCheckout) && originalCheckout != checkOut;
        // Passing null for the object IDs makes every qualifying file of the checkout part of the
        // submit.
        int[] ids = GetIdsOfUploadedFiles(checkOutContract, checkOut, null, originalDatabase, originalCheckout);
        // 1. Заиншурить набор
        List<PdmProjectFile> files = checkOutContract.Submit(databaseName, checkOut, ids, ProjectSubmitOptions.Finalize | ProjectSubmitOptions.ContinueCurrentWork);
        // 2. Освободить веб-зоны
        checkOutContract.CleanUpWeb(files.Select(f => f.Id).Distinct().ToArray());
        // Restores the caller's connection using the same rule as CancelCheckOut.
        if (isConnected)
        {
            checkOutContract.ConnectToCheckOut(originalCheckout, originalDatabase);
        }
        else if (!string.IsNullOrEmpty(originalCheckout))
        {
            checkOutContract.DisconnectCheckOut(originalCheckout, originalDatabase);
        }
    }

    /// <summary>
    /// Submits like CheckIn2 but without Finalize, so the checkout stays open. This method itself
    /// neither reconnects nor disconnects the original checkout beyond what GetIdsOfUploadedFiles
    /// does in its finally block.
    /// </summary>
    public static void SaveChanges2(ICheckOutContract checkOutContract,
                                    string databaseName,
                                    string checkOut,
                                    string originalDatabase,
                                    string originalCheckout)
    {
        int[] ids = GetIdsOfUploadedFiles(checkOutContract, checkOut, null, originalDatabase, originalCheckout);
        // 1. Заиншурить набор
        List<PdmProjectFile> files = checkOutContract.Submit(databaseName, checkOut, ids, ProjectSubmitOptions.ContinueCurrentWork);
        // 2. Освободить веб-зоны
        checkOutContract.CleanUpWeb(files.Select(f => f.Id).Distinct().ToArray());
    }

    /// <summary>
    /// Получить идентификаторы файлов синхронизации, которые успешно загружены в веб-зону.
    /// </summary>
    /// <param name="checkOutContract">Контракт <see cref="ICheckOutContract"/>.</param>
    /// <param name="checkoutName"> Полное имя рабочего набора.</param>
    /// <param name="objectIds"> Идентификаторы проверяемых объектов.</param>
    /// <returns>
    ///   Если параметр <paramref name="objectIds"/> не указан или содержит пустую коллекцию,
    ///   то возвращается набор всех файлов, которые успешно загружены в веб-зону.
    /// </returns>
    private static int[] GetIdsOfUploadedFiles(ICheckOutContract checkOutContract, string checkoutName, ICollection<int>? objectIds, string originalDatabase, string originalCheckout)
    {
        // An empty originalCheckout means the caller had no checkout open before the operation.
        bool wasDisconnected = string.IsNullOrEmpty(originalCheckout);
        bool wasConnected = !wasDisconnected;

        try
        {
            // The HashSet drops duplicate IDs; null or empty objectIds selects the unfiltered
            // GetFiles overload.
            HashSet<int> ids = new(objectIds ?? Enumerable.Empty<int>());
            // The checkout name must be a numeric string, because Convert.ToInt32 throws
            // FormatException otherwise. That exception propagates after the finally block runs.
            var files = ids.Any()
                ? checkOutContract.GetFiles(Convert.ToInt32(checkoutName), ids.ToArray())
                : checkOutContract.GetFiles(Convert.ToInt32(checkoutName));

            // Keeps only files that are new, not read-only and not deleted.
            return files.Where(f => !f.IsReadOnly && !f.Status.IsDeleted && f.Status.IsNew)
                .Select(file => file.Id).ToArray();
        }
        finally
        {
            // Runs after both success and exceptions, so the connection state is reset even when
            // GetFiles fails.
            if (wasConnected)
            {
                checkOutContract.ConnectToCheckOut(originalCheckout, originalDatabase);
            }

            if (wasDisconnected)
            {
                checkOutContract.DisconnectCheckOut(checkoutName, originalDatabase);
            }
        }
    }
}
