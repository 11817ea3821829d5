/*
 * Input for a simple file signature: a directory path and a sign role name.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;

public sealed class SignFileSimpleDto
{
	public string DirectoryPath { get; set; }
	public string SignRoleName { get; set; }
}
