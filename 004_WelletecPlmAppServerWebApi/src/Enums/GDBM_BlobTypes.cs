/*
 * Blob type codes; Text, Image and binary match AttributeTypes codes 5, 6 and 8.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
	public enum GDBM_BlobTypes
	{
		SimpleData = 0,
		Text = 5,
		Image = 6,
		CustomBinaryData = 8
	}
}
