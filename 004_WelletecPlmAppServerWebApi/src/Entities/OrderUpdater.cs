/*
 * Moves a named item to a new order in a list and returns only the entries whose order changes,
 * each with its new order. The input list is left unmodified. Items between the old and new
 * positions shift by one toward the vacated slot.
 */
namespace Welletec.Plm.AppServer.WebApi.Entities
{
    public static class OrderUpdater
    {
        public static List<(string, int)> UpdateOrder(List<(string name, int order)> items, string name, int newOrder)
        {
            var itemToMove = items.FirstOrDefault(x => x.name == name);
            // An empty list or an absent name yields the default tuple, so this error is raised
            // before Max is reached. With duplicate names, the first match is moved.
            if (itemToMove == default)
            {
                throw new ArgumentException($"Элемент с именем '{name}' не найден", nameof(name));
            }

            int currentOrder = itemToMove.order;
            int maxOrder = items.Max(x => x.order);

            // An unchanged order returns an empty list before the range checks run.
            if (currentOrder == newOrder)
            {
                return new List<(string, int)>();
            }

            if (newOrder < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(newOrder), "Порядковый номер связи не может быть меньше нуля");
            }
            if (newOrder > maxOrder)
            {
                throw new ArgumentOutOfRangeException(nameof(newOrder), "Порядковый номер связи не принадлежит указанному списку элементов");
            }

            Func<(string name, int order), bool> predicate = null;
            int orderIncrement= -1;
            if (newOrder > currentOrder)
            {
                predicate = x => x.order > currentOrder && x.order <= newOrder;
            }
            else if (newOrder < currentOrder)
            {
                predicate = x => x.order >= newOrder && x.order < currentOrder;
                orderIncrement = 1;
            }
            
            // Example with a0, b1, c2, d3: moving d to 1 shifts b and c up, giving (b,2), (c,3),
            // (d,1). Moving a to 2 shifts b and c down, giving (b,0), (c,1), (a,2).
            var itemsForMove = items.Where(predicate).ToList();

            var modifiedItemsResult = itemsForMove.Select(t => (t.name, t.order + orderIncrement))
                .ToList();

            modifiedItemsResult.Add((itemToMove.name, newOrder));

            return modifiedItemsResult;
        }
    }
}
