/*
 * Lets an encoder swap characters its target encoding cannot represent for configured replacement
 * strings, and passes the rest to a second fallback. Each call to CreateFallbackBuffer returns a
 * DelegatingBuffer holding one table-based buffer and one buffer from the default fallback. For
 * each unencodable character it tries the table first, then the default. It remembers which one
 * accepted, so later GetNextChar, MovePrevious and Remaining calls read from that buffer.
 * MaxCharCount is the larger of the longest table value and the default's MaxCharCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Welletec.Plm.AppServer.Common.Text
{
    /// <summary>
    /// Класс замены символов Unicode на ASCII при выводе сообщений в консоль, если шрифт консоли не поддерживает эти символы.
    /// </summary>
    internal sealed class CustomCharacterReplacementFallback : EncoderFallback
    {
        private sealed class CustomBuffer : EncoderFallbackBuffer
        {
            private readonly CustomCharacterReplacementFallback Owner;

            /// <summary>
            /// Holds the pending replacement; after Reset it wraps an empty string, so Remaining is
            /// 0.
            /// </summary>
            private Replacement Current;

            public override int Remaining => Current.Remaining;

            public CustomBuffer(CustomCharacterReplacementFallback owner)
            {
                this.Owner = owner;

                this.Reset();
            }

            /// <summary>
            /// A lone surrogate cannot form a Rune, so TryCreate fails and the character is
            /// declined, leaving it to the default fallback.
            /// </summary>
            public override bool Fallback(char charUnknown, int index) =>
                Rune.TryCreate(charUnknown, out Rune rune) && Fallback(rune, index);

            public override bool Fallback(char charUnknownHigh, char charUnknownLow, int index) =>
                Fallback(new Rune(charUnknownHigh, charUnknownLow), index);

            public override char GetNextChar() => Current.GetNextChar();

            public override bool MovePrevious() => Current.MovePrevious();

            public override void Reset() => Current = new Replacement();

            private bool Fallback(Rune character, int index)
            {
                // A new character is refused while part of the previous replacement is still
                // unread.
                if (Remaining > 0)
                {
                    return false;
                }

                // Example: if the table maps '→' to "->", Current becomes "->" with Remaining 2,
                // and GetNextChar then returns '-', '>', and after that '\0'.
                if (Owner.Replacements.TryGetValue(character, out string text))
                {
                    Current = new Replacement(text);
                    return true;
                }
                else
                {
                    return false;
                }
            }

            private struct Replacement
            {
                public const char EndOfSequence = '\0';

                private readonly string _text;

                private int _position;

                public readonly int Remaining => _text.Length - _position;

                public Replacement() : this(string.Empty)
                {

                }

                public Replacement(string text)
                {
                    _position = 0;
                    _text = text;
                }

                public char GetNextChar()
                {
                    if (Remaining == 0)
                    {
                        // The '\0' tells the caller that no replacement characters are left.
                        return EndOfSequence;
                    }
                    else
                    {
                        return _text[_position++];
                    }
                }

                public bool MovePrevious()
                {
                    // At the start of the replacement there is nothing to step back to, so false
                    // is returned.
                    if (_position == 0)
                    {
                        return false;
                    }
                    else
                    {
                        _position--;
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Example: table values "-&gt;" and "..." give 3, and a default whose MaxCharCount is 1
        /// leaves the result at 3.
        /// </summary>
        public override int MaxCharCount => Math.Max(_largestReplacementLength, DefaultFallback.MaxCharCount);

        private readonly int _largestReplacementLength;

        private readonly IReadOnlyDictionary<Rune, string> Replacements;

        private readonly EncoderFallback DefaultFallback;

        public CustomCharacterReplacementFallback(IReadOnlyDictionary<Rune, string> replacements, EncoderFallback defaultFallback)
        {
            // The table is copied, so later changes to the caller's dictionary do not affect
            // lookups.
            Replacements = new Dictionary<Rune, string>(replacements);
            DefaultFallback = defaultFallback;

            // DefaultIfEmpty(0) keeps Max from throwing when the table is empty.
            _largestReplacementLength = Replacements.Values.Select(x => x.Length).DefaultIfEmpty(0).Max();
        }

        public override EncoderFallbackBuffer CreateFallbackBuffer()
        {
            // Each call builds a new buffer, so encoders do not share replacement state.
            return new DelegatingBuffer(this);
        }

        private sealed class DelegatingBuffer : EncoderFallbackBuffer
        {
            private readonly EncoderFallbackBuffer _custom;
            private readonly EncoderFallbackBuffer _default;

            private EncoderFallbackBuffer Active;

            public override int Remaining => Active.Remaining;

            public DelegatingBuffer(CustomCharacterReplacementFallback owner)
            {
                _custom = new CustomBuffer(owner);
                _default = owner.DefaultFallback.CreateFallbackBuffer();

                // Reset makes the custom buffer active, so Remaining never reads a null Active.
                Reset();
            }

            public override bool Fallback(char charUnknown, int index)
            {
                // The same drain-first rule applies here, checked on whichever buffer answered
                // last.
                if (Remaining > 0)
                {
                    return false;
                }

                // The table is tried before the default. If both decline, false is returned and
                // Active keeps its previous buffer.
                if (_custom.Fallback(charUnknown, index))
                {
                    Active = _custom;
                    return true;
                }
                else if (_default.Fallback(charUnknown, index))
                {
                    Active = _default;
                    return true;
                }
                else
                {
                    return false;
                }

            }

            public override bool Fallback(char charUnknownHigh, char charUnknownLow, int index)
            {
                if (Remaining > 0)
                {
                    return false;
                }

                if (_custom.Fallback(charUnknownHigh, charUnknownLow, index))
                {
                    Active = _custom;
                    return true;
                }
                else if (_default.Fallback(charUnknownHigh, charUnknownLow, index))
                {
                    Active = _default;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            public override char GetNextChar() => Active.GetNextChar();

            public override bool MovePrevious() => Active.MovePrevious();

            /// <summary>
            /// Both inner buffers are cleared, and Active points back to the custom buffer so
            /// Remaining reports 0.
            /// </summary>
            public override void Reset()
            {
                _custom.Reset();
                _default.Reset();
                Active = _custom;
            }
        }
    }
}
