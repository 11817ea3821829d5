using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.Common
{
    /// <summary>
    /// Разложение номера версии на разряды.
    /// </summary>
    /// <remarks>
    /// Индексы разрядов начинаются с 1.
    /// Иерархически выше разряд с меньшим индексом: <i>Major.Minor.Revision.Build</i>.
    /// Незаполненные разряды считаются равными нулю.
    /// <seealso cref="Version"/> можно использовать для преобразования обратно в строку.
    /// </remarks>
    public class VersionNumbers : IComparable<VersionNumbers>, IComparable, IEquatable<VersionNumbers>
    {
        /// <summary>
        /// Создание из строки.
        /// </summary>
        /// <param name="version">Номер версии (1, 1.0, 1.0.2 …).</param>
        /// <exception cref="ArgumentException">Некорректное значение <paramref name="version"/>.</exception>
        public VersionNumbers(string version)
        {
            // Null or empty text parses as an empty version, so it does not throw here.
            if (!TryParse(version, out _numbers))
                throw new ArgumentException("Недопустимое значение версии: " + version, nameof(version));
        }

        /// <summary>
        /// Создание из строки; пустая строка — начальный номер версий базы данных.
        /// </summary>
        public VersionNumbers(int startVersionNumber, string version)
            : this(string.IsNullOrEmpty(version) ? startVersionNumber.ToString(System.Globalization.CultureInfo.InvariantCulture) : version)
        {
        }

        /// <summary>
        /// Номера разрядов.
        /// </summary>
        public IReadOnlyList<int> Ranks { get { return _numbers; } }

        /// <summary>
        /// Номер заданного разряда.
        /// </summary>
        /// <param name="rank">Индекс разряда, начинается с 1.</param>
        /// <remarks>
        /// Заданный индекс может быть больше, чем длина массива <see cref="Ranks"/>.
        /// </remarks>
        public int this[int rank]
        {
            get
            {
                ValidateRank(rank, nameof(rank));
                // Ranks past the stored length read as 0, matching the rule that unfilled ranks
                // equal zero.
                return Ranks.ElementAtOrDefault(rank - 1);
            }
        }

        /// <summary>
        /// The array is kept without copying. Callers must pass an array nobody else will change;
        /// the shared static arrays are never modified.
        /// </summary>
        private VersionNumbers(int[] numbers)
        {
            _numbers = numbers;
        }

        /// <summary>
        /// Незаполненная версия.
        /// </summary>
        private static readonly int[] EmptyVersion = new int[0];
        /// <summary>
        /// Совместимость с устаревшим форматом: "1" => "1.0".
        /// </summary>
        private static readonly int[] FirstVersion = new[] { 1 };

        private readonly int[] _numbers;

        /// <summary>
        /// Разбор строкового представления.
        /// </summary>
        /// <param name="version">Номер версии (1, 1.0, 1.0.2 …) или <c>null</c>, если недопустимо.</param>
        public static bool TryParse(string version, out VersionNumbers versionNumbers)
        {
            versionNumbers = null;
            int[] numbers;
            if (TryParse(version, out numbers))
            {
                versionNumbers = new VersionNumbers(numbers);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Разбор строкового представления версии.
        /// </summary>
        /// <param name="version">Строка для разбора.</param>
        /// <param name="numbers">Разложения номеров версии.</param>
        private static bool TryParse(string version, out int[] numbers)
        {
            // Null or empty input succeeds with zero ranks. Only malformed text returns false.
            numbers = EmptyVersion;

            if (string.IsNullOrEmpty(version))
                numbers = EmptyVersion;
            else if (version == "1")
                numbers = FirstVersion;
            else
            {
                var buffer = new List<int>(8);
                var rankNumber = 0;
                var hasDigit = false;
                foreach (var digit in version)
                {
                    if (digit >= '0' && digit <= '9')
                    {
                        // Leading zeros are rejected: "01" and "1.00" fail, while "0", "10" and
                        // "1.0" pass.
                        if (hasDigit && rankNumber == 0)
                            return false;
                        rankNumber = rankNumber * 10 + (digit - '0');
                        hasDigit = true;
                    }
                    else if (digit == '.')
                    {
                        // Empty ranks fail, so ".1", "1..2" and "1." are all rejected. Any
                        // character other than a digit or a dot fails as well.
                        if (!hasDigit)
                            return false;
                        buffer.Add(rankNumber);
                        rankNumber = 0;
                        hasDigit = false;
                    }
                    else
                        return false;
                }
                if (!hasDigit)
                    return false;
                buffer.Add(rankNumber);

                // 0.0 => "0" => null, не годится для номера версии.
                var allZeros = true;
                for (var i = 0; i < buffer.Count; i++)
                    allZeros = allZeros && buffer[i] == 0;
                // All-zero versions such as "0" or "0.0.0" are rejected even though they are
                // well-formed.
                if (allZeros)
                    return false;

                numbers = buffer.ToArray();
            }
            return true;
        }

        /// <summary>
        /// Разложения номера версии.
        /// </summary>
        /// <param name="totalRanks">Общее количество разрядов.</param>
        /// <remarks>При необходимости разряды дополняются 0.</remarks>
        public VersionNumbers Expand(int totalRanks)
        {
            if (totalRanks <= 0)
                throw new ArgumentOutOfRangeException(nameof(totalRanks), totalRanks, "Количество разрядов версии должно являться натуральным числом");
            // CopyRanks both pads and truncates. Expand(2) on 1.2.3 gives 1.2, and Expand(4) on
            // 1.2 gives 1.2.0.0.
            return new VersionNumbers(CopyRanks(totalRanks));
        }

        /// <summary>
        /// Разложения номера версии.
        /// </summary>
        /// <param name="rank">Разряд, для которого произойдет увеличение на 1.</param>
        /// <remarks>Индекс разряда начинается с 1, знак переполнения игнорируется.</remarks>
        public VersionNumbers Increment(int rank)
        {
            ValidateRank(rank, nameof(rank));

            // Lower ranks are kept, not reset. Increment(1) on 1.2.3 gives 2.2.3, and Increment(3)
            // on 1.2 gives 1.2.1.
            var ranks = CopyRanks(Math.Max(rank, Ranks.Count));
            ranks[rank - 1]++;
            return new VersionNumbers(ranks);
        }

        #region Сравнение

        public static bool operator <=(VersionNumbers a, VersionNumbers b)
        {
            return !(a > b);
        }
        public static bool operator >=(VersionNumbers a, VersionNumbers b)
        {
            return !(a < b);
        }
        public static bool operator <(VersionNumbers a, VersionNumbers b)
        {
            return a.CompareTo(b) < 0;
        }
        public static bool operator >(VersionNumbers a, VersionNumbers b)
        {
            return a.CompareTo(b) > 0;
        }
        public static bool operator !=(VersionNumbers a, VersionNumbers b)
        {
            return !(a == b);
        }
        public static bool operator ==(VersionNumbers a, VersionNumbers b)
        {
            if (((object)a) == null)
            {
                if (((object)b) == null)
                    return true;
                else
                    return false;
            }
            else
                return a.Equals(b);
        }

        #endregion

        #region IComparable

        int IComparable.CompareTo(object obj)
        {
            // A non-VersionNumbers argument becomes null and compares as smaller.
            return CompareTo(obj as VersionNumbers);
		}

        #endregion

        #region IComparable<Version>, IEquatable<Version>

        public int CompareTo(VersionNumbers other)
        {
            // Null sorts below every instance, including the empty version.
            if (other == null)
                return 1;

            // Missing ranks count as 0, so 1.2 equals 1.2.0 and 1.10 is greater than 1.9.
            var total = Math.Max(_numbers.Length, other._numbers.Length);
            for (var i = 0; i < total; i++)
            {
                var a = i < _numbers.Length ? _numbers[i] : 0;
                var b = i < other._numbers.Length ? other._numbers[i] : 0;
                if (a < b)
                    return -1;
                if (a > b)
                    return 1;
            }
            return 0;
        }

        public bool Equals(VersionNumbers other)
        {
            // Equality uses the comparison, so versions that differ only by trailing zeros are
            // equal, and null is never equal.
            return 0 == CompareTo(other);
        }

        public override bool Equals(object obj)
        {
            return 0 == CompareTo(obj as VersionNumbers);
        }
        #endregion

        public override int GetHashCode()
        {
            if (_numbers.Length == 0)
                return 0;

            var index = _numbers.Length - 1;
            var hashCode = _numbers[index--];
            for (; index >= 0; --index)
                hashCode = ((hashCode << 5) + hashCode) ^ _numbers[index];
            return hashCode;
        }

        public override string ToString()
        {
            // The ranks are written as stored, so Expand(3) on 1.2 prints "1.2.0".
            return string.Join(".", _numbers);
        }

        #region Utility

        private static void ValidateRank(int value, string parameterName)
        {
            if (value < 1)
                throw new ArgumentOutOfRangeException(parameterName, value, "Отсчет разрядов начинается с 1");
        }

        private int[] CopyRanks(int count)
        {
            return Ranks.Concat(Enumerable.Repeat(0, count)).Take(count).ToArray();
        }
        #endregion
    }
}
