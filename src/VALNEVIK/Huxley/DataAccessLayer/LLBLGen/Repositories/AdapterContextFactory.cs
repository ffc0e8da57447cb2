namespace VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories
{
    public static class AdapterContextFactory
    {
        /// <summary>
        /// The connection is opened by each adapter that runs on the context.
        /// </summary>
        public static IAdapterContext CreateAdapterContext(string connection)
        {
            return new AdapterContext(connection);
        }
    }
}
