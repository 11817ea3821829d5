/*
 * Describes the JSON shape of the migration package as plain settable properties with no logic,
 * which System.Text.Json fills and writes. The nested classes give one shape per kind of entry.
 * Attribute is the shared name-value pair that users, roles, units and posts each carry in their
 * Attributes list.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.SSO.DTO.ForcedSync;

namespace Welletec.Plm.AppServer.SSO.Migration
{
   /// <summary>
   /// The package that moves a database's org structure to the SSO service: the user attributes it declares, the
   /// users, roles, units and posts. Each entry carries its SSO guid where it has one and its database id as
   /// ExternalId; references between entries are made by ExternalId (the data of a forced sync, in reverse, and
   /// named as it is).
   /// </summary>
   public sealed class SSOMigrationModel
   {
      /// <summary>
      /// Serialized as "attributes"; the other top-level lists follow the serializer's naming
      /// policy.
      /// </summary>
      [JsonPropertyName("attributes")]
      public List<AttributeInfo> AttributesInfo { get; set; }
      public List<User> Users { get; set; }
      public List<Role> Roles { get; set; }
      public List<Unit> Units { get; set; }
      public List<Post> Posts { get; set; }

      /// <summary>
      /// Declares an attribute once for the whole package; the entries carry values for it by Name.
      /// </summary>
      public sealed class AttributeInfo
      {
         public string Name { get; set; }
         public string Description { get; set; }
         public int Applicability { get; set; }
      }

      public sealed class Attribute
      {
         public string Name { get; set; }
         public string Value { get; set; }
      }

      public sealed class User
      {
         /// <summary>
         /// Unlike the Id of roles, units and posts, a user's Id is not nullable, so a user without
         /// an SSO guid carries Guid.Empty.
         /// </summary>
         public Guid Id { get; set; }
         public string ExternalId { get; set; }
         public string Login { get; set; }
         public string Password { get; set; }
         public PasswordDataDto PasswordData { get; set; }
         public string FirstName { get; set; }
         public string MiddleName { get; set; }
         public string LastName { get; set; }
         public string Description { get; set; }
         public string Email { get; set; }
         public bool IsExternal { get; set; }
         public string Phone { get; set; }
         public string Photo { get; set; }
         public int Status { get; set; }
         /// <summary>
         /// Serialized as "roles" and "posts": strings that refer to the role and post entries of
         /// this package.
         /// </summary>
         [JsonPropertyName("roles")]
         public List<string> RolesIds { get; set; }
         [JsonPropertyName("posts")]
         public List<string> PostsIds { get; set; }
         public List<Attribute> Attributes { get; set; }
      }

      public sealed class Role
      {
         /// <summary>
         /// Null when the role has no SSO guid yet.
         /// </summary>
         public Guid? Id { get; set; }
         public string ExternalId { get; set; }
         public string Name { get; set; }
         public string Description { get; set; }
         public List<Attribute> Attributes { get; set; }
      }

      public sealed class Unit
      {
         public Guid? Id { get; set; }
         public string ExternalId { get; set; }
         /// <summary>
         /// ParentId is a plain Guid, so a unit whose parent has no SSO guid gets Guid.Empty, and
         /// ExternalParentId names the parent entry in this package.
         /// </summary>
         public Guid ParentId { get; set; }
         public string ExternalParentId { get; set; }
         public string Name { get; set; }
         public string Description { get; set; }
         public string Code { get; set; }
         public string Phone { get; set; }
         public string WebPage { get; set; }
         public List<Attribute> Attributes { get; set; }
      }

      public sealed class Post
      {
         public Guid? Id { get; set; }
         public string ExternalId { get; set; }
         /// <summary>
         /// OrgUnitId likewise falls back to Guid.Empty, and ExternalOrgUnitId names the unit
         /// entry.
         /// </summary>
         public Guid OrgUnitId { get; set; }
         public string ExternalOrgUnitId { get; set; }
         public string Name { get; set; }
         public string Description { get; set; }
         public string Code { get; set; }
         public bool IsManagerial { get; set; }
         public bool CanHaveDeputies { get; set; }
         [JsonPropertyName("roles")]
         public List<string> RolesIds { get; set; }
         /// <summary>
         /// Serialized as "deputies": strings that refer to other post entries of this package.
         /// </summary>
         [JsonPropertyName("deputies")]
         public List<string> DeputiesPostsIds { get; set; }
         public List<Attribute> Attributes { get; set; }
      }
   }
}
