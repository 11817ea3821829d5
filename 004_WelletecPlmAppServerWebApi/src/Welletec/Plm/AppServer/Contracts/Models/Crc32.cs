/*
 * Serializable wrapper around a long checksum, nested in FileProperties. Implicit conversions both
 * ways let it be used wherever a long is expected. Equality and hashing follow Value alone. Its
 * IConvertible support answers only for long and string; every other target throws
 * NotSupportedException.
 */
using System;
using System.Runtime.Serialization;

#nullable enable
namespace Welletec.Plm.AppServer.Contracts.Models;

public partial class FileProperties
{
    [DataContract]
    public partial struct Crc32 : IEquatable<Crc32>, IConvertible
    {
        /// <summary>
        /// Held as a signed long, so any 64-bit value fits and no range check is made.
        /// </summary>
        [DataMember(Name = "value")]
        public long Value { get; set; }

        public Crc32(long value)
        {
            Value = value;
        }

        public static bool operator ==(Crc32 left, Crc32 right) => left.Equals(right);
        public static bool operator !=(Crc32 left, Crc32 right) => !(left == right);

        /// <summary>
        /// Both implicit conversions lose nothing, so a long passed in comes back out unchanged,
        /// and the two types can be compared after conversion.
        /// </summary>
        public static implicit operator long(Crc32 value) => value.Value;
        public static implicit operator Crc32(long value) => new Crc32(value);

        /// <summary>
        /// Uppercase hex with no padding or prefix: 255 gives "FF", and -1 gives "FFFFFFFFFFFFFFFF"
        /// because a negative long prints as its 64-bit two's complement.
        /// </summary>
        public override string ToString() => Value.ToString("X");

        public override bool Equals(object? obj) => obj is Crc32 hash && Equals(hash);
        public bool Equals(Crc32 other) => Value == other.Value;
        public override int GetHashCode() => Value.GetHashCode();

        /// <summary>
        /// Reports Int64 to match the long that ToInt64 returns.
        /// </summary>
        public TypeCode GetTypeCode() => TypeCode.Int64;
        /// <summary>
        /// Only long and string targets are served; a request for int, or for any other type, falls
        /// through to NotSupportedException.
        /// </summary>
        public object ToType(Type conversionType, IFormatProvider? provider)
        {
            if (conversionType == typeof(long)) return ToInt64(provider);
            if (conversionType == typeof(string)) return ToString(provider);

            throw new NotSupportedException();
        }
        public long ToInt64(IFormatProvider? provider) => Value;
        /// <summary>
        /// Ignores the provider and always returns the hex form from ToString().
        /// </summary>
        public string ToString(IFormatProvider? provider) => ToString();

        /// <summary>
        /// All conversions below throw, including narrowing ones such as ToInt32 that could lose
        /// bits.
        /// </summary>
        public bool ToBoolean(IFormatProvider? provider) => throw new NotSupportedException();
        public byte ToByte(IFormatProvider? provider) => throw new NotSupportedException();
        public sbyte ToSByte(IFormatProvider? provider) => throw new NotSupportedException();
        public char ToChar(IFormatProvider? provider) => throw new NotSupportedException();
        public float ToSingle(IFormatProvider? provider) => throw new NotSupportedException();
        public double ToDouble(IFormatProvider? provider) => throw new NotSupportedException();
        public decimal ToDecimal(IFormatProvider? provider) => throw new NotSupportedException();
        public short ToInt16(IFormatProvider? provider) => throw new NotSupportedException();
        public int ToInt32(IFormatProvider? provider) => throw new NotSupportedException();
        public ushort ToUInt16(IFormatProvider? provider) => throw new NotSupportedException();
        public uint ToUInt32(IFormatProvider? provider) => throw new NotSupportedException();
        public ulong ToUInt64(IFormatProvider? provider) => throw new NotSupportedException();
        public DateTime ToDateTime(IFormatProvider? provider) => throw new NotSupportedException();
    }
}
