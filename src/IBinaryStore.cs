namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Stores and retrieves binary content by a store id
    /// </summary>
    public interface IBinaryStore
    {
        /// <summary>
        /// Gets the content and its extension from the store
        /// </summary>
        byte[] Get(string storeID, out string extension);

        /// <summary>
        /// Adds the content and its extension to the store
        /// </summary>
        void Add(byte[] content, string extension, string storeID);
    }
}
