using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using CSharpFunctionalExtensions;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.AddLinkEntries
{
    /// <summary>
    /// Представляет бизнес-логику API добавления вхождений связей между объектами.
    /// </summary>
    public class AddLinkEntriesService
    {
        /// <summary>
        /// Входной набор данных API добавления вхождений связей между объектами.
        /// </summary>
        private readonly IEnumerable<AddLinkEntriesInputDto> _addLinkEntriesDto;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AddLinkEntriesService"/>.
        /// </summary>
        /// <param name="addLinkEntriesDto">Входной набор данных типов объектов API добавления вхождений связей между объектами.</param>
        private AddLinkEntriesService(IEnumerable<AddLinkEntriesInputDto> addLinkEntriesDto)
        {
            _addLinkEntriesDto = addLinkEntriesDto;
        }

        /// <summary>
        /// Создать сервис с бизнес-логикой API добавления вхождений связей между объектами.
        /// </summary>
        /// <param name="items">Входные данные API добавления вхождений связей между объектами.</param>
        /// <returns>Экземпляр класса <see cref="AddLinkEntriesService"/> в случае успеха, объект ошибки - в обратном.</returns>
        public static Result<AddLinkEntriesService> Create(IEnumerable<AddLinkEntriesInputDto> items)
        {
            // The input sequence is enumerated several times here and again in
            // PrepareComponentsForAddLinkEntries. It must yield the same elements on every pass.
            if (items == null || !items.Any())
            {
                return Result.Failure<AddLinkEntriesService>("Входной набор данных является пустым.");
            }
            if (items.Any(x => x == null))
            {
                return Result.Failure<AddLinkEntriesService>("Один или более экземпляров данных во входном наборе являются пустыми значениями.");
            }
            // Three independent uniqueness rules are applied. Key 0 means the key field is absent,
            // and such entries are excluded so that entries without a value are never reported as
            // duplicates of each other.
            var groupsByLinkEntryGuid = items.GroupBy(GetUniqueKeyHashCodeByLinkEntryGuid)
                                        .Where(group => group.Key != 0 && group.Count() > 1);
            var groupsByFamilyKeyAndLinkId = items.GroupBy(GetUniqueKeyHashCodeByFamilyKeyAndLinkId)
                                        .Where(group => group.Key != 0 && group.Count() > 1);
            var groupsByCadKeyAndLinkId = items.GroupBy(GetUniqueKeyHashCodeByCadKeyAndLinkId)
                                        .Where(group => group.Key != 0 && group.Count() > 1);

            // All three rules are evaluated before failing, so one message reports every kind of
            // duplicate at once.
            if (!groupsByLinkEntryGuid.Any() && !groupsByFamilyKeyAndLinkId.Any() && !groupsByCadKeyAndLinkId.Any())
            {
                return Result.Success(new AddLinkEntriesService(items));
            }
            var sb = new StringBuilder("Входной набор данных не уникален:\r\n");
            // Entries in one group share the key, so the first entry stands for the whole group.
            foreach (var item in groupsByLinkEntryGuid)
            {
                var firstGroup = item.First();
                sb.AppendLine($"Предоставлено два и более экземпляра объекта с " +
                    $"уникальным глобальным идентификатором вхождения связи \"{firstGroup.LinkEntryGuid}\"");
            }
            foreach (var group in groupsByFamilyKeyAndLinkId)
            {
                var firstInGroup = group.First();
                sb.AppendLine($"Предоставлено два и более экземпляра объекта с идентификатором связи между объектами " +
                    $"\"{firstInGroup.LinkId}\" и " +
                    $"уникальным глобальным идентификатором семейства вхождений связей " +
                    $"\"{firstInGroup.FamilyKey}\".");
            }
            foreach (var group in groupsByCadKeyAndLinkId)
            {
                var firstInGroup = group.First();
                sb.AppendLine($"Предоставлено два и более экземпляра объекта с идентификатором связи между объектами " +
                   $"\"{firstInGroup.LinkId}\" и " +
                   $"идентификатором вставки вхождений связей " +
                   $"\"{firstInGroup.CadKey}\".");
            }
            return Result.Failure<AddLinkEntriesService>(sb.ToString());
        }

        /// <summary>
        /// Подготовить входные данные для отправки в бд.
        /// </summary>
        /// <returns>Входные данные для отправки в бд.</returns>
        public object[][] PrepareComponentsForAddLinkEntries()
        {
            // Each row follows a fixed column order. Nullable values such as LinkEntryGuid and
            // FamilyKey are placed in the row unchanged and may be null.
            return _addLinkEntriesDto.Select(x => new object[] { x.LinkId, x.CadKey, 
                x.CadPlacement, x.MinQuantity, x.MaxQuantity, x.LinkEntryGuid, x.FamilyKey, x.BoRepresentationKey }).ToArray();
        }

        /// <summary>
        /// Получить уникальный ключ записи вставки вхождений связей в виде 
        /// хэшкода набора параметров <see cref="AddLinkEntriesInputDto.LinkEntryGuid"/>.
        /// </summary>
        /// <param name="item">Экземпляр DTO добавления вхождений связей между объектами.</param>
        /// <returns>Хэшкод уникального ключа записи.</returns>
        private static int GetUniqueKeyHashCodeByLinkEntryGuid(AddLinkEntriesInputDto item)
        {
            // A missing LinkEntryGuid gives 0, which Create filters out, so any number of entries
            // may omit it.
            if (item == null || !item.LinkEntryGuid.HasValue)
            {
                return 0;
            }

            var uniqueKeyHashCode = new HashCode();
            uniqueKeyHashCode.Add(item.LinkEntryGuid!.Value);
            return uniqueKeyHashCode.ToHashCode();
        }
        /// <summary>
        /// Получить уникальный ключ записи вставки вхождений связей в виде 
        /// хэшкода набора параметров <see cref="AddLinkEntriesInputDto.FamilyKey"/> и <see cref="AddLinkEntriesInputDto.LinkId"/>.
        /// </summary>
        /// <param name="item">Экземпляр DTO добавления вхождений связей между объектами.</param>
        /// <returns>Хэшкод уникального ключа записи.</returns>
        private static int GetUniqueKeyHashCodeByFamilyKeyAndLinkId(AddLinkEntriesInputDto item)
        {
            // Without FamilyKey the entry is never grouped by this rule, however many share its
            // LinkId.
            if (item == null || !item.FamilyKey.HasValue)
            {
                return 0;
            }

            var uniqueKeyHashCode = new HashCode();
            uniqueKeyHashCode.Add(item.FamilyKey.Value);
            uniqueKeyHashCode.Add(item.LinkId);
            return uniqueKeyHashCode.ToHashCode();
        }
        /// <summary>
        /// Получить уникальный ключ записи вставки вхождений связей в виде 
        /// хэшкода набора параметров <see cref="AddLinkEntriesInputDto.CadKey"/> и <see cref="AddLinkEntriesInputDto.LinkId"/>.
        /// </summary>
        /// <param name="item">Экземпляр DTO добавления вхождений связей между объектами.</param>
        /// <returns>Хэшкод уникального ключа записи.</returns>
        private static int GetUniqueKeyHashCodeByCadKeyAndLinkId(AddLinkEntriesInputDto item)
        {
            // Only null or empty CadKey is skipped. Two entries with LinkId 10 and CadKey "" are
            // not duplicates, but two with LinkId 10 and CadKey " " are.
            if (item == null || string.IsNullOrEmpty(item.CadKey))
            {
                return 0;
            }

            var uniqueKeyHashCode = new HashCode();
            uniqueKeyHashCode.Add(item.CadKey);
            uniqueKeyHashCode.Add(item.LinkId);
            return uniqueKeyHashCode.ToHashCode();
        }
    }
}
