/*
 * Holds an object attribute row with the same Column tags as GetOriginalAttributesOutputDto but
 * longer property names. ObjectId sits under "_ID_VERSION", and UnitGuid and MeasureGuid sit under
 * "_ID_UNIT" and "_ID_MEASURE". It carries data only, through get/set pairs.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.Common.Exceptions;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
	public class V3_GetOriginalAttributesOutputDto
	{
		[Column("_ID")]
		public int Id
		{
			set;
			get;
		}


		/// <summary>
		/// The property is named ObjectId, but its tag is "_ID_VERSION".
		/// </summary>
		[Column("_ID_VERSION")]
		public int ObjectId
		{
			set;
			get;
		}


		[Column("_ATTR_ID")]
		public int AttributeId
		{
			set;
			get;
		}


		[Column("_ATTR_NAME")]
		public string AttributeName
		{
			set;
			get;
		}


		[Column("_ATTR_TYPE")]
		public AttributeTypes AttributeType
		{
			set;
			get;
		}


		[Column("_IS_SYSTEM")]
		public int IsSystem
		{
			set;
			get;
		}


		[Column("_VALUE")]
		public string Value
		{
			set;
			get;
		}


		[Column("_ORIGINAL_VALUE")]
		public string OriginalValue
		{
			set;
			get;
		}


		[Column("_ID_UNIT")]
		public string UnitGuid
		{
			set;
			get;
		}


		[Column("_UNIT")]
		public string Unit
		{
			set;
			get;
		}


		[Column("_ID_MEASURE")]
		public string MeasureGuid
		{
			set;
			get;
		}


		[Column("_MEASURE")]
		public string Measure
		{
			set;
			get;
		}


		[Column("_BASE_VALUE")]
		public string BaseValue
		{
			set;
			get;
		}
	}
}
