using CSharpFunctionalExtensions;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
   /// <summary>
   /// ФИО пользователя: stored trimmed; a user without a full name (null in the database) has an empty one.
   /// </summary>
   public sealed class UserFullName : ValueObject
   {
      public string Value { get; }

      private UserFullName(string value)
      {
         Value = value;
      }

      public static Result<UserFullName> Create(string value) => Result.Success(new UserFullName(value?.Trim() ?? string.Empty));

      protected override IEnumerable<System.IComparable> GetEqualityComponents()
      {
         yield return Value;
      }

      public override string ToString() => Value;

      public static implicit operator string(UserFullName value) => value.Value;

      public static explicit operator UserFullName(string value) => Create(value).Value;
   }
}
