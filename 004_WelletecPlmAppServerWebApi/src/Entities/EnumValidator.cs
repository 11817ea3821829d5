/*
 * Validates plain and [Flags] enum values and returns a Result: a failure for a value with no
 * matching member, and an InvalidOperationException when the type itself is not the right kind of
 * enum. CheckEnum relies on Enum.IsDefined. CheckFlags splits the value into single bits and
 * requires each set bit to be a declared single-bit member; zero is accepted only when the enum
 * declares a zero member.
 */
using CSharpFunctionalExtensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Welletec.Plm.AppServer.WebApi.Entities
{
    public static class EnumValidator
    {
        public static Result CheckEnum<T>(T enumValue)
        {
            if (!enumValue.GetType().IsEnum)
            {
                throw new InvalidOperationException("Тип "
                    + enumValue.GetType().Name + " не является перечислением");
            }

            if (!Enum.IsDefined(enumValue.GetType(), enumValue))
            {
                return Result.Failure($"{enumValue.GetType().Name} = {enumValue} не существует");
            }
            return Result.Success();
        }

        /// <summary>
        /// Example with members None=0, A=1, B=2, C=4: value 5 gives current {1, 4}, which is a
        /// subset of {0, 1, 2, 4}, so it succeeds. Value 8 gives {8}, which is not declared, so it
        /// fails.
        /// </summary>
        public static Result CheckFlags<T>(T flagsValue)
            where T : Enum
        {
            if (flagsValue.GetType().GetCustomAttribute<FlagsAttribute>() == null)
            {
                throw new InvalidOperationException("Тип "
                    + flagsValue.GetType().Name
                    + " не является перечислением, которое поддерживает побитовую комбинацию значений своих членов");
            }
            var allFlagsElements = GetAllFlagsElements(flagsValue);
            var currentFlagsElements = GetCurrentFlagsElements(flagsValue);
            if (currentFlagsElements.Except(allFlagsElements).Any())
            {
                return Result.Failure($"{flagsValue.GetType().Name} = {flagsValue} не существует");
            }
            return Result.Success();
        }

        /// <summary>
        /// Collects the declared zero member, if any, and each declared member that is exactly one
        /// power of two from 2^0 to 2^30; members that combine several bits are not added. Values
        /// are cast to int, so the enum's underlying type must be int.
        /// </summary>
        static List<int> GetAllFlagsElements<T>(T flagsValue)
        {
            var flagsValues = Enum.GetValues(flagsValue.GetType()).Cast<int>().ToList();
            var allFlagsElements = new List<int>(); 
                if (flagsValues.Contains(0))
            {
                allFlagsElements.Add(0);
            }
            for (int i = 0; i < 31; i++)
            {
                int bit = (int)Math.Pow(2, i);
                if (flagsValues.Contains(bit))
                {
                    allFlagsElements.Add(bit);
                }
            }
            return allFlagsElements;
        }

        static List<int> GetCurrentFlagsElements<T>(T flagsValue)
        {
            // Zero has no set bits, so it is returned as the single element 0.
            if ((int)(object)flagsValue == 0)
            {
                return new List<int>() { 0 };
            }
            BitArray bits = new BitArray(BitConverter.GetBytes((int)(object)flagsValue));
            var currentFlagsElements = new List<int>();
            // Each set bit among bits 0 through 30 is added as its power of two, so value 6 yields
            // {2, 4}.
            for (int i = 0; i < 31; i++)
            {
                int bit = (int)Math.Pow(2, i);
                if (bits[i])
                {
                    currentFlagsElements.Add(bit);
                }
            }
            return currentFlagsElements;
        }
    }
}
