/*
 * Two parameter kinds; ChangeGroup implicitly takes 1, following ChangeVariant's explicit 0.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums;

public enum ObjectConfigurationPassToParameterTypes
{
	ChangeVariant = 0,
	ChangeGroup
}
