/*
 * Wraps an integer link entry id as a value type, with zero serving as the Null id.
 */
namespace Welletec.Plm.AppServer.Audit.Model.Effectivity.Entries
{
    internal readonly record struct LinkEntryId : Model.Common.IIdentifier<int>
    {
        public static LinkEntryId Null { get; } = new LinkEntryId(0);

        private readonly int _value;

        public int Value => _value;

        /// <summary>
        /// A default-constructed id equals Null and holds zero.
        /// </summary>
        public LinkEntryId() : this(Null.Value) { }

        private LinkEntryId(int value)
        {
            _value = value;
        }

        public static LinkEntryId Create(int value)
        {
            return new LinkEntryId(value);
        }

        public bool Equals(int other)
        {
            return Value == other;
        }

        public override string ToString()
        {
            // Null prints as an empty string rather than 0.
            return this == Null ? string.Empty : Value.ToString();
        }
    }
}
