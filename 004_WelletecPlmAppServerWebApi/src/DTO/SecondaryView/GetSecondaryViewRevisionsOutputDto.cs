/*
 * Holds one revision row with each property bound to a result column through a Column attribute;
 * ParentId, UserId and DateOfCreate are non-nullable value types.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.SecondaryView;

public class GetSecondaryViewRevisionsOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    
    [Column("_PARENT_ID")]
    public int ParentId { get; set; }
    
    [Column("_NUMBER")]
    public string Number { get; set; }
    
    [Column("_USER_ID")]
    public int UserId { get; set; }
    
    [Column("_USERNAME")]
    public string UserName { get; set; }
    
    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }
    
    [Column("_STATE")]
    public string State { get; set; }
    
    /// <summary>
    /// Annotating users come as a single string here, not as a list of ids.
    /// </summary>
    [Column("_USERS_ANNOTATED_BY")]
    public string UsersAnnotatedBy { get; set; }
}
