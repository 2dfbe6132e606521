namespace PrideLor.Client.Data.LWStar
{
    /// <summary>
    /// A cloth the star may not wear yet, and the title it needs.
    /// </summary>
    public class ItemTitleStruct
    {
        public string ItemName = string.Empty;
        public string TitleName = string.Empty;
    }
}
