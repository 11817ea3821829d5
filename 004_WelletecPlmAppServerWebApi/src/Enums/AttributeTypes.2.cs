/*
 * Lists attribute value kinds with fixed numbers; no member uses 4, so a cast of 4 gives an
 * unnamed value.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums;

    public enum AttributeTypes
    {
        String = 0,
        Integer = 1,
        RealNumber = 2,
        Date = 3,
        Text = 5,
        Image = 6,
        LinkToObjectVersion = 7,
        Binary = 8,
        Logical = 9
    }
