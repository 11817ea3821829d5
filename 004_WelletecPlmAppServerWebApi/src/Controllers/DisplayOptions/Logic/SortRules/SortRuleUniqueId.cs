/*
 * Identifies a sort rule by profile name, type name, link type name and sort type index, and
 * compares by value over those four parts. The constructor throws InvalidOperationException when
 * EnumValidator rejects the index; the names are stored unchecked. IsGlobal holds only when all
 * three names are null, empty or whitespace, so ("", " ", null) is global.
 */
using Welletec.Plm.AppServer.WebApi.Entities;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class SortRuleUniqueId : ValueObject
{
    public string ProfileName { get; }
    public string TypeName { get; }
    public string LinkTypeName { get; }
    public SortTypeIndexes SortTypeIndex { get; }

    public bool IsGlobal => string.IsNullOrWhiteSpace(ProfileName) && string.IsNullOrWhiteSpace(TypeName) && string.IsNullOrWhiteSpace(LinkTypeName);

    public SortRuleUniqueId(string profileName, string typeName, string linkTypeName, SortTypeIndexes sortTypeIndex)
    {
        var checkEnumResult = EnumValidator.CheckEnum(sortTypeIndex);
        if (checkEnumResult.IsFailure)
        {
            throw new InvalidOperationException(checkEnumResult.Error);
        }

        ProfileName = profileName;
        TypeName = typeName;
        LinkTypeName = linkTypeName;
        SortTypeIndex = sortTypeIndex;
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return ProfileName;
        yield return TypeName;
        yield return LinkTypeName;
        yield return SortTypeIndex;
    }
}
