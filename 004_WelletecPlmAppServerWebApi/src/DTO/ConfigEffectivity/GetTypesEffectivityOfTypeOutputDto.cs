/*
 * Row linking a type to an effectivity type by id and name; the columns _ON_CREATE_DO_COPY and
 * _ON_CREATE_COPY_DO_COPY fill CopyOnCreateVersion and CopyOnCreateCopy, all as integers.
 */
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class GetTypesEffectivityOfTypeOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    
    [Column("_ID_EFF_TYPE")]
    public int IdEffType { get; set; }
    
    [Column("_EFF_TYPE_NAME")]
    public string EffTypeName { get; set; }
    
    [Column("_INHERITED")]
    public int Inherited { get; set; }
    
    [Column("_ON_CREATE_DO_COPY")]
    public int CopyOnCreateVersion { get; set; }
    
    [Column("_ON_CREATE_COPY_DO_COPY")]
    public int CopyOnCreateCopy { get; set; }
}
