/*
 * Org-structure entity kinds with implicit values: User is 0, Post is 1, Unit is 2 and HeadUnit is
 * 3.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums;

public enum OrgStructureEntityTypes
{
    User,
    Post,
    Unit,
	HeadUnit
}
