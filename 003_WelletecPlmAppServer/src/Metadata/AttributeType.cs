/*
 * Numeric codes for attribute value kinds; no member has the value 4.
 */
namespace Welletec.Plm.AppServer.Metadata
{
    /// <summary>
    /// Типы атрибутов
    /// </summary>
    public enum AttributeType
    {
        String = 0,

        Integer = 1,

        Double = 2,

        DateTime = 3,

        Text = 5,

        Image = 6,

        VersionId = 7,

        Binary = 8,

        Boolean = 9
    }
}
