using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.ChangeAbsEntriesBorrows
{
    /// <summary>
    /// Представляет бизнес-логику API замены заимствований дочернего компонента для вхождений <b>родительского компонента</b>.
    /// </summary>
    public class ChangeAbsEntriesBorrowsService
    {
        /// <summary>
        /// Проверить входные данные на соответствие бизнес-правилам.
        /// </summary>
        /// <param name="items">Входные данные для замены заимствований дочернего компонента.</param>
        /// <returns>Объект ошибки в случае получения данных не соответствующих бизнес-правилам в обратном случае объект Success.</returns>
        public static Result ValidateParams(ChangeAbsEntriesBorrowsSourceParamsDto[] items)
        {
            // A null array and an empty array are both reported as an empty input set.
            if (items == null || items.Length == 0)
            {
                return Result.Failure("Входной набор данных является пустым.");
            }
            // This check must come before the quantity check, which would throw on a null entry.
            if (items.Any(x => x == null))
            {
                return Result.Failure("Один или более экземпляров данных во входном наборе являются пустыми значениями.");
            }
            // Only max below min fails: min 2 with max 1 is rejected, while min 2 with max 2
            // passes.
            if (items.Any(x => x.MaxQuantity < x.MinQuantity))
            {
                return Result.Failure("Некорректные значения количества для вхождения связи: максимальное значение не может быть меньше минимального.");
            }
            return Result.Success();
        }

        /// <summary>
        /// Сконвертировать массив данных в двумерный массив данных.
        /// </summary>
        /// <param name="items">Входные данные для замены заимствований дочернего компонента.</param>
        /// <returns>Набор наборов параметров для замены заимствований дочернего компонента.</returns>
        public static object[][] ConvertToTwoDimensionalArray(ChangeAbsEntriesBorrowsSourceParamsDto[] items)
        {
            // No checks are made here. Call ValidateParams first, because a null array or entry
            // throws. The column order of each row is fixed by this initializer.
            return items.Select(x => new object[] {x.AbsEntrySourceId, x.AbsCadPlacement, x.CadKey,
               x.BoRepresentationKey, x.MinQuantity, x.MaxQuantity}).ToArray();
        }
    }
}
