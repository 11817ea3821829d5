/*
 * Input renaming a state; Icon carries the icon bytes, and UpdateIcon and SaveHistory are separate
 * switches for the update.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class UpdateStateInputDto
{
    public string Name { get; set; }

    public string NewName { get; set; }

    public byte[] Icon { get; set; }

    public bool SaveHistory { get; set; }

    public bool UpdateIcon { get; set; }
}
