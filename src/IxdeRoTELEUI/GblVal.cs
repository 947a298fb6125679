namespace IxdeRoTELEUI
{
    /// <summary>
    /// Values shared by the registration code: the record last read from the .sys file, the
    /// program being installed and the add-on folder.
    /// </summary>
    public static class GblVal
    {
        public static CADdirektRegistry CADdirektReg;
        public static string CADProductNameToInstall;
        public static string AppPath;

        /// <summary>
        /// The same encoding as Vars.Encrypt.
        /// </summary>
        public static string Encrypt(string text)
        {
            return RalviNix.Vars.Encrypt(text);
        }
    }
}
