/*
 * Holds one checkout row; each Column attribute names the result-set column whose value fills the
 * property below it.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Pdm.Dto
{
    public class CheckoutOutputDto
    {
        [Column("_CHECKOUTNAME")]
        public int CheckoutId {get; set;}
        
        [Column("_DESCRIPTION")]
        public string Description {get; set;}
        
        [Column("_DATEOFCREATE")]
        public DateTime Created {get; set;}
    }
}
