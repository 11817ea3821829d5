using System;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.SSO.JsonValidation;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Posts
{
    /// <summary> Checks a DTO property by the rules of PostName.Create. </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class PostNameAttribute : ValueObjectAttribute
    {
        protected override Result Check(string value) => PostName.Create(value);
    }
}
