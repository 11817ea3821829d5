using System;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.JsonValidation;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
    /// <summary> Checks a DTO property by the rules of UserLogin.Create. </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class UserLoginAttribute : ValueObjectAttribute
    {
        protected override Result Check(string value) => UserLogin.Create(value);
    }
}
