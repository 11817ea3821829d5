using System;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.JsonValidation;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Roles
{
    /// <summary> Checks a DTO property by the rules of RoleName.Create. </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class RoleNameAttribute : ValueObjectAttribute
    {
        protected override Result Check(string value) => RoleName.Create(value);
    }
}
