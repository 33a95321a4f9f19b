namespace SharedLibrary
{
    /// <summary>
    /// The signed-in user, set by the program that starts the screens.
    /// </summary>
    public static class UserAuth
    {
        public static int? deptID;
    }
}
