/*
 * Output modes are numbered 1 to 6, plus 105 and 106. The names of 105 and 106 match modes 5 and 6
 * with ordering added, and each is its counterpart plus 100.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums;

public enum GetAddressBookTreeOutputModes
{
    Units_and_posts_and_users_include_posts_which_not_assigned_to_any_user = 1,
    Users_which_assigned_specified_post = 2,
    Units_and_posts_include_posts_which_not_assigned_to_any_user = 3,
    Units_and_posts = 4,
    Units_and_posts_and_users_which_current_user_assigned_to_post = 5,
    Units_and_posts_which_current_user_assigned_to_post = 6,
    Units_and_posts_and_users_which_current_user_assigned_to_post_with_ordering = 105,
    Units_and_posts_which_current_user_assigned_to_post_with_ordering = 106
}
