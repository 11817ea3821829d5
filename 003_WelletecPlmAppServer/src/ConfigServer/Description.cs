/*
 * Provides an extension method that returns the text of an enum value's DescriptionAttribute and
 * falls back to the value's name.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Welletec.Plm.AppServer.ConfigServer
{
    public static class Description
    {
        public static string GetDescription<T>(this T enumerationValue)
            where T : struct
        {
            Type type = enumerationValue.GetType();
            // The struct constraint still accepts any value type, so a value that is not an enum
            // is rejected here, at run time.
            if (!type.IsEnum)
            {
                throw new ArgumentException("EnumerationValue must be of Enum type", "enumerationValue");
            }

            // For a combined flags value or an undefined number, ToString gives no single member
            // name, so no member is found and the plain name is returned.
            MemberInfo[] memberInfo = type.GetMember(enumerationValue.ToString());
            if (memberInfo != null && memberInfo.Length > 0)
            {
                var attrs = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0)
                {
                    return ((DescriptionAttribute)attrs[0]).Description;
                }
            }

            return enumerationValue.ToString();
        }
    }
}
