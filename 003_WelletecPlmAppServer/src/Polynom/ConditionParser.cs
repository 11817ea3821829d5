using System.Linq;
using System.Text.RegularExpressions;

namespace Welletec.Plm.AppServer.Polynom
{
    /// <summary>
    /// Turns "op value" or "op value and op value" text into a ConditionSet; a null result means
    /// the text fit neither form.
    /// </summary>
    internal class ConditionParser
    {
        /// <summary>
        /// Entries are matched exactly, so operators are case-sensitive and "LIKE" is not
        /// recognised.
        /// </summary>
        private List<string> _conditionsOperators;

        public ConditionParser()
        {
            _conditionsOperators = new List<string>(6)
            {
                "=",
                ">",
                "<",
                ">=",
                "<=",
                "like"
            };
        }

        /// <summary>
        /// Парсинг строкового представления фильтра
        /// </summary>
        public ConditionSet ParseCondition(string condition)
        {
            // На случай если значение отсутствует или не задано - задаем одиночный фильтр с пустым значением
            if (condition == "!E")
            {
                // These markers are compared against the whole string before any splitting, so
                // they only count when nothing else is present.
                return new ConditionSet
                {
                    FirstCondition = new Condition
                    {
                        Operator = SearchOperator.NullValue
                    }
                };
            }
            if (condition == "E")
            {
                return new ConditionSet
                {
                    FirstCondition = new Condition
                    {
                        Operator = SearchOperator.AnyValue
                    }
                };
            }

            // Пока все фильтры разделены пробелами, разбиваем - пробелы внутри кавычек пропускаем
            Regex regex = new Regex(@"(?<=')([^']*)(?=')");
            // Each quoted value is swapped for "|value{n}|" so that Split(' ') cannot cut it, then
            // restored without its quotes: "> '2023-05-29 08:39:58.743'" becomes [">", "2023-05-29
            // 08:39:58.743"].
            var newConditions = regex.Matches(condition).Select((match, n) =>
            {
                var value = match.Value;
                var newValue = $"|value{n}|";
                return (value, newValue);
            });
            foreach (var tuple in newConditions)
            {
                var value = tuple.value;
                var newValue = tuple.newValue;
                condition = condition.Replace("'" + value + "'", newValue);
            }

            // Splits on every single space, so repeated spaces leave empty parts that count toward
            // the positions checked below.
            var conditionParts = condition.Split(' ');
            for (int i = 0; i < conditionParts.Length; i++)
            {
                (string value, string newValue) = newConditions.SingleOrDefault(item => item.newValue.Equals(conditionParts[i]));
                // SingleOrDefault returns a default tuple for parts that are not placeholders, so
                // a null value means the part is kept as it is.
                if (value != null)
                {
                    conditionParts[i] = value;
                }

            }
            //Если в одной строке присутствует меньше двух элементов - возвращем пустой фильтр
            if (conditionParts.Length < 2) return null;

            // Первая часть - оператор равенства
            // Если в стоке с фильтром присутствует только часть с равенством - то это одиночный фильтр
            // Поэтому создаем один фильтр и возвращаем его
            Condition firstCondition;
            if (_conditionsOperators.Contains(conditionParts[0]) && GetSearchOperator(conditionParts[0]) != null)
            {
                firstCondition = new Condition
                {
                    Operator = GetSearchOperator(conditionParts[0]).Value,
                    Value = conditionParts[1]
                };
            }
            else
            {
                return null;
            }

            if (conditionParts.Length == 2)
            {
                return new ConditionSet
                {
                    FirstCondition = firstCondition
                };
            }

            // Если есть следующий оператор, это должен быть оператор "AND" - так как мы обрабатываем только 
            // код вида "   >  '2023-05-29 08:39:58.743'  AND < '2023-06-29 08:39:58.743'"
            if (conditionParts[2] != "and" || conditionParts.Length != 5)
            {
                // Only the five-part form is accepted, with "and" in lower case. Length is at
                // least 3 at this point, so reading index 2 is in range.
                return null;
            }

            // Следующая часть после оператора "AND" - снова равенство
            // Создаем фильтр с последующими параметрами и возвращаем его
            if (GetSearchOperator(conditionParts[3]) != null)
            {
                return new ConditionSet
                {
                    FirstCondition = firstCondition,
                    LastCondition = new Condition
                    {
                        Operator = GetSearchOperator(conditionParts[3]).Value,
                        Value = conditionParts[4]
                    }
                };

            }
            // An unknown second operator rejects the whole filter rather than keeping just the
            // first comparison.
            return null;
        }

        /// <summary>
        /// Получение перечисления равенства по строковому значению
        /// </summary>
        private static SearchOperator? GetSearchOperator(string @operator)
        {
            // Unknown text gives null, which the parser treats as an unparseable filter.
            switch (@operator)
            {
                case "=":
                    return SearchOperator.Equal;
                case ">":
                    return SearchOperator.Greater;
                case ">=":
                    return SearchOperator.GreaterOrEqual;
                case "<":
                    return SearchOperator.Less;
                case "<=":
                    return SearchOperator.LessOrEqual;
                case "like":
                    return SearchOperator.Match;
            }
            return null;
        }
    }
}
