/*
 * Value object for one validated path of positive entry ids, compared id by id and converted to a
 * comma-joined string, so [4,7] becomes "4,7".
 */
using CSharpFunctionalExtensions;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.Logic
{
    public sealed class TargetLinkEntriesPath : ValueObject
    {
        public IReadOnlyList<int> Value { get; }

        private TargetLinkEntriesPath(List<int> value)
        {
            Value = value;
        }

        /// <summary>
        /// Создаёт путь
        /// </summary>
        public static Result<TargetLinkEntriesPath> Create(List<int> value)
        {
            if (value is null || value.Count == 0)
                return Result.Failure<TargetLinkEntriesPath>("Путь не может быть пустым");

            // Checking stops at the first id below 1 and reports that id.
            foreach (int id in value)
                if (id < 1)
                    return Result.Failure<TargetLinkEntriesPath>($"Идентификатор вхождения {id} должен быть целым положительным числом");

            return Result.Success(new TargetLinkEntriesPath(value));
        }

        public override string ToString()
            => string.Join(",", this.Value);

        protected override IEnumerable<object> GetEqualityComponents()
        {
#pragma warning disable CS8603 // Возможно, возврат ссылки, допускающей значение NULL.
            // No separator is needed, unlike SourceLinkEntriesPaths, since only one path is
            // compared.
            foreach (int id in Value)
                yield return id;
#pragma warning restore CS8603 // Возможно, возврат ссылки, допускающей значение NULL.
        }

        public static implicit operator string(TargetLinkEntriesPath targetLinkEntriesPath)
            => targetLinkEntriesPath.ToString();
    }
}
