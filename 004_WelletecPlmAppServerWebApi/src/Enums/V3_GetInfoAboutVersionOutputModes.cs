/*
 * Output modes for a version information request, each with a fixed, non-contiguous code between 2
 * and 23. The gaps have no member, so a number cast from one of them gives an undefined mode.
 */
namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum V3_GetInfoAboutVersionOutputModes
    {
        Object_attributes_exclude_system_attributes = 2,
        All_object_attributes = 3,
        Document_files = 7,
        States_for_transition = 9,
        Objects_for_build_object_path = 10,
        User_whose_work_project_has_locked_object = 12,
        User_which_owned_and_changed_object = 13,
        Object_full_info = 15,
        Object_BO_data = 16,
        Object_sign_roles = 19,
        Object_change_variants = 20,
        Users_and_posts_and_units_which_have_direct_rights_from_object = 22,
        Users_and_posts_and_units_which_have_role_rights_from_object_type_and_state = 23
    }
}
