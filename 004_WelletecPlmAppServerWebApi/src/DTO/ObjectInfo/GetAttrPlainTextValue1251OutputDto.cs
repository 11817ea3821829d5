/*
 * Extends the plain-text attribute value output with one more string property, Text1251.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
	public class GetAttrPlainTextValue1251OutputDto : GetAttrPlainTextValueOutputDto
	{
		public string Text1251 { get; set; }
	}
}
