namespace ZalneZa.Common.Database.Connection
{
    public static class ConnectionStringPacketExtensions
    {
        /// <summary>
        /// Packs the builder into a serializable packet; ConnectionStringPacket.Unpack rebuilds it.
        /// </summary>
        public static ConnectionStringPacket Pack(this IConnectionStringBuilder builder)
        {
            return new ConnectionStringPacket(builder);
        }

        /// <summary>
        /// Clones the packet; a missing packet stays missing.
        /// </summary>
        public static ConnectionStringPacket TryClone(this ConnectionStringPacket packet)
        {
            return packet == null ? null : packet.Clone();
        }
    }
}
