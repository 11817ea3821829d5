/*
 * Decodes one BER-encoded primitive OCTET STRING from the start of a byte array and returns its
 * contents. ReadOctetString checks the rule set, then ReadPrimitiveOctetString calls
 * ReadTagAndLength, which decodes the identifier with Asn1Tag.Decode and then the length with
 * ReadLength and DecodeLength over the bytes that follow the tag. The tag must equal universal
 * primitive tag 4, the length must be definite, and it must fit in the remaining bytes before the
 * contents are copied into a new array. Each failure is thrown as AsnContentException, and bytes
 * after the contents are ignored.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Formats.Asn1;
using System.Numerics;

namespace Welletec.Plm.AppServer.Common
{
	public class AsnDecoder
	{
		public enum TagClass
		{
			Universal = 0,
			Application = 64,
			ContextSpecific = 128,
			Private = 192
		}

		/// <summary>
		/// Keeps only the top three bits of the identifier octet (class and constructed flag) plus
		/// the tag number, and equality compares both, so a constructed and a primitive tag with
		/// the same number are not equal.
		/// </summary>
		public readonly struct Asn1Tag : IEquatable<Asn1Tag>
		{
			private const byte ClassMask = 192;

			private const byte ConstructedMask = 32;

			private const byte ControlMask = 224;

			private const byte TagNumberMask = 31;

			public static readonly Asn1Tag PrimitiveOctetString = new Asn1Tag( 0, 4 );

			private readonly byte _controlFlags;

			public TagClass TagClass => (TagClass)( _controlFlags & 0xC0 );

			public bool IsConstructed => ( _controlFlags & 0x20 ) != 0;

			public int TagValue { get; }

			public Asn1Tag( byte controlFlags, int tagValue )
			{
				// Masking with 0xE0 drops the low five tag-number bits, so the raw first
				// identifier byte can be passed in: 0x04 gives flags 0 and 0x24 gives 0x20.
				_controlFlags = (byte)( controlFlags & 0xE0 );
				TagValue = tagValue;
			}

			public Asn1Tag AsConstructed()
			{
				return new Asn1Tag( (byte)( _controlFlags | 0x20 ), TagValue );
			}

			public Asn1Tag AsPrimitive()
			{
				return new Asn1Tag( (byte)( _controlFlags & 0xFFFFFFDF ), TagValue );
			}

			public static bool TryDecode( byte[] source, out Asn1Tag tag, out int bytesConsumed )
			{
				tag = default;
				bytesConsumed = 0;

				if ( source == null || source.Length == 0 )
					return false;

				byte b = source[bytesConsumed++];
				// A value of 31 in the low five bits marks the long form, where the tag number
				// follows in base-128 digits whose high bit is set on every digit but the last.
				uint num = (uint)( b & 0x1F );

				// Read tag number (multi-byte), if necessary.
				if ( num == 31 )
				{
					// Worked example: bytes 0x1F 0x81 0x00 give num = 1 after the first digit,
					// then 1 << 7 = 128, and the loop stops because 0x00 has no high bit.
					num = 0;
					byte b2;

					do
					{
						if ( source.Length <= bytesConsumed )
						{
							bytesConsumed = 0;
							return false;
						}

						b2 = source[bytesConsumed];
						byte b3 = (byte)( b2 & 0x7F );
						bytesConsumed++;

						// 33554432 is 2^25, so one more 7-bit shift would push the value past 32
						// bits.
						if ( num >= 33554432 )
						{
							// This value can never be represented inside a 32-bit value,
							// because 7 bits after this wouldn't fit.
							bytesConsumed = 0;
							return false;
						}

						num <<= 7;
						num |= b3;

						// This also means there's a leading 0x80,
						// which is prohibited.
						if ( num == 0 )
						{
							bytesConsumed = 0;
							return false;
						}
					} while ( ( b2 & 0x80 ) == 0x80 );

					// Tag numbers should've been encoded as tag+<inline numbers> instead.
					if ( num <= 30 )
					{
						bytesConsumed = 0;
						return false;
					}

					// Tag is not CLS compliant, so verifier rejects this.
					if ( num > int.MaxValue )
					{
						bytesConsumed = 0;
						return false;
					}
				}

				tag = new Asn1Tag( b, (int)num );
				return true;
			}

			public static Asn1Tag Decode( byte[] source, out int bytesConsumed )
			{
				if ( TryDecode( source, out var tag, out bytesConsumed ) )
				{
					return tag;
				}

				throw new AsnContentException( "InvalidTag" );
			}

			/// <summary>
			/// Gets the number of bytes needed to encode this tag.
			/// </summary>
			/// <returns>The number of bytes needed to encode this tag.</returns>
			public int CalculateEncodedSize()
			{
				// One identifier byte plus one byte per 7 bits of the tag number, so 200 needs 3
				// bytes and 30 fits inline in 1.
				if ( TagValue >= 31 )
				{
					if ( TagValue <= 127 )
						return 2;
					if ( TagValue <= 16383 )
						return 3;
					if ( TagValue <= 2097151 )
						return 4;
					if ( TagValue <= 268435455 )
						return 5;
					return 6;
				}

				return 1;
			}

			public bool Equals( Asn1Tag other )
			{
				return _controlFlags == other._controlFlags && TagValue == other.TagValue;
			}

			public override bool Equals( object? obj )
			{
				if ( obj is Asn1Tag other )
				{
					return Equals( other );
				}

				return false;
			}

			public override int GetHashCode()
			{
				// Shifting the flags into the top byte keeps them from colliding with small tag
				// numbers in the hash.
				return ( _controlFlags << 24 ) ^ TagValue;
			}

			public static bool operator ==( Asn1Tag left, Asn1Tag right )
			{
				return left.Equals( right );
			}

			public static bool operator !=( Asn1Tag left, Asn1Tag right )
			{
				return !left.Equals( right );
			}

			/// <summary>
			/// Unlike Equals, this ignores the constructed bit.
			/// </summary>
			public bool HasSameClassAndValue( Asn1Tag other )
			{
				if ( TagValue == other.TagValue )
				{
					return TagClass == other.TagClass;
				}

				return false;
			}
		}

		public enum UniversalTagNumber
		{
			EndOfContents = 0,
			OctetString = 4,
			RelativeObjectIdentifierIRI = 36
		}

		public static byte[] ReadOctetString( byte[] source, AsnEncodingRules ruleSet )
		{
			// Only BER is accepted, so DER or CER input throws even when its bytes would decode.
			if ( ruleSet != AsnEncodingRules.BER )
			{
				throw new AsnContentException();
			}

			return ReadPrimitiveOctetString( source, Asn1Tag.PrimitiveOctetString );
		}

		private static byte[] ReadPrimitiveOctetString( byte[] source, Asn1Tag expectedTag )
		{
			var tag = ReadTagAndLength( source, out var contentsLength, out var bytesRead );
			// With PrimitiveOctetString as the expected tag, any other class, number or an
			// implicit context-specific tag is rejected.
			if ( tag != expectedTag )
			{
				throw new AsnContentException();
			}

			// Prevents Array.Copy from reading past the end when the declared length is larger
			// than the bytes actually present.
			if ( contentsLength > source.Length - bytesRead )
			{
				throw new AsnContentException( "Encoded length exceeds the number of bytes remaining in the input" );
			}

			var content = new byte[contentsLength];
			Array.Copy( source, bytesRead, content, 0, contentsLength );

			return content;
		}

		private static ArraySegment<byte> Slice( byte[] source, int index )
		{
			return new ArraySegment<byte>( source, index, source.Length - index );
		}

		private static Asn1Tag ReadTagAndLength( byte[] source, out int contentsLength, out int bytesRead )
		{
			var tag = Asn1Tag.Decode( source, out var bytesConsumed );
			var length = ReadLength( Slice( source, bytesConsumed ), out var bytesInLength );
			int num = bytesConsumed + bytesInLength;

			// This check runs after the length is decoded, so a malformed length is reported
			// before a constructed tag is.
			if ( tag.IsConstructed )
			{
				throw new AsnContentException( "Constructed octet string is not supported" );
			}

			// A null length is the indefinite form returned by DecodeLength for a 0x80 length
			// byte.
			if ( !length.HasValue )
			{
				throw new AsnContentException( "T-REC-X.690-201508 sec 8.1.3.2 says primitive encodings must use a definite form" );
			}

			bytesRead = num;
			contentsLength = length.Value;

			return tag;
		}

		private static int? ReadLength( ArraySegment<byte> source, out int bytesConsumed )
		{
			if ( DecodeLength( source, out var length, out bytesConsumed ) )
			{
				return length;
			}

			throw new AsnContentException();
		}

		/// <summary>
		/// Returns true with a null length for the indefinite form, a value 0–127 for the short
		/// form, or, in the long form, the big-endian value of the following bytes whose count is
		/// in the low seven bits.
		/// </summary>
		private static bool DecodeLength( ArraySegment<byte> source, out int? length, out int bytesRead )
		{
			length = null;
			bytesRead = 0;

			// There is no length (not even 0), so this is not a valid length.
			if ( source.Count == 0 )
			{
				return false;
			}

			byte b = source.Array[source.Offset];
			bytesRead++;

			// "Indefinite Length" form
			if ( b == 0x80 )
			{
				return true;
			}

			// 0 to 127
			if ( b < 128 )
			{
				length = (int)b;
				return true;
			}

			// Reserved value.
			if ( b == 255 )
			{
				bytesRead = 0;
				return false;
			}

			// Worked example: 0x82 0x01 0x00 means two length bytes, giving 0x0100 = 256.
			byte b2 = (byte)( b & 0xFFFFFF7F );

			// The +1 counts the initial length byte itself, which is part of source.
			if ( b2 + 1 > source.Count )
			{
				bytesRead = 0;
				return false;
			}

			// Because der is a false constant, none of the DER-only checks below take effect.
			const bool der = false;

			if ( der && b2 > 4 )
			{
				bytesRead = 0;
				return false;
			}

			uint num = 0u;
			for ( int i = 0; i < b2; i++ )
			{
				byte b3 = source.Array[source.Offset + bytesRead];
				bytesRead++;

				if ( num == 0 )
				{
					// leading zeros invalid with DER
					if ( der && b3 == 0 )
					{
						bytesRead = 0;
						return false;
					}

					// too large a value requested for what a signed int can represent
					if ( !der && b3 != 0 && b2 - i > 4 )
					{
						bytesRead = 0;
						return false;
					}
				}

				num <<= 8;
				num |= b3;
			}

			// Four bytes can reach 0xFFFFFFFF, so values above int.MaxValue, such as 0x84 0x80
			// 0x00 0x00 0x00, are rejected before the cast to int.
			if ( num > 2147483647U )
			{
				bytesRead = 0;
				return false;
			}

			// Unnecessarily long encoding is forbidden under DER.
			if ( der && num < 128 )
			{
				bytesRead = 0;
				return false;
			}

			length = (int)num;
			return true;
		}
	}
}
