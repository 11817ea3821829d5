using System;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.JsonValidation;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Units
{
    /// <summary> Checks a DTO property by the rules of UnitName.Create. </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class UnitNameAttribute : ValueObjectAttribute
    {
        protected override Result Check(string value) => UnitName.Create(value);
    }
}
