/*
 * Calls the digital signature contracts in-process as user 1 through the workflow fixture. Each
 * test seeds a version with a mass value by SQL. It then signs the version, either simply or with
 * CMS signatures built by TestSigner. Finally it changes the stored data or removes signers and
 * checks that listings and validity follow. Expected failures are read as the numeric ErrorCode of
 * a PdmException and compared as numbers only.
 */
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.DigitalSignature;

/// <summary> The rules of simple and strong signatures of versions, and the sign roles, through the program's contracts. </summary>
public sealed class DigitalSignatureRulesTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   /// <summary>
   /// Assert.Throws needs exactly PdmException. Any other exception type, or none at all, fails the
   /// test.
   /// </summary>
   private static int Code(Action call) => Assert.Throws<PdmException>(call).ErrorCode;

   /// <summary>
   /// The conflict clauses let every test reseed the user and attribute in the shared database. The
   /// version insert has no such clause, so each test must pass its own id.
   /// </summary>
   private void Version(int id, string mass) => fixture.Database.Execute(
      "insert into md_types.users (id, name, fullname) values (1, 'ivanov', 'Иванов И. И.') on conflict do nothing;" +
      "insert into md_types.attributes (id, name) values (900, 'Масса') on conflict do nothing;" +
      $"insert into dt_objects.versions (id, type_name, product, version) values ({id}, 'Деталь', 'Вал{id}', '1');" +
      $"insert into dt_objects.attr_values (id_version, id_attr, value) values ({id}, 900, '{mass}')");

   [Fact]
   public void A_simple_signature_holds_one_signer_a_role_checks_the_content_and_goes_with_its_last_signer()
   {
      Version(11, "5");
      fixture.Call(1, sp =>
      {
         var signs = sp.GetRequiredService<IDigitalSignatureContract>();
         signs.SignObjectSimple(11, "Разработал", false);
         // Signing the same role again, differing only in letter case, is refused. With the last
         // argument true, the next call re-signs that role without an error.
         Assert.Equal(1403, Code(() => signs.SignObjectSimple(11, "разработал", false)));
         signs.SignObjectSimple(11, "Разработал", true);
         signs.SignObjectSimple(11, "Проверил", false);
         // The re-signed role still appears once, so the listing holds each role once, in signing
         // order.
         Assert.Equal(new[] { ("ivanov", "Разработал", SignTypes.Simple), ("ivanov", "Проверил", SignTypes.Simple) },
            signs.GetObjectSigners(11).ReadToEnumerable<SignerUserDto>().Select(s => (s.Login, s.SignRoleName, s.SignType)));
         Assert.Equal(1, signs.CheckObjectSignSimple(11));

         // Changing the mass changes the signed content. After it, the simple check answers 0
         // instead of 1, and the full check reports the second role invalid.
         fixture.Database.Execute("update dt_objects.attr_values set value = '6' where id_version = 11");
         Assert.Equal(0, signs.CheckObjectSignSimple(11));
         Assert.False(Assert.Single(signs.CheckObjectSign(11, 0, 0, 0, 0).ReadToEnumerable<SignInfoDto>(), s => s.SignRoleName == "Проверил").IsValid);

         // The object keeps its sign info after one signer is removed and loses it only when the
         // last one goes.
         signs.DelObjectSigner(11, "ivanov", "Разработал");
         Assert.Single(signs.GetInfoAboutSignForObjects([11]).ReadToEnumerable<ObjectSignInfoDto>());
         signs.DelObjectSigner(11, "ivanov", "Проверил");
         Assert.Empty(signs.GetInfoAboutSignForObjects([11]).ReadToEnumerable<ObjectSignInfoDto>());
         return 0;
      });
   }

   [Fact]
   public void A_strong_signature_covers_the_content_and_the_role_is_not_overwritten_by_a_simple_one_and_loses_a_signer_from_its_cms()
   {
      Version(12, "5");
      fixture.Call(1, sp =>
      {
         var signs = sp.GetRequiredService<IDigitalSignatureContract>();
         // The content to sign joins type, product, version and attribute lines with line feeds,
         // as the next assertion spells out. Every signature below is made over exactly these
         // bytes.
         var content = Assert.Single(signs.GetObject(null, null, null, 12, 1).ReadToEnumerable<GetObjectOutputDto>()).SignContent;
         Assert.Equal("Деталь\nВал12\n1\nМасса=5", Encoding.UTF8.GetString(content));

         // The first call signs other bytes and the second signs under a role different from the
         // one asked, so each fails with its own code. Only the third, whose content and role both
         // match, is stored.
         Assert.Equal(1404, Code(() => signs.SignObjectStrong(12, TestSigner.Sign([1, 2], "ivanov", "Утвердил"), "Утвердил", false)));
         Assert.Equal(1409, Code(() => signs.SignObjectStrong(12, TestSigner.Sign(content, "ivanov", "Утвердил"), "Проверил", false)));
         // The CMS names a user other than the session's, and the checks report that name, so the
         // signer is taken from the signature.
         signs.SignObjectStrong(12, TestSigner.Sign(content, "petrov", "Утвердил"), "Утвердил", false);
         // Once a strong signature exists, a simple signature on the object is refused.
         Assert.Equal(1411, Code(() => signs.SignObjectSimple(12, "Проверил", false)));

         var crypto = sp.GetRequiredService<ICryptoSignContract>();
         // A wrong PFX password returns false with a message instead of throwing. With the right
         // password the contract signs, and the session's user is reported as the signer.
         Assert.False(crypto.SignObjectStrong(12, TestSigner.Pfx("pw"), "other", "Проверил", out var message));
         Assert.NotEmpty(message);
         Assert.True(crypto.SignObjectStrong(12, TestSigner.Pfx("pw"), "pw", "Проверил", out _));
         Assert.Equal(new[] { ("petrov", "Утвердил", true), ("ivanov", "Проверил", true) },
            signs.CheckObjectSign(12, 0, 0, 0, 0).ReadToEnumerable<SignInfoDto>().Select(s => (s.UserLogin, s.SignRoleName, s.IsValid)));

         // After one signer is removed, the remaining signature still verifies and is the only one
         // listed.
         signs.DelObjectSigner(12, "petrov", "Утвердил");
         Assert.Equal(("ivanov", "Проверил", true), Assert.Single(signs.CheckObjectSign(12, 0, 0, 0, 0).ReadToEnumerable<SignInfoDto>()
            .Select(s => (s.UserLogin, s.SignRoleName, s.IsValid))));
         Assert.Equal("ivanov", Assert.Single(signs.GetObjectSigners(12).ReadToEnumerable<SignerUserDto>()).Login);
         return 0;
      });
   }

   [Fact]
   public void A_file_is_signed_by_its_name_and_loaded_signatures_keep_their_body_signers_and_format()
   {
      Version(13, "5");
      fixture.Database.Execute("insert into dt_objects.files (id, id_version, name, path, content) values (613, 13, 'a.txt', '', '\\x0102')");
      fixture.Call(1, sp =>
      {
         var signs = sp.GetRequiredService<IDigitalSignatureContract>();
         // A ready body is loaded with signer rows of login, full name, role and date. Those
         // fields, the body and the sign version 1 all read back unchanged.
         signs.LoadSimpleFileSign(613, 1, [9, 9], [new object[] { "petrov", "Петров П. П.", "Проверил", new DateTime(2025, 1, 2) }]);
         var loaded = Assert.Single(signs.GetFileSigners(613).ReadToEnumerable<SignerUserDto>());
         Assert.Equal(("petrov", "Петров П. П.", "Проверил", new DateTime(2025, 1, 2)), (loaded.Login, loaded.FullName, loaded.SignRoleName, loaded.SignedDate));
         Assert.Equal(new byte[] { 9, 9 }, Assert.Single(signs.GetFileSigns(613).ReadToEnumerable<FileSignDto>()).Body);
         Assert.Equal(1, Assert.Single(signs.GetFileSigns(613).ReadToEnumerable<GetFileSignsOutputDto>()).SignVersion);
         // The file counts as unsigned for the simple check until it is signed by version id, name
         // and path.
         Assert.Equal(0, signs.CheckFileSignSimple(13, "a.txt", ""));
         signs.SignFileSimple(13, "a.txt", "", "Разработал", false);
         Assert.Equal(1, signs.CheckFileSignSimple(13, "a.txt", ""));
         // A name with no file in the version fails with its own code.
         Assert.Equal(80, Code(() => signs.SignFileSimple(13, "b.txt", "", "Разработал", false)));

         var content = Assert.Single(signs.GetObject("Деталь", "Вал13", "1", 0, 0).ReadToEnumerable<GetObjectOutputDto>()).SignContent;
         // The strong signature is loaded as Base64 text in ASCII bytes. It then reads back as a
         // strong first-version signature that verifies.
         signs.LoadStrongObjectSign(13, 0, Encoding.ASCII.GetBytes(Convert.ToBase64String(TestSigner.Sign(content, "ivanov", "Утвердил"))), true);
         var info = Assert.Single(signs.GetInfoAboutSignForObjects([13]).ReadToEnumerable<ObjectSignInfoDto>());
         Assert.Equal((SignTypes.Strong, SignContentVersions.FirstVersion), (info.SignType, info.SignVersion));
         Assert.True(Assert.Single(signs.CheckObjectSign(13, 0, 0, 0, 0).ReadToEnumerable<SignInfoDto>()).IsValid);
         return 0;
      });
   }

   [Fact]
   public void The_sign_roles_of_a_user_are_those_of_his_posts()
   {
      // User 1 holds position 70, which grants only role 80; user 2 holds no position. Role 80 is
      // single and role 81 is not.
      fixture.Database.Execute(
         "insert into md_types.users (id, name, fullname) values (1, 'ivanov', 'Иванов И. И.'), (2, 'petrov', null) on conflict do nothing;" +
         "insert into md_types.org_units (id, type, name) values (70, 1, 'Конструктор');" +
         "insert into md_types.position_users (id_position, id_user) values (70, 1);" +
         "insert into md_types.sign_roles (id, name, is_single) values (80, 'Разработал', 1), (81, 'Утвердил', 0);" +
         "insert into md_types.position_sign_roles (id_position, id_sign_role) values (70, 80)");
      fixture.Call(1, sp =>
      {
         var signs = sp.GetRequiredService<IDigitalSignatureContract>();
         Assert.Equal(new[] { "Разработал", "Утвердил" }, signs.GetSignRoles().ReadToEnumerable<SignRoleDto>().Select(r => r.Name));
         var own = Assert.Single(signs.GetSignRolesByUser().ReadToEnumerable<SignRoleDto>());
         Assert.Equal((80, true), (own.Id, own.IsSingle));
         // The login is matched regardless of case. A user without a position gets one row with a
         // null name rather than no rows.
         Assert.Equal("Разработал", Assert.Single(signs.GetAllowedSignRoles("IVANOV", "Деталь", "Проект").ReadToEnumerable<SignRoleFromUserDto>()).Name);
         Assert.Null(Assert.Single(signs.GetAllowedSignRoles("petrov", "Деталь", "Проект").ReadToEnumerable<SignRoleFromUserDto>()).Name);
         return 0;
      });
   }
}
