namespace Touhou_Doujin_Reader.Model.Domain
{
    /// <summary>
    /// Specifies a type of location for the doujin list.
    /// </summary>
    public enum DoujinLocationType
    {
        /// <summary>
        /// The order of values is the order the choices appear in the location combo box.
        /// </summary>
        Internet,
        Local
    }
}
