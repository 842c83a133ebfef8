namespace FT.GenericBL
{
    /// <summary>
    /// Access rights (ACLs) of the signed-in user's group
    /// </summary>
    public static class ACLManager
    {
        /// <summary>
        /// This method tells whether the signed-in user's group holds an ACL
        /// </summary>
        /// <param name="iACLId"></param>
        /// <returns></returns>
        public static bool IsACLAllowed(int iACLId)
        {
            // Throws when the session holds no signed-in user, because oUser is then null.
            LoggedinUser oUser = SessionManager.GetLoggedinUser;
            // A failed query also gives false, so a database error denies the ACL.
            return DBHelper.ExecuteCheck(oUser.UserInfo.IPOWEBConString,
                "SELECT EXISTS (SELECT 1 FROM group_acls WHERE group_id = @p0 AND acl_id = @p1)", oUser.GroupId, iACLId).ResponseStatus;
        }
    }
}
