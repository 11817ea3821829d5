/*
 * Wraps a validated, non-empty list of paths, each a non-empty list of positive entry ids, as a
 * value object compared by content. Create is the only way to build one. It returns a failure
 * naming the first bad path or id.
 */
using CSharpFunctionalExtensions;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.Logic
{
    public sealed class SourceLinkEntriesPaths : ValueObject
    {
        public IReadOnlyList<IReadOnlyList<int>> Value { get; }

        private SourceLinkEntriesPaths(List<List<int>> value)
        {
            Value = value;
        }

        /// <summary>
        /// Создаёт список путей
        /// </summary>
        public static Result<SourceLinkEntriesPaths> Create(List<List<int>> value)
        {
            if (value is null || value.Count == 0)
                return Result.Failure<SourceLinkEntriesPaths>("Список путей не может быть пустым");

            for (int i = 0; i < value.Count; i++)
            {
                List<int> path = value[i];

                if (path is null || path.Count == 0)
                    return Result.Failure<SourceLinkEntriesPaths>($"Путь с индексом {i} не может быть пустым");

                // Zero and negative ids fail. For example, path 1 containing 0 reports id 0 in
                // path 1.
                foreach (int id in path)
                    if (id < 1)
                        return Result.Failure<SourceLinkEntriesPaths>($"Идентификатор вхождения {id} в пути {i} должен быть целым положительным числом");
            }

            return Result.Success(new SourceLinkEntriesPaths(value));
        }

        /// <summary>
        /// Ids are joined with commas and paths with '#', so [[1,2],[3]] gives "1,2#3".
        /// </summary>
        public override string ToString()
        {
            IEnumerable<string> joinedPaths = this.Value.Select(path => string.Join(",", path));
            return string.Join("#", joinedPaths);
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
#pragma warning disable CS8603 // Возможно, возврат ссылки, допускающей значение NULL.
            foreach (var path in Value)
            {
                foreach (int id in path)
                    yield return id;
                // The -1 ends each path, so [[1,2],[3]] and [[1],[2,3]] compare unequal. It cannot
                // clash with a real id, because Create requires ids of 1 or more.
                yield return -1;
            }
#pragma warning restore CS8603 // Возможно, возврат ссылки, допускающей значение NULL.
        }

        public static implicit operator string(SourceLinkEntriesPaths sourceLinkEntriesPaths)
            => sourceLinkEntriesPaths.ToString();
    }
}
