namespace TorbeLio.Control
{
    /// <summary>
    /// The two sync bytes that start every frame of the scene file.
    /// </summary>
    public static class Settings
    {
        public const byte DATALINKHEAD1 = 0xAA;
        public const byte DATALINKHEAD2 = 0x55;
    }
}
