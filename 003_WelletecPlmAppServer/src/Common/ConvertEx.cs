using System;
using System.Text;
using System.IO.Compression;
using Welletec.Plm.Common;

namespace Welletec.Plm.AppServer.Common
{
    public static class ConvertEx
    {
        /// <summary>
        /// Прообразует объект в целое число.
        /// </summary>
        /// <param name="o">Объект или null.</param>
        public static int? ToInt (object o)
        {
            // Unlike CheckIntParameter, a failed conversion propagates the framework exception
            // unchanged.
            return (o != null) ? (int?)Convert.ToInt32(o) : null;
        }

        /// <summary>
        /// Преобразует строку в строку формата base64
        /// </summary>
        /// <param name="s">Строка для преобразования</param>
        public static string Base64Encode(string s)
        {
            // The same CurrentEncoding must be used by Base64Decode, or a round trip changes the
            // text.
            return Convert.ToBase64String(CurrentEncoding.GetBytes(s));
        }

        /// <summary>
        /// Преобразует строку из формата base64 в строку
        /// </summary>
        /// <param name="s">Строка для преобразования</param>
        public static string Base64Decode(string s)
        {
            return CurrentEncoding.GetString(Convert.FromBase64String(s));
        }

        /// <summary>
        /// Приводит входное значение к строковому типу
        /// </summary>
        /// <param name="paramValue">преобразуемое значение</param>
        /// <param name="paramName">имя входного параметра</param>
        public static string CheckStringParameter(object paramValue, string paramName)
        {
            string result = null;
            try
            {
                result = paramValue == null ? null : paramValue.ToString();
            }
            catch
            {
                Error.ThrowInvalidArgumentType<string>(paramName);
            }
            return result;
        }

        /// <summary>
        /// Приводит входное значение к типу <see cref="Int32"/>
        /// </summary>
        /// <param name="paramValue">преобразуемое значение</param>
        /// <param name="paramName">имя входного параметра</param>
        public static int CheckIntParameter(this object paramValue, string paramName)
        {
            // The MinValue start is only returned if ThrowInvalidArgumentType returns without
            // throwing.
            int result = int.MinValue;
            try
            {
                // Convert.ToInt32 returns 0 for null, so a missing value is accepted as 0. Doubles
                // are rounded to even, e.g. 2.5 gives 2; values out of range throw
                // OverflowException and end in the catch.
                result = Convert.ToInt32(paramValue);
            }
            catch
            {
                Error.ThrowInvalidArgumentType<Int32>(paramName);
            }
            return result;
        }

        /// <summary>
        /// Приводит входное значение к типу <see cref="Int32"></see>?
        /// </summary>
        /// <param name="paramValue">преобразуемое значение</param>
        /// <param name="paramName">имя входного параметра</param>
        public static int? CheckNullableIntParameter(this object paramValue, string paramName)
        {
            int? result = null;
            try
            {
                // Only null maps to null; an empty string fails conversion and is reported as a
                // type error.
                result = paramValue == null ? null : (int?) Convert.ToInt32(paramValue);
            }
            catch
            {
                Error.ThrowInvalidArgumentType<Int32?>(paramName);
            }
            return result;
        }

        /// <summary>
        /// Приводит входное значение к типу <see cref="Double"/>
        /// </summary>
        /// <param name="paramValue">преобразуемое значение</param>
        /// <param name="paramName">имя входного параметра</param>
        public static double CheckDoubleParameter(object paramValue, string paramName)
        {
            double result = double.MinValue;
            try
            {
                // Null converts to 0.0 without an error.
                result = Convert.ToDouble(paramValue);
            }
            catch
            {
                Error.ThrowInvalidArgumentType<double>(paramName);
            }
            return result;
        }

        /// <summary>
        /// Приводит входное значение к типу <see cref="Double"></see>?
        /// </summary>
        /// <param name="paramValue">преобразуемое значение</param>
        /// <param name="paramName">имя входного параметра</param>
        public static double? CheckNullableDoubleParameter(object paramValue, string paramName)
        {
            double? result = null;
            try
            {
                result = paramValue == null ? null : (double?)Convert.ToDouble(paramValue);
            }
            catch
            {
                Error.ThrowInvalidArgumentType<double?>(paramName);
            }
            return result;
        }

        /// <summary>
        /// Приводит входное значение к типу <see cref="DateTime"/>
        /// </summary>
        /// <param name="paramValue">преобразуемое значение</param>
        /// <param name="paramName">имя входного параметра</param>
        public static DateTime CheckDateParameter(object paramValue, string paramName)
        {
            DateTime result;
            double floatDate;

            try
            {
                // Null yields DateTime.MinValue rather than an error.
                if (paramValue == null)
                    return default(DateTime);

                if (paramValue is DateTime)
                {
                    result = (DateTime)paramValue;
                    return result;
                }

                // A numeric string is read as an OLE Automation date before any text parse, so
                // "45000" becomes a day count from 30 Dec 1899, not an error. Parsing uses the
                // current culture for both steps.
                if (Double.TryParse(paramValue.ToString(), out floatDate))
                {
                    return DateTime.FromOADate(floatDate);
                }

                return Convert.ToDateTime(paramValue);
            }
            catch
            {
                return Error.ThrowInvalidArgumentType<DateTime>(paramName);
            }
        }

        /// <summary>
        /// Приводит входное значение к типу <see cref="DateTime"></see>?
        /// </summary>
        /// <param name="paramValue">преобразуемое значение</param>
        /// <param name="paramName">имя входного параметра</param>
        public static DateTime? CheckNullableDateParameter(this object paramValue, string paramName)
        {
            DateTime result;
            double floatDate;

            try
            {
                if (paramValue == null)
                    return null;

                if (paramValue is DateTime)
                {
                    result = (DateTime)paramValue;
                    return result;
                }

                // Same order as CheckDateParameter: numbers are taken as OLE Automation dates
                // first.
                if (Double.TryParse(paramValue.ToString(), out floatDate))
                    result = DateTime.FromOADate(floatDate);
                else
                    result = Convert.ToDateTime(paramValue);
            }
            catch
            {
                return Error.ThrowInvalidArgumentType<DateTime>(paramName);
            }
            return result;
        }

        /// <summary>
        /// Преобразование даты в формат OLE Automation Date к дате по умолчанию.
        /// </summary>
        public static DateTime AODateToDefaultDate(DateTime paramValue)
        {
            // ToOADate gives 0 for 30 Dec 1899 midnight and also for DateTime.MinValue, so both
            // map to MinValue here.
            if (paramValue.ToOADate() != 0)
                return paramValue;
            else
                return default(DateTime);
        }

        public static byte[] ToBigEndian(int[] ids)
        {
            // Four bytes per id; an empty array gives an empty result.
            byte[] result = new byte[ids.Length * 4];            
            int i = 0;
            foreach (int id in ids)
            {
                // Most significant byte first. Example: 0x01020304 becomes 01 02 03 04; a negative
                // id keeps its two's-complement bytes.
                result[i++] = (byte)(id >> 24);
                result[i++] = (byte)(id >> 16);
                result[i++] = (byte)(id >> 8);
                result[i++] = (byte)id;
            }
            return result;
        }
        /// <summary>
        /// Округляет дату до чётной секунды для DosDateTime 
        /// </summary>
        /// <param name="dateTime">Дата для округления</param>
        public static DateTime RoundDateTimeToDosTime(DateTime dateTime)
        {
            // Rebuilding from parts drops milliseconds and sub-millisecond ticks. The Kind of the
            // input is not carried over; the result is Unspecified.
            DateTime result = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
            // Any fraction of a second rounds up, never down, so the result is never earlier than
            // the input.
            result = result.AddSeconds(dateTime.Millisecond > 0 ? 1 : 0);
            // A DOS timestamp stores seconds in 2-second steps, so an odd second is pushed up to
            // the next even one. Example: 10:15:07.300 becomes 10:15:08 after the millisecond
            // step, and 10:15:08 stays.
            result = result.AddSeconds(result.Second % 2);
            return result;
        }

        //--------------------------------------------------------------------
        //----------------------- Конвертация Guid ---------------------------
        //--------------------------------------------------------------------
        /// <summary>
        /// Приводит строковое значение к типу <see cref="Guid"/>
        /// </summary>
        /// <param name="paramValue">преобразуемое значение</param>
        /// <param name="paramName">имя входного параметра</param>
        public static Guid? CheckNullableGuidParameter(this string paramValue, string paramName)
        {
            Guid? result = default(Guid?);
            try
            {
                if (string.IsNullOrEmpty(paramValue))
                {
                    result = default(Guid?);
                    return result;
                }
                // An all-zero Guid is treated as no value and returns null instead of an error.
                if (new Guid(paramValue) == Guid.Empty)
                {
                    result = default(Guid?);
                    return result;
                }

                result = new Guid(paramValue);
                return result;
            }
            catch
            {
                // Malformed text, e.g. a wrong length or a non-hex character, makes the Guid
                // constructor throw and lands here.
                return Error.ThrowInvalidArgumentType<Guid>(paramName);
            }
        }

        public static Guid CheckGuidParameter(string paramValue, string paramName)
        {
            try
            {
                // Unlike the nullable variant, an empty Guid is refused here; null or empty text
                // throws inside the constructor and is reported as a type error.
                if (new Guid(paramValue) == Guid.Empty)
                    return Error.ThrowInvalidArgument(paramName);
                return new Guid(paramValue);
            }
            catch
            {
                return Error.ThrowInvalidArgumentType<Guid>(paramName);
            }
        }
    }
}
