namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class AddTypeStateInputDto
	{
		public string Type { get; set; }
		public string State { get; set; }
		/// <summary>
		/// AllowedSignRoles is a single int, not a list of role names.
		/// </summary>
		public int AllowedSignRoles { get; set; }

		/// <summary>
		/// Поддерживают ли объекты этого состояния истории версий?
		/// </summary>
        public bool Versioning { get; set; }
	}
}
