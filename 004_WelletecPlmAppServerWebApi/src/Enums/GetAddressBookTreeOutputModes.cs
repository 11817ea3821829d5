namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// There is no member 0, so an unset value is no valid mode. Modes 105 and 106 are modes 5 and
	/// 6 plus 100, with ordering added.
	/// </summary>
	public enum GetAddressBookTreeOutputModes
	{
		// Подразделения, должности и пользователи (включая ДЕ с назначениями, не закрепленными за пользователями)
		Units_and_posts_and_users_include_posts_which_not_assigned_to_any_user = 1,
		
		// Пользователи, назначенные заданной должности
		Users_which_assigned_specified_post = 2,
		
		// Подразделения и должности (включая ДЕ с назначениями, не закрепленными за пользователями)
		Units_and_posts_include_posts_which_not_assigned_to_any_user = 3,
		
		// Подразделения и должности (исключая ДЕ)
		Units_and_posts = 4,
		
		// Подразделения, должности и пользователи (исключая ДЕ)
		Units_and_posts_and_users_which_current_user_assigned_to_post = 5,
		
		// Подразделения и должности (исключая ДЕ)
		Units_and_posts_which_current_user_assigned_to_post = 6,
		
		// Подразделения, должности и пользователи (исключая ДЕ) с упорядочиванием
		Units_and_posts_and_users_which_current_user_assigned_to_post_with_ordering = 105,
		
		// Подразделения и должности (исключая ДЕ) с упорядочиванием
		Units_and_posts_which_current_user_assigned_to_post_with_ordering = 106
	}
}
